// Stand-in of the eBinder REST server: the in-memory store, loaded from data.json, and the views built from it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace EvveDorApi
{
    /// <summary>
    /// Everything the server knows, as JSON with the app's field names. data.json gives the company, roles, users,
    /// locations, lookups, library documents (the EvveDor repository), the company's eBinder, containers, collections,
    /// workflows, alerts and labels; the server adds sessions, events, feedback, queue submissions and uploads.
    /// Lock <see cref="Gate"/> before touching it from outside a request.
    /// </summary>
    public sealed class Store
    {
        public readonly object Gate = new object();
        public JObject Root { get; }
        /// <summary>Uploaded or seeded file contents by file identifier (container images, workflow attachments, queue files).</summary>
        public Dictionary<string, byte[]> Blobs { get; } = new Dictionary<string, byte[]>(StringComparer.OrdinalIgnoreCase);

        public JObject Company => (JObject)Root["company"];
        public JObject Settings => (JObject)Root["settings"];
        public JArray Roles => List("roles");
        public JArray Users => List("users");
        public JArray Locations => List("locations");
        public JArray Library => List("library");
        public JArray Ebinder => List("ebinder");
        public JArray Containers => List("containers");
        public JArray Collections => List("collections");
        public JArray Types => List("types");
        public JArray Workflows => List("workflows");
        public JArray AlertMessages => List("alert_messages");
        // Written by the server
        public JArray Sessions => List("sessions");
        public JArray Events => List("events");
        public JArray Feedbacks => List("feedbacks");
        public JArray Queue => List("queue");
        public JArray QueueFiles => List("queue_files");
        public JArray AlertDismissals => List("alert_dismissals");
        public JArray PasswordResets => List("password_resets");

        Store(JObject root) { Root = root; }

        public JArray List(string name)
        {
            if (!(Root[name] is JArray a)) Root[name] = a = new JArray();
            return a;
        }

        public static Store Load(string path)
        {
            JObject root;
            using (var reader = new JsonTextReader(new StreamReader(path)) { DateParseHandling = DateParseHandling.None, FloatParseHandling = FloatParseHandling.Decimal })
                root = JObject.Load(reader);
            var store = new Store(root);
            var files = Path.Combine(Path.GetDirectoryName(Path.GetFullPath(path)), "files");
            foreach (JObject c in store.Containers)
            {
                var image = J.S(c["image"]);
                c.Remove("image");
                if (image == null) continue;
                var id = new Guid(J.I(c["id"]), 0x1111, 0x2222, new byte[] { 1, 2, 3, 4, 5, 6, 7, 8 }).ToString();
                store.Blobs[id] = File.ReadAllBytes(Path.Combine(files, image));
                c["file_identifier"] = id;
                c["mime_type"] = image.EndsWith(".png", StringComparison.OrdinalIgnoreCase) ? "image/png" : "image/jpeg";
                c["image_name"] = c["image_filename"] = image;
                c["image_description"] = "";
            }
            return store;
        }

        public static JObject ById(JArray list, string key, int id) => list.OfType<JObject>().FirstOrDefault(o => J.I(o[key]) == id);
        public static int NextId(JArray list, string key, int first) => Math.Max(first, list.OfType<JObject>().Select(o => J.I(o[key])).DefaultIfEmpty(0).Max() + 1);

        public JObject User(int id) => ById(Users, "id", id);
        public JObject Role(int id) => ById(Roles, "id", id) ?? throw new ApiError(500, "bad_data", "Role " + id + " is missing.");
        public JObject Location(int id) => ById(Locations, "id", id);
        public JObject Lib(int id) => ById(Library, "document_id", id);
        public JObject Eb(int id) => ById(Ebinder, "ebinder_document_id", id);
        public JObject EbOfLib(int libId) => ById(Ebinder, "document_id", libId);
        public JObject Container(int id) => ById(Containers, "id", id);
        public JObject TypeOf(int id) => ById(Types, "id", id);
        public JObject Uom(int id) => ById(List("unit_of_measures"), "id", id);

        /// <summary>Name of a [id, name] pair list entry.</summary>
        public string Pair(string list, int id) => List(list).OfType<JArray>().Where(p => J.I(p[0]) == id).Select(p => J.S(p[1])).FirstOrDefault();
        public JArray Pairs(string list) => new JArray(List(list).OfType<JArray>().Select(p => new JObject { ["id"] = p[0], ["name"] = p[1] }));

        public string UserName(JToken id)
        {
            var u = User(J.I(id));
            return u == null ? null : u["first_name"] + " " + u["last_name"];
        }

        public IEnumerable<int> Subtree(int locationId)
        {
            yield return locationId;
            foreach (JObject child in Locations.Where(l => J.I(l["parent_id"]) == locationId))
                foreach (var id in Subtree(J.I(child["id"])))
                    yield return id;
        }

        public List<JObject> Ancestors(int locationId)
        {
            var list = new List<JObject>();
            for (var l = Location(J.I(Location(locationId)?["parent_id"])); l != null; l = Location(J.I(l["parent_id"])))
                list.Insert(0, l);
            return list;
        }

        /// <summary>The locations an eBinder document is assigned to: id → active there.</summary>
        public static IEnumerable<KeyValuePair<int, bool>> DocLocations(JObject eb) =>
            ((JArray)eb["locations"] ?? new JArray()).Select(p => new KeyValuePair<int, bool>(J.I(p[0]), J.B(p[1])));

        public static void Assign(JObject eb, int locationId, bool active = true)
        {
            var locations = (JArray)eb["locations"] ?? (JArray)(eb["locations"] = new JArray());
            var pair = locations.FirstOrDefault(p => J.I(p[0]) == locationId);
            if (pair == null) locations.Add(new JArray(locationId, active));
            else if (active) pair[1] = true;
        }

        public int WorkflowOf(JObject location)
        {
            var own = J.I(location["workflow_id"]);
            return J.I(Company["approval_type"]) == 2 && own > 0 ? own : J.I(Company["org_workflow_id"]);
        }

        // ---- Views with the app's JSON field names ----

        /// <summary>Models.Locations for one location.</summary>
        public JObject LocationView(Req r, JObject l)
        {
            var id = J.I(l["id"]);
            var ancestors = Ancestors(id);
            return new JObject
            {
                ["id"] = id, ["name"] = l["name"], ["parent_id"] = J.I(l["parent_id"]), ["level"] = ancestors.Count,
                ["ancestor_ids"] = new JArray(ancestors.Select(a => a["id"])),
                ["location_ancestors"] = string.Join(" > ", ancestors.Select(a => (string)a["name"])),
                ["assigned"] = r.CanLoc(id), ["displaystatus"] = J.B(l["is_active"]), ["is_active"] = J.B(l["is_active"]),
                ["has_container"] = Containers.Any(c => J.I(c["location_id"]) == id),
                ["approval_workflow_id"] = WorkflowOf(l), ["work_flow_assigned"] = J.I(l["workflow_id"]) > 0
            };
        }

        /// <summary>DocumentLocation rows of an eBinder document.</summary>
        public JObject DocLocationView(Req r, JObject eb, int locationId, bool active)
        {
            var o = LocationView(r, Location(locationId));
            int ebId = J.I(eb["ebinder_document_id"]);
            o["DocumentID"] = ebId;
            o["is_active"] = active;
            o["assigned"] = true;
            o["disabled"] = !r.CanLoc(locationId);
            o["render"] = true;
            o["has_container"] = Containers.Any(c => J.I(c["location_id"]) == locationId && J.I(c["document_id"]) == ebId);
            return o;
        }

        /// <summary>The library fields of a document (EvveDor repository view).</summary>
        public static JObject LibFields(JObject lib)
        {
            var reg = J.S(lib["reg"]) ?? "nd";
            var o = new JObject();
            foreach (var key in new[] { "document_id", "product_id", "product_name", "product_code", "manufacturer_name", "supplier_name", "cas", "revision_date", "language", "library_id", "unna", "upc_code", "synonyms" })
                o[key] = lib[key]?.DeepClone();
            o["regulatory_format"] = new JObject
            {
                ["is_us_ansi"] = reg == "ansi", ["is_canadian_whmis"] = reg == "whmis", ["is_eu_msds"] = reg == "eu",
                ["is_ghs_sds"] = reg == "ghs", ["is_other"] = reg == "other"
            };
            o["not_determined"] = reg == "nd";
            o["other"] = reg == "other";
            o["regulatory_format_ranking_id"] = Array.IndexOf(new[] { "nd", "other", "eu", "whmis", "ansi", "ghs" }, reg);
            o["in_ebinder"] = false;
            o["ebinder_document_id"] = 0;
            o["access_to_ebinder_document_id"] = false;
            o["delete_from_device"] = false;
            return o;
        }

        /// <summary>A repository (library) document as the search shows it.</summary>
        public JObject RepoView(Req r, JObject lib)
        {
            var o = LibFields(lib);
            var eb = EbOfLib(J.I(lib["document_id"]));
            if (eb != null)
            {
                o["in_ebinder"] = true;
                o["ebinder_document_id"] = eb["ebinder_document_id"];
                o["access_to_ebinder_document_id"] = r.CanDoc(eb) && !J.B(eb["is_archived"]);
            }
            o["manufacturer_alias"] = J.S(eb?["manufacturer_alias"]) ?? J.S(lib["manufacturer_name"]);
            var queued = Queue.OfType<JObject>().Where(q => J.I(q["library_document_id"]) == J.I(lib["document_id"]) && (string)q["status"] == "pending").LastOrDefault();
            o["added_to_queue"] = queued?["date"];
            o["added_to_queue_by"] = queued == null ? null : UserName(queued["user_id"]);
            return o;
        }

        /// <summary>An eBinder document (document_id = ebinder_document_id) with the company's fields.</summary>
        public JObject DocView(Req r, JObject eb)
        {
            var ebId = J.I(eb["ebinder_document_id"]);
            var lib = Lib(J.I(eb["document_id"]));
            var o = LibFields(lib);
            o["document_id"] = ebId;
            o["ebinder_document_id"] = ebId;
            o["in_ebinder"] = true;
            o["access_to_ebinder_document_id"] = true;
            foreach (var key in new[] { "custom_field_1", "custom_field_2", "manufacturer_alias", "added_date", "changed_date", "last_verified", "custom_module_value" })
                o[key] = eb[key]?.DeepClone();
            var added = User(J.I(eb["added_by"]));
            var changed = User(J.I(eb["changed_by"]));
            o["added_by"] = UserName(eb["added_by"]);
            o["added_by_first_name"] = added?["first_name"];
            o["added_by_last_name"] = added?["last_name"];
            o["changed_by_first_name"] = changed?["first_name"];
            o["changed_by_last_name"] = changed?["last_name"];
            o["approved_by_first_name"] = added?["first_name"];
            o["approved_by_last_name"] = added?["last_name"];
            o["is_archived"] = J.B(eb["is_archived"]);
            o["is_private"] = J.B(eb["is_private"]);
            o["banned"] = o["is_banned"] = J.B(eb["banned"]);
            o["banned_document_source_id"] = J.I(eb["banned_document_source_id"]);
            o["has_banned_ingredient"] = J.B(eb["has_banned_ingredient"]);
            o["trade_secret"] = J.B(eb["trade_secret"]);
            o["status"] = J.B(eb["is_archived"]) ? "Archived" : "Active";
            o["user_company_id"] = Company["id"];
            o["user_company_alias_id"] = 0;
            var containers = Containers.Where(c => J.I(c["document_id"]) == ebId).ToList();
            o["has_containers"] = containers.Count > 0;
            o["has_full_containers"] = containers.Any(c => J.I(c["status"]) == 1);
            o["document_groups"] = DocGroups(eb);
            o["document_locations"] = new JArray(DocLocations(eb).Select(p => DocLocationView(r, eb, p.Key, p.Value)));
            return o;
        }

        public JArray DocGroups(JObject eb) => new JArray(J.Ints(eb["groups"]).Select(g => new JObject
        {
            ["DocumentID"] = eb["ebinder_document_id"], ["Description"] = Pair("groups", g), ["ID"] = g
        }));

        /// <summary>Physical properties of an eBinder document (company edits over the library values).</summary>
        public JObject PhysicalProperties(JObject eb)
        {
            var source = (JObject)eb["physical_properties"] ?? (JObject)Lib(J.I(eb["document_id"]))["physical_properties"] ?? new JObject();
            var o = new JObject();
            foreach (var key in new[] { "appearance", "boiling_point_c", "boiling_point_f", "color", "evaporation_rate", "flash_point_c", "flash_point_f", "melting_point_c", "melting_point_f", "molecular_weight", "odor", "ph", "solubility", "specific_gravity", "vapor_density", "vapor_pressure", "viscosity" })
                o[key] = source[key]?.DeepClone();
            return o;
        }

        public List<int> PhysicalStateIds(JObject eb) => J.Ints(eb["physical_state_ids"] ?? Lib(J.I(eb["document_id"]))["physical_state_ids"]);

        /// <summary>A container with the names and figures the app shows.</summary>
        public JObject ContainerView(JObject c)
        {
            var o = (JObject)c.DeepClone();
            foreach (var key in new[] { "created_by", "date_created", "inventory_data" }) o.Remove(key);
            var id = J.I(c["id"]);
            var type = TypeOf(J.I(c["type_id"]));
            var uom = Uom(J.I(c["uom"]));
            var eb = Eb(J.I(c["document_id"]));
            var location = Location(J.I(c["location_id"]));
            var creator = User(J.I(c["created_by"]));
            o["name"] = c["name"] ?? "";
            o["display_id"] = string.IsNullOrEmpty(J.S(c["display_id"])) ? (type?["prefix"] ?? "CNT") + "-" + id : c["display_id"];
            o["custom_container_id"] = string.IsNullOrEmpty(J.S(c["custom_container_id"])) ? o["display_id"] : c["custom_container_id"];
            o["created_by_first_name"] = creator?["first_name"];
            o["created_by_last_name"] = creator?["last_name"];
            o["type_description"] = type?["name"];
            o["container_status_description"] = Pair("statuses", J.I(c["status"]));
            o["unit_of_measure"] = uom?["name"];
            o["unit_of_measurement_type"] = uom?["type"];
            o["conversion_value"] = uom?["conversion_value"] ?? 0;
            o["manual_conversion"] = false;
            o["quantity"] = J.M(c["count"]).ToString("0.########", System.Globalization.CultureInfo.InvariantCulture) + " x " + J.M(c["size"]).ToString("0.########", System.Globalization.CultureInfo.InvariantCulture) + " " + uom?["abbr"];
            o["library_pressure"] = Pair("pressures", J.I(c["pressure"]));
            o["library_temperature"] = Pair("temperatures", J.I(c["temperature"]));
            o["location_name"] = location?["name"];
            o["location_sort"] = location == null ? null : string.Join(" > ", Ancestors(J.I(location["id"])).Select(a => (string)a["name"]).Concat(new[] { (string)location["name"] }));
            o["ebinder_document_update_source_id"] = J.I(c["ebinder_document_update_source_id"], 3);
            o["image_status"] = !string.IsNullOrEmpty(J.S(c["file_identifier"]));
            if (eb != null)
            {
                var props = PhysicalProperties(eb);
                var states = PhysicalStateIds(eb).Select(s => Pair("physical_states", s)).ToList();
                o["specific_gravity"] = props["specific_gravity"];
                o["vapor_density"] = props["vapor_density"];
                o["physical_state"] = states.FirstOrDefault();
                o["physical_states"] = string.Join(", ", states);
                if (c["weight_in_pounds"] == null || c["weight_in_pounds"].Type == JTokenType.Null)
                {
                    var last = (c["inventory_data"] as JArray)?.LastOrDefault();
                    o["weight_in_pounds"] = last != null ? last["weight_in_pounds"] : Weight(uom, J.M(c["size"]) * J.M(c["count"], 1), props);
                }
            }
            return o;
        }

        /// <summary>WeightInPoundsHelper's rule: conversion x amount (x SG x 8.33 for liquids, x vapour density for gases).</summary>
        public static JToken Weight(JObject uom, decimal amount, JObject props)
        {
            if (uom == null) return JValue.CreateNull();
            var w = J.M(uom["conversion_value"]) * amount;
            var type = J.S(uom["type"]);
            if (type == "Liquid") w *= J.M(props["specific_gravity"], 1) * 8.33m;
            else if (type == "Gas") w *= J.M(props["vapor_density"], 1);
            return Math.Round(w, 2);
        }
    }
}
