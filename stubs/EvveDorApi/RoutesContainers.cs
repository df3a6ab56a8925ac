// Stand-in of the eBinder REST server: containers, their lookups, inventory records, pictures and collections.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.AspNetCore.Builder;
using Newtonsoft.Json.Linq;

namespace EvveDorApi
{
    public static class RoutesContainers
    {
        /// <summary>Container fields a create/clone/edit body may set (ContainerService's parameter objects).</summary>
        static readonly string[] Fields = { "barcode", "count", "custom_field", "display_id", "name", "document_id", "end_date", "exclude_regulatory", "expiration_date",
            "location_confidential", "location_id", "pressure", "previous_location_id", "size", "start_date", "status", "temperature", "type_id", "uom",
            "weight_in_pounds", "container_owner_first_name", "container_owner_last_name", "custom_field_1", "custom_field_2",
            "cloned_from_ebinder_container_id", "custom_weight_in_pounds", "move_date", "custom_container_id" };

        public static void Map(WebApplication app, Store s)
        {
            // ---- Lookups ----
            foreach (var name in new[] { "pressures", "temperatures", "statuses", "unit_of_measures", "types" })
            {
                Func<Store, JArray> all = st => name == "unit_of_measures" || name == "types" ? st.List(name) : st.Pairs(name);
                Api.On(app, s, "GET", "containers/" + name, r => all(s));
                Api.On(app, s, "GET", "containers/" + name + "/{id:int}", r => Store.ById(all(s), "id", r.Id()) ?? throw Api.NotFound("Item"));
            }
            Api.On(app, s, "POST", "addcontainertype/{name}", r =>
            {
                r.NeedContainerModify();
                var name = r.Route("name").Trim();
                if (name.Length == 0) throw Api.Bad("A type name is required.");
                var existing = s.Types.OfType<JObject>().FirstOrDefault(t => string.Equals(J.S(t["name"]), name, StringComparison.OrdinalIgnoreCase));
                if (existing != null) return existing;
                var type = new JObject
                {
                    ["id"] = Store.NextId(s.Types, "id", 1), ["name"] = name, ["evvedor_id"] = 0, ["user_id"] = r.UserId,
                    ["prefix"] = new string(name.Where(char.IsLetterOrDigit).Take(3).ToArray()).ToUpperInvariant()
                };
                s.Types.Add(type);
                return type;
            });

            // ---- Reading and searching ----
            Api.On(app, s, "POST", "containers/all", r => { r.NeedContainers(); return new JArray(Mine(r).Select(s.ContainerView)); });
            Api.On(app, s, "POST", "containers/search", r =>
            {
                r.NeedContainers();
                var list = Filter(r, Mine(r), r.B).ToList();
                return new JObject { ["containers"] = Page(list, r.B), ["total_result_count"] = list.Count };
            });
            Api.On(app, s, "POST", "containers/suggestions", r =>
            {
                r.NeedContainers();
                var term = (J.S(r.B["searchTerm"]) ?? "").Trim();
                return new JArray(Filter(r, Mine(r), new JObject { ["SearchTerm"] = term }).Take(10).Select(c => new JObject
                {
                    ["id"] = c["id"], ["text"] = c["name"], ["custom_container_id"] = c["custom_container_id"], ["container_barcode"] = c["barcode"], ["product_name"] = ProductName(s, c)
                }));
            });
            Api.On(app, s, "GET", "containers/{id:int}", r => { r.NeedContainers(); return s.ContainerView(Get(r, r.Id())); });
            Api.On(app, s, "POST", "containers_by_barcode", r =>
            {
                r.NeedContainers();
                var codes = new[] { J.S(r.B["barcode"]) }.Concat((r.B["barcode_list"] as JArray ?? new JArray()).Select(J.S))
                    .Where(c => !string.IsNullOrWhiteSpace(c)).Select(c => c.Trim()).ToList();
                return new JArray(Mine(r).Select(s.ContainerView).Where(c => codes.Any(code => new[] { J.S(c["barcode"]), J.S(c["custom_container_id"]), J.S(c["display_id"]) }
                    .Any(v => string.Equals(v, code, StringComparison.OrdinalIgnoreCase)))));
            });

            // ---- Changes ----
            Api.On(app, s, "POST", "containers", r => Create(r, false));
            Api.On(app, s, "POST", "containers/clone", r => Create(r, true));
            Api.On(app, s, "PUT", "containers/{id:int}", r =>
            {
                r.NeedContainerModify();
                var c = Get(r, r.Id());
                var oldLocation = J.I(c["location_id"]);
                var oldStatus = J.I(c["status"]);
                Apply(r, c, r.B);
                if (J.I(c["location_id"]) != oldLocation)
                {
                    c["previous_location_id"] = oldLocation;
                    if (J.D(c["move_date"]) == null) c["move_date"] = J.Now();
                }
                if (J.I(c["status"]) == 1 && oldStatus != 1 && !r.Has(P.MarkContainerActive))
                    throw new ApiError(403, "permission_denied", "You cannot mark containers active.");
                c["ebinder_document_update_source_id"] = J.I(r.B["update_source"], 3);
                return null;
            });
            Api.On(app, s, "DELETE", "containers/{id:int}", r => { r.NeedContainerModify(); Delete(r, new List<int> { r.Id() }); return null; });
            Api.On(app, s, "DELETE", "containers", r => { r.NeedContainerModify(); Delete(r, J.Ints(r.Body)); return null; });
            Api.On(app, s, "POST", "containers/update_status", r =>
            {
                r.NeedContainerModify();
                var status = J.I(r.B["status"]);
                if (s.Pair("statuses", status) == null) throw Api.Bad("Unknown status.");
                var list = Pairs(r, r.B["container_document_ids"]);
                if (status == 1 && list.Any(c => J.I(c["status"]) != 1) && !r.Has(P.MarkContainerActive))
                    throw new ApiError(403, "permission_denied", "You cannot mark containers active.");
                foreach (var c in list)
                {
                    if (J.I(c["status"]) == status) continue;
                    c["status"] = status;
                    c["end_date"] = status == 1 ? null : (JToken)(J.D(c["end_date"]) == null ? J.Day(DateTime.UtcNow.Date) : c["end_date"]);
                    c["ebinder_document_update_source_id"] = J.I(r.B["update_source"], 3);
                }
                return null;
            });
            Api.On(app, s, "POST", "containers/batch_move", r =>
            {
                r.NeedContainerModify();
                var target = J.I(r.B["ebinder_location_id"]);
                var location = s.Location(target) ?? throw Api.NotFound("Location");
                if (!r.CanLoc(target) || !J.B(location["is_active"])) throw new ApiError(403, "no_location_access", "You cannot move containers to " + location["name"] + ".");
                foreach (var c in Pairs(r, r.B["container_document_ids"]))
                {
                    if (J.I(c["location_id"]) == target) continue;
                    c["previous_location_id"] = c["location_id"];
                    c["location_id"] = target;
                    c["move_date"] = r.B["move_date"] ?? J.Now();
                    Store.Assign(s.Eb(J.I(c["document_id"])), target);
                }
                return null;
            });
            Api.On(app, s, "GET", "containers/inventory_data/{id:int}", r =>
            {
                r.NeedContainers();
                return new JObject { ["inventory_data"] = Get(r, r.Id())["inventory_data"] ?? new JArray() };
            });
            Api.On(app, s, "PUT", "containers/inventory_data/{id:int}", r =>
            {
                r.NeedContainerModify();
                var c = Get(r, r.Id());
                var records = r.B["inventory_data"] as JArray ?? throw Api.Bad("inventory_data is required.");
                if (records.Any(x => J.D(x["usage_date"]) == null || J.M(x["amount_remaining"]) < 0))
                    throw Api.Bad("Each record needs a usage date and an amount of zero or more.");
                if (records.Select(x => J.D(x["usage_date"]).Value.Date).Distinct().Count() != records.Count)
                    throw Api.Bad("Usage dates must be unique.", "duplicate_usage_date");
                c["inventory_data"] = new JArray(records.OrderBy(x => J.D(x["usage_date"])).Select(x => new JObject
                {
                    ["amount_remaining"] = J.M(x["amount_remaining"]), ["is_weight_custom"] = J.B(x["is_weight_custom"]),
                    ["weight_in_pounds"] = J.M(x["weight_in_pounds"]), ["usage_date"] = x["usage_date"]
                }));
                return null;
            });

            // ---- Pictures (multipart, FileParam header) ----
            Api.On(app, s, "PUT", "container_image", r => SaveImage(r, false));
            Api.On(app, s, "POST", "container_image", r => SaveImage(r, true));
            foreach (var kind in new[] { "file_thumbnail", "file" })
                Api.On(app, s, "GET", "container_image/" + kind + "/{id:int}", r =>
                {
                    r.NeedContainers();
                    var c = Get(r, r.Id());
                    var id = J.S(c["file_identifier"]);
                    if (id == null || !s.Blobs.TryGetValue(id, out var bytes)) throw Api.NotFound("Container image");
                    return new FileAnswer { ContentType = J.S(c["mime_type"]) ?? "image/jpeg", Bytes = bytes };
                });
            // the app deletes the image after the container itself: a container already gone has nothing left to clear
            Api.On(app, s, "DELETE", "container_image/{id:int}", r => { r.NeedContainerModify(); if (s.Container(r.Id()) != null) ClearImage(s, Get(r, r.Id())); return null; });
            Api.On(app, s, "DELETE", "container_image", r =>
            {
                r.NeedContainerModify();
                foreach (var id in J.Ints(r.Body)) if (s.Container(id) is JObject c && r.CanContainer(c)) ClearImage(s, c);
                return null;
            });
            Api.On(app, s, "POST", "container_image/path", r =>
            {
                r.NeedContainers();
                var c = Get(r, J.I(r.B["containerId"]));
                var id = J.S(r.B["fileIdentifier"]) ?? J.S(c["file_identifier"]);
                if (id == null || !string.Equals(id, J.S(c["file_identifier"]), StringComparison.OrdinalIgnoreCase)) throw Api.NotFound("Container image");
                return "container_image/file/" + c["id"];
            });

            // ---- Collections ----
            Api.On(app, s, "GET", "collection", r =>
            {
                r.NeedContainers();
                var list = s.Collections.OfType<JObject>().OrderBy(c => J.S(c["collection_name"]), StringComparer.OrdinalIgnoreCase).Select(c =>
                {
                    var by = s.User(J.I(c["created_by"]));
                    return new JObject
                    {
                        ["ebinder_collection_id"] = c["ebinder_collection_id"], ["collection_name"] = c["collection_name"], ["description"] = c["description"],
                        ["created_by_first_name"] = by?["first_name"], ["created_by_last_name"] = by?["last_name"], ["date_created"] = c["date_created"],
                        ["total_container_count"] = J.Ints(c["container_ids"]).Count(id => s.Container(id) is JObject k && r.CanContainer(k))
                    };
                }).ToList();
                return new JObject { ["results"] = new JArray(list), ["total_result_count"] = list.Count };
            });
            Api.On(app, s, "PUT", "collection", r =>
            {
                r.NeedContainers();
                var name = (J.S(r.B["collection_name"]) ?? "").Trim();
                if (name.Length == 0) throw Api.Bad("A collection name is required.");
                var id = J.I(r.B["ebinder_collection_id"]);
                if (s.Collections.Any(c => J.I(c["ebinder_collection_id"]) != id && string.Equals(J.S(c["collection_name"]), name, StringComparison.OrdinalIgnoreCase)))
                    return new JObject { ["Item1"] = false, ["Item2"] = id };
                var col = id > 0 ? Collection(s, id) : null;
                if (col == null)
                {
                    col = new JObject
                    {
                        ["ebinder_collection_id"] = Store.NextId(s.Collections, "ebinder_collection_id", 1), ["created_by"] = r.UserId,
                        ["date_created"] = J.Now(), ["container_ids"] = new JArray()
                    };
                    s.Collections.Add(col);
                }
                col["collection_name"] = name;
                col["description"] = r.B["description"] ?? "";
                return new JObject { ["Item1"] = true, ["Item2"] = col["ebinder_collection_id"] };
            });
            Api.On(app, s, "DELETE", "collection/{id:int}", r => { r.NeedContainers(); Collection(s, r.Id()).Remove(); return null; });
            Api.On(app, s, "PUT", "collection/container", r =>
            {
                r.NeedContainers();
                var col = Collection(s, J.I(r.B["ebinder_collection_id"]));
                var ids = (JArray)col["container_ids"];
                foreach (var id in J.Ints(r.B["ebinder_container_ids"]))
                {
                    Get(r, id);
                    if (!ids.Any(x => J.I(x) == id)) ids.Add(id);
                }
                return null;
            });
            Api.On(app, s, "DELETE", "collection/container", r =>
            {
                r.NeedContainers();
                var col = Collection(s, J.I(r.B["ebinder_collection_id"]));
                var remove = J.Ints(r.B["ebinder_container_ids"]);
                col["container_ids"] = new JArray(J.Ints(col["container_ids"]).Where(id => !remove.Contains(id)));
                return null;
            });
            Api.On(app, s, "POST", "collection/container", r =>
            {
                r.NeedContainers();
                var ids = J.Ints(Collection(s, J.I(r.B["EbinderCollectionID"]))["container_ids"]);
                var list = Filter(r, Mine(r).Where(c => ids.Contains(J.I(c["id"]))), r.B).ToList();
                return new JObject { ["results"] = Page(list, r.B), ["total_result_count"] = list.Count };
            });
        }

