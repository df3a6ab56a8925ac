// Stand-in of the eBinder REST server: label data (indexing lists, user labels) and label PDFs.
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.AspNetCore.Builder;
using Newtonsoft.Json.Linq;

namespace EvveDorApi
{
    public static class RoutesLabels
    {
        static readonly string[] Ppe = { "PpeGloves:Gloves", "PpeSafetyGlasses:Safety glasses", "PpeFaceShield:Face shield", "PpeApron:Apron", "PpeRespirator:Respirator", "PpeDustMask:Dust mask", "PpeBoots:Boots", "PpeFullSuit:Full suit", "PpeScrRespirator:Self-contained breathing apparatus" };
        static readonly string[] Ghs = { "GhsExplosive", "GhsFlame", "GhsOxidize", "GhsGas", "GhsAcid", "GhsSkull", "GhsExclamation", "GhsSilhouette", "GhsPollution" };
        static readonly string[] Sizes = { "Custom", "Avery 5168", "Avery 6579", "Avery 5165", "Avery 6871", "Brady 2x3", "Brady 2.95x4.33", "Brady 4x6", "4x6", "DuraLabel 3x4.5", "DuraLabel 4x6", "Avery 5163", "Avery 5960" };
        static readonly string[] FieldNames = { "Blank", "Synonyms", "Product Code", "Product Groups", "PPE", "Target Organs", "Health Hazards", "Physical Hazards", "Safety Phrases", "Risk Phrases", "Special Precautions", "UN/NA", "Custom 1", "Custom 2", "Custom Text Field 1", "Custom Text Field 2", "Custom Text Field 3", "Custom Text Field 4", "Custom Text Field 5", "Custom Text Field 6", "Custom Text Area 1", "Custom Text Area 2", "Custom Text Area 3", "Manufacturer Emergency Phone", "Document ID", "Precautionary Statements", "NFPA", "HMIS", "First Aid", "UPC Code" };

        /// <summary>Indexing list kind of document/{id}/labels/{kind} → (permission, library field).</summary>
        static readonly Dictionary<string, (int perm, string field)> Kinds = new Dictionary<string, (int, string)>
        {
            ["precautionary_statements"] = (P.Precautionary, "precautionary"), ["ppes"] = (P.Ppe, "ppe"), ["product_groups"] = (P.ProductGroups, null),
            ["whmis"] = (P.Whmis, "whmis"), ["hazard_rating"] = (P.HazardRatings, null), ["health_hazard"] = (P.HealthHazards, "health_hazards"),
            ["physical_hazard"] = (P.PhysicalHazards, "physical_hazards"), ["risk_phrase"] = (P.RiskPhrases, "risk_phrases"),
            ["safety_phrase"] = (P.SafetyPhrases, "safety_phrases"), ["target_organ"] = (P.TargetOrgans, "target_organs"), ["first_aid"] = (P.FirstAid, "first_aid")
        };

        public static void Map(WebApplication app, Store s)
        {
            Api.On(app, s, "GET", "document/labels/user_labels", r => { r.Need(P.Labels); return s.List("user_labels"); });
            Api.On(app, s, "GET", "document/labels/custom_labels", r => { r.Need(P.Labels); return s.List("custom_labels"); });
            Api.On(app, s, "GET", "document/labels/{id:int}", r =>
            {
                r.Need(P.Labels);
                return new JArray(LabelDocument(s, RoutesDocuments.EbFor(r, r.Id())));
            });
            Api.On(app, s, "GET", "document/{id:int}/labels/{kind}", r =>
            {
                if (!Kinds.TryGetValue(r.Route("kind"), out var kind)) throw Api.NotFound("Label data");
                r.Need(kind.perm);
                return Indexing(s, RoutesDocuments.EbFor(r, r.Id()), r.Route("kind"));
            });
            Api.On(app, s, "GET", "document/{id:int}/ghs_container_label/pictograms", r =>
            {
                r.Need(P.Ghs);
                var data = Pictograms(s, RoutesDocuments.EbFor(r, r.Id()));
                return new JObject { ["no_assignment_status"] = data.Count == 0, ["indexing_data"] = data };
            });
            // The app GETs these with the parameters in the LabelParams header; the services also POST them as a body.
            foreach (var kind in new[] { "ghs_container_label", "osha_label", "whmis_label" })
                foreach (var verb in new[] { "GET", "POST" })
                    Api.On(app, s, verb, "document/" + kind, r => LabelPdf(r, kind));
        }