        static IEnumerable<JObject> Mine(Req r) => r.S.Containers.OfType<JObject>().Where(r.CanContainer);

        static JObject Get(Req r, int id)
        {
            var c = r.S.Container(id) ?? throw Api.NotFound("Container");
            if (!r.CanContainer(c)) throw new ApiError(403, "no_location_access", "This container is in a location you cannot access.");
            return c;
        }

        static JObject Collection(Store s, int id) => Store.ById(s.Collections, "ebinder_collection_id", id) ?? throw Api.NotFound("Collection");

        static string ProductName(Store s, JObject c) => J.S(s.Lib(J.I(s.Eb(J.I(c["document_id"]))?["document_id"]))?["product_name"]);

        /// <summary>container_document_ids: [{Item1: container id, Item2: document id}].</summary>
        static List<JObject> Pairs(Req r, JToken pairs)
        {
            var list = (pairs as JArray ?? new JArray()).Select(p => Get(r, J.I(p["Item1"]))).ToList();
            if (list.Count == 0) throw Api.Bad("No containers were selected.");
            return list;
        }

        static JArray Page(List<JObject> list, JObject b)
        {
            var size = J.I(b["PageSize"]);
            var page = Math.Max(1, J.I(b["PageNumber"], 1));
            return new JArray((size > 0 ? list.Skip((page - 1) * size).Take(size) : list).Select(c => c));
        }