        static JObject LabelDocument(Store s, JObject eb)
        {
            var lib = s.Lib(J.I(eb["document_id"]));
            var m = s.List("manufacturers").OfType<JObject>().FirstOrDefault(x => (string)x["name"] == (string)lib["manufacturer_name"]) ?? new JObject();
            return new JObject
            {
                ["document_id"] = eb["ebinder_document_id"], ["name"] = lib["product_name"], ["product_code"] = lib["product_code"], ["synonyms"] = lib["synonyms"],
                ["unna"] = lib["unna"], ["upc_code"] = lib["upc_code"], ["custom_1"] = eb["custom_field_1"], ["custom_2"] = eb["custom_field_2"],
                ["manufacturer_name"] = lib["manufacturer_name"], ["manufacturer_address_line_1"] = m["address"], ["manufacturer_address_line_2"] = null,
                ["manufacturer_address_line_3"] = null, ["manufacturer_city"] = m["city"], ["manufacturer_state"] = m["state"],
                ["manufacturer_province"] = m["province"], ["manufacturer_zip"] = m["zip"], ["manufacturer_country"] = m["country"],
                ["manufacturer_emergency_phone"] = m["phone"]
            };
        }

        static JObject Row(JObject eb, int n, string description, string icon = null) => new JObject
        {
            ["id"] = J.I(eb["ebinder_document_id"]) * 100 + n, ["ebinder_document_id"] = eb["ebinder_document_id"], ["description"] = description, ["icon_class"] = icon
        };

        static JArray Indexing(Store s, JObject eb, string kind)
        {
            var lib = s.Lib(J.I(eb["document_id"]));
            var rows = new JArray();
            if (kind == "product_groups")
            {
                foreach (var g in J.Ints(eb["groups"]))
                {
                    var row = Row(eb, g, s.Pair("groups", g));
                    row["optional_description"] = "";
                    rows.Add(row);
                }
                return rows;
            }
            if (kind == "hazard_rating")
            {
                var nfpa = lib["nfpa"] as JArray;
                var hmis = lib["hmis"] as JArray;
                if (nfpa == null && hmis == null) return rows;
                var row = Row(eb, 1, "NFPA / HMIS ratings");
                row["nfpa_health_hazard_rating"] = nfpa?[0];
                row["nfpa_fire_hazard_rating"] = nfpa?[1];
                row["nfpa_reactivity_hazard_rating"] = nfpa?[2];
                row["nfpa_specific_hazard_rating"] = nfpa?[3];
                row["hmis_health_rating"] = hmis?[0];
                row["hmis_flammability_rating"] = hmis?[1];
                row["hmis_physical_hazard_rating"] = hmis?[2];
                row["hmis_personal_protection_rating"] = hmis?[3];
                row["hmis_health_chronic_hazard"] = hmis?[4];
                row["special_precautions"] = lib["special_precautions"];
                rows.Add(row);
                return rows;
            }
            var n = 0;
            foreach (var item in lib[Kinds[kind].field] ?? new JArray())
            {
                n++;
                JObject row;
                if (kind == "ppes")
                {
                    var i = Array.FindIndex(Ppe, p => p.StartsWith((string)item + ":", StringComparison.Ordinal));
                    row = Row(eb, n, i >= 0 ? Ppe[i].Split(':')[1] : (string)item, (string)item);
                    row["library_ppe_id"] = i + 1;
                }
                else if (kind == "whmis")
                {
                    row = Row(eb, n, (string)item[1]);
                    row["classification"] = item[0];
                }
                else if (kind == "precautionary_statements")
                {
                    var text = (string)item;
                    var space = text.IndexOf(' ');
                    row = Row(eb, n, space > 0 ? text.Substring(space + 1) : text);
                    row["code"] = space > 0 ? text.Substring(0, space) : "";
                    row["library_statement_id"] = short.TryParse(new string(text.Skip(1).TakeWhile(char.IsDigit).ToArray()), out var code) ? code : (short)n;
                }
                else
                {
                    row = Row(eb, n, (string)item);
                }
                rows.Add(row);
            }
            return rows;
        }