        /// <summary>ContainerSearchParameters: term, the filters named in ContainerSearchFilters, then VELSAFENSortID.</summary>
        static IEnumerable<JObject> Filter(Req r, IEnumerable<JObject> containers, JObject b)
        {
            var s = r.S;
            var term = (J.S(b["SearchTerm"]) ?? "").Trim();
            var filters = J.Ints(b["ContainerSearchFilters"]);
            var list = containers.Select(s.ContainerView);
            if (term.Length > 0)
                list = list.Where(c => new[] { "name", "barcode", "display_id", "custom_container_id", "location_name", "custom_field_1", "custom_field_2" }
                    .Select(k => J.S(c[k])).Append(ProductName(s, c)).Any(v => J.Has(v, term)));
            if (filters.Contains(1))
            {
                var statuses = J.Ints(b["LibraryContainerStatusIDs"]);
                if (J.I(b["LibraryContainerStatusID"]) > 0) statuses.Add(J.I(b["LibraryContainerStatusID"]));
                list = list.Where(c => statuses.Contains(J.I(c["status"])));
            }
            if (filters.Contains(2))
            {
                var groups = J.Ints(b["EbinderCustomGroupIDs"]);
                list = list.Where(c => J.Ints(s.Eb(J.I(c["document_id"]))?["groups"]).Intersect(groups).Any());
            }
            if (filters.Contains(6))
            {
                var under = new HashSet<int>(s.Subtree(J.I(b["EbinderLocationID"])));
                list = list.Where(c => under.Contains(J.I(c["location_id"])));
            }
            if (filters.Contains(7)) list = list.Where(c => J.I(c["document_id"]) == J.I(b["EbinderDocumentID"]));
            foreach (var (filter, field, from, to) in new[] { (3, "start_date", "FromStartDate", "ToStartDate"), (4, "end_date", "FromEndDate", "ToEndDate"), (5, "expiration_date", "FromExpirationDate", "ToExpirationDate") })
                if (filters.Contains(filter))
                {
                    var a = J.D(b[from])?.Date ?? DateTime.MinValue;
                    var z = J.D(b[to])?.Date ?? DateTime.MaxValue;
                    list = list.Where(c => J.D(c[field]) is DateTime d && d.Date >= a && d.Date <= z);
                }
            Func<JObject, string> name = c => J.S(c["name"]);
            Func<JObject, string> product = c => ProductName(s, c);
            Func<JObject, DateTime?> created = c => J.D(s.Container(J.I(c["id"]))["date_created"]);
            switch (J.I(b["VELSAFENSortID"]))
            {
                case 2: return list.OrderByDescending(name, StringComparer.OrdinalIgnoreCase);
                case 3: return list.OrderBy(product, StringComparer.OrdinalIgnoreCase).ThenBy(name);
                case 4: return list.OrderByDescending(product, StringComparer.OrdinalIgnoreCase).ThenBy(name);
                case 5: return list.OrderBy(created);
                case 6: return list.OrderByDescending(created);
                case 7: return list.OrderBy(c => J.D(c["end_date"]) ?? DateTime.MaxValue);
                case 8: return list.OrderByDescending(c => J.D(c["end_date"]) ?? DateTime.MinValue);
                case 9: return list.OrderBy(c => J.D(c["expiration_date"]) ?? DateTime.MaxValue);
                case 10: return list.OrderByDescending(c => J.D(c["expiration_date"]) ?? DateTime.MinValue);
                default: return list.OrderBy(name, StringComparer.OrdinalIgnoreCase);
            }
        }

        /// <summary>Copies the body's container fields and checks them against the store.</summary>
        static void Apply(Req r, JObject c, JObject b)
        {
            var s = r.S;
            foreach (var key in Fields)
                if (b[key] != null) c[key] = b[key].DeepClone();
            if (string.IsNullOrWhiteSpace(J.S(c["name"]))) throw Api.Bad("A container name is required.");
            var eb = s.Eb(J.I(c["document_id"])) ?? throw Api.Bad("Unknown product (document_id).");
            if (!r.CanDoc(eb)) throw new ApiError(403, "no_document_access", "This product is not accessible from your locations.");
            var location = s.Location(J.I(c["location_id"])) ?? throw Api.Bad("Unknown location (location_id).");
            if (!r.CanLoc(J.I(location["id"])) || !J.B(location["is_active"])) throw new ApiError(403, "no_location_access", "You cannot use " + location["name"] + ".");
            if (s.TypeOf(J.I(c["type_id"])) == null) throw Api.Bad("Unknown container type.");
            if (s.Uom(J.I(c["uom"])) == null) throw Api.Bad("Unknown unit of measure.");
            if (J.I(c["status"]) != 0 && s.Pair("statuses", J.I(c["status"])) == null) throw Api.Bad("Unknown status.");
            foreach (var (key, list) in new[] { ("pressure", "pressures"), ("temperature", "temperatures") })
                if (J.I(c[key]) > 0 && s.Pair(list, J.I(c[key])) == null) throw Api.Bad("Unknown " + key + ".");
            if (J.M(c["size"]) < 0 || J.M(c["count"]) < 0) throw Api.Bad("Size and count cannot be negative.");
            var barcode = J.S(c["barcode"]);
            if (!string.IsNullOrWhiteSpace(barcode) && s.Containers.Any(o => o != c && string.Equals(J.S(o["barcode"]), barcode, StringComparison.OrdinalIgnoreCase)))
                throw new ApiError(409, "duplicate_barcode", "Another container already has the barcode " + barcode + ".");
            Store.Assign(eb, J.I(location["id"]));
        }