        static JArray Pictograms(Store s, JObject eb)
        {
            var lib = s.Lib(J.I(eb["document_id"]));
            var word = J.S(lib["signal_word"]) ?? "";
            return new JArray((lib["ghs"] ?? new JArray()).Select((g, i) =>
            {
                var row = Row(eb, i + 1, J.S(g["description"]), J.S(g["icon_class"]));
                row["secondary_icon_class"] = null;
                row["hazard_code"] = g["hazard_code"];
                row["hazard_category"] = g["hazard_category"];
                row["classification"] = g["classification"];
                row["signal_word"] = word;
                row["signal_word_id"] = word == "Danger" ? 1 : word == "Warning" ? 2 : 0;
                row["library_ghs_categoryID"] = Array.IndexOf(Ghs, J.S(g["icon_class"])) + 1;
                row["selected"] = i < 4;
                row["hidden"] = false;
                return row;
            }));
        }

        /// <summary>A label sheet PDF from the LabelParams header (GET) or the body (POST).</summary>
        static object LabelPdf(Req r, string kind)
        {
            r.Need(P.Labels);
            if (kind == "ghs_container_label") r.Need(P.Ghs);
            if (kind == "whmis_label") r.Need(P.Whmis);
            var p = (r.Http.Request.Method == "GET" ? J.Parse(r.Http.Request.Headers["LabelParams"]) : r.Body) as JObject
                ?? throw Api.Bad("The label parameters are missing (LabelParams header).");
            var docs = (p["ebinder_documents"] as JArray ?? new JArray()).Select(d => RoutesDocuments.EbFor(r, J.I(d["document_id"]))).ToList();
            if (docs.Count == 0) throw Api.Bad("No document was given for the label.");
            var label = Store.ById(r.S.List("user_labels"), "id", J.I(p["ebinder_label_id"]));
            var size = J.I(p["size"]);
            var start = J.I(p["start_index"], -1);
            var lines = new List<string>
            {
                "Label: " + (label?["name"] ?? (kind == "ghs_container_label" ? "GHS Container Label" : kind)),
                "Size: " + (size >= 0 && size < Sizes.Length ? Sizes[size] : size.ToString()) + "   Font: " + p["font_size"] + "   Start: " + (start < 0 ? "full page" : "position " + (start + 1)),
            };
            if (p["quantity"] != null) lines.Add("Quantity: " + p["quantity"]);
            foreach (var eb in docs)
            {
                var d = LabelDocument(r.S, eb);
                lines.Add("");
                lines.Add((string)d["name"] + "  (" + d["product_code"] + ")");
                lines.Add(d["manufacturer_name"] + ", " + d["manufacturer_address_line_1"] + ", " + d["manufacturer_city"] + "  Emergency: " + d["manufacturer_emergency_phone"]);
            }
            var symbols = (p["indexing_data"] as JArray ?? new JArray()).ToList();
            if (symbols.Count > 0)
            {
                var word = symbols.Select(i => J.S(i["signal_word"])).FirstOrDefault(w => !string.IsNullOrEmpty(w));
                if (word != null) lines.Add("Signal word: " + word);
                lines.Add("Pictograms: " + string.Join(", ", symbols.Select(i => J.S(i["icon_class"]) ?? J.S(i["classification"]))));
                lines.AddRange(symbols.Select(i => "  " + (J.S(i["hazard_code"]) + " " + J.S(i["description"])).Trim()));
            }
            foreach (var field in p["data_fields"] as JArray ?? new JArray())
            {
                var type = J.I(field["type"]);
                lines.Add((type >= 0 && type < FieldNames.Length ? FieldNames[type] : "Field " + type) + ":");
                lines.AddRange((field["document_index_fields"] as JArray ?? new JArray()).Select(i => "  " + (J.S(i["code"]) + " " + J.S(i["description"])).Trim()));
            }
            foreach (var h in p["hazard_ratings"] as JArray ?? new JArray())
                lines.Add("NFPA health " + h["nfpa_health_hazard_rating"] + " fire " + h["nfpa_fire_hazard_rating"] + " reactivity " + h["nfpa_reactivity_hazard_rating"]
                          + " | HMIS health " + h["hmis_health_rating"] + " flammability " + h["hmis_flammability_rating"] + " physical " + h["hmis_physical_hazard_rating"] + " PPE " + h["hmis_personal_protection_rating"]);
            if (p["hazard_symbol_types"] is JArray types && types.Count > 0)
                lines.Add("Hazard symbols: " + string.Join(", ", types.Select(t => J.I(t) == 1 ? "NFPA" : J.I(t) == 2 ? "HMIS" : J.I(t) == 3 ? "GHS" : "none")));
            var title = kind == "osha_label" ? "OSHA LABEL" : kind == "whmis_label" ? "WHMIS WORKPLACE LABEL" : "GHS CONTAINER LABEL";
            return Api.Pdf(title, lines);
        }
    }
}