        static object Create(Req r, bool clone)
        {
            r.NeedContainerModify();
            var s = r.S;
            if (clone) Get(r, J.I(r.B["cloned_from_ebinder_container_id"]));
            var c = new JObject { ["id"] = Store.NextId(s.Containers, "id", 9001), ["status"] = 1, ["count"] = 1, ["created_by"] = r.UserId, ["date_created"] = J.Now(), ["inventory_data"] = new JArray() };
            Apply(r, c, r.B);
            if (J.I(c["status"]) == 0) c["status"] = 1;
            c["ebinder_document_update_source_id"] = J.I(r.B["update_source"], 3);
            s.Containers.Add(c);
            return s.ContainerView(c);
        }

        static void Delete(Req r, List<int> ids)
        {
            if (ids.Count == 0) throw Api.Bad("No containers were selected.");
            var list = ids.Select(id => Get(r, id)).ToList();
            foreach (var c in list)
            {
                ClearImage(r.S, c);
                c.Remove();
            }
            foreach (JObject col in r.S.Collections)
                col["container_ids"] = new JArray(J.Ints(col["container_ids"]).Where(id => !ids.Contains(id)));
        }

        static void ClearImage(Store s, JObject c)
        {
            var id = J.S(c["file_identifier"]);
            if (id != null) s.Blobs.Remove(id);
            foreach (var key in new[] { "file_identifier", "mime_type", "image_name", "image_filename", "image_description" }) c.Remove(key);
        }

        /// <summary>PUT adds the first picture, POST replaces it; part "file", header FileParam = ContainerImageParameters.</summary>
        static object SaveImage(Req r, bool replace)
        {
            r.NeedContainerModify();
            var param = J.Parse(r.Http.Request.Headers["FileParam"]) as JObject ?? throw Api.Bad("FileParam header is missing.");
            var file = r.Form?.Files.GetFile("file") ?? throw Api.Bad("The multipart part \"file\" is missing.");
            var c = Get(r, J.I(param["ebinder_container_id"]));
            if (!replace && J.S(c["file_identifier"]) != null) throw new ApiError(409, "image_exists", "The container already has a picture.");
            var attachment = param["container_image_attachment"] as JObject ?? new JObject();
            ClearImage(r.S, c);
            var id = J.S(attachment["file_id"]);
            if (string.IsNullOrEmpty(id) || id == Guid.Empty.ToString()) id = Guid.NewGuid().ToString();
            using (var ms = new MemoryStream())
            {
                file.CopyTo(ms);
                r.S.Blobs[id] = ms.ToArray();
            }
            c["file_identifier"] = id;
            c["mime_type"] = J.S(attachment["mime_type"]) ?? file.ContentType ?? "image/jpeg";
            c["image_name"] = c["image_filename"] = J.S(attachment["file_name"]) ?? file.FileName;
            c["image_description"] = attachment["description"] ?? "";
            return null;
        }
    }
}
