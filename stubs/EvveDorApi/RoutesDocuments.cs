// Stand-in of the eBinder REST server: eBinder documents, EvveDor search (repository), queue and approval workflows, locations, groups.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Microsoft.AspNetCore.Builder;
using Newtonsoft.Json.Linq;

namespace EvveDorApi
{
    public static class RoutesDocuments
    {
        /// <summary>The eBinder document {id} if it exists and the user may see it (archived ones included).</summary>
        public static JObject EbFor(Req r, int id)
        {
            var eb = r.S.Eb(id);
            if (eb == null) throw Api.NotFound("Document");
            if (!r.CanDoc(eb)) throw new ApiError(403, "no_document_access", "This product is not accessible from your locations.");
            return eb;
        }

        public static void Map(WebApplication app, Store s)
        {
            // ---- eBinder ----
            Api.On(app, s, "POST", "documents", r => { r.Need(P.Documents); return EbinderSearch(r); });
            Api.On(app, s, "GET", "documents", r =>
            {
                r.Need(P.Documents);
                return new JArray(s.Ebinder.OfType<JObject>().Where(e => !J.B(e["is_archived"]) && r.CanDoc(e)).Select(e => s.DocView(r, e)));
            });
            Api.On(app, s, "GET", "documents/{id:int}", r => { r.Need(P.Documents); return s.DocView(r, EbFor(r, r.Id())); });
            Api.On(app, s, "GET", "mobile_documents/{id:int}", r => { r.Need(P.Documents); return s.DocView(r, EbFor(r, r.Id())); });
            Api.On(app, s, "PUT", "documents/{id:int}", r =>
            {
                r.Need(P.Documents);
                if (r.IsViewer) throw new ApiError(403, "permission_denied", "Viewers cannot edit documents.");
                r.NeedAny(P.ContainerModify, P.PhysicalModify);
                var eb = EbFor(r, r.Id());
                foreach (var key in new[] { "custom_field_1", "custom_field_2", "manufacturer_alias", "is_private", "trade_secret", "last_verified" })
                    if (r.B[key] != null) eb[key] = r.B[key].DeepClone();
                eb["changed_date"] = J.Now();
                eb["changed_by"] = r.UserId;
                return null;
            });
            Api.On(app, s, "GET", "documents/banned_ingredient_count/{id:int}", r => { r.Need(P.Documents); return J.I(EbFor(r, r.Id())["banned_ingredient_count"]); });
            Api.On(app, s, "GET", "documents/container_count/{id:int}", r =>
            {
                r.Need(P.Documents);
                var id = J.I(EbFor(r, r.Id())["ebinder_document_id"]);
                return s.Containers.OfType<JObject>().Count(c => J.I(c["document_id"]) == id && r.CanContainer(c));
            });
            Api.On(app, s, "POST", "documents/{id:int}/previousversion", r =>
            {
                r.NeedAny(P.Documents, P.Search);
                var lib = s.Eb(r.Id()) is JObject eb ? s.Lib(J.I(eb["document_id"])) : s.Lib(r.Id());
                if (lib == null) throw Api.NotFound("Document");
                var product = J.I(r.B["product_id"], J.I(lib["product_id"]));
                // An eBinder document's other versions are the eBinder's documents of the product, by eBinder id
                // (as the app's offline look-up, DocumentsDatabase.GetPreviousVersions, and mobile_documents/{id}).
                if (s.Eb(r.Id()) != null)
                    return new JArray(s.Ebinder.OfType<JObject>()
                        .Where(e => J.I(e["ebinder_document_id"]) != r.Id() && r.CanDoc(e) && J.I(s.Lib(J.I(e["document_id"]))["product_id"]) == product)
                        .Select(e => s.Lib(J.I(e["document_id"]))).OrderByDescending(l => J.D(l["revision_date"]))
                        .Select(l => { var o = PreviousVersion(r, l); o["document_id"] = o["user_document_id"]; return o; }));
                return new JArray(s.Library.OfType<JObject>()
                    .Where(l => J.I(l["product_id"]) == product && J.I(l["document_id"]) != J.I(lib["document_id"]))
                    .OrderByDescending(l => J.D(l["revision_date"])).Select(l => PreviousVersion(r, l)));
            });
            Api.On(app, s, "POST", "documents_by_upcs", r =>
            {
                r.Need(P.Documents);
                var upcs = new[] { J.S(r.B["preferred_upc"]) }.Concat((r.B["upcs"] as JArray ?? new JArray()).Select(J.S))
                    .Where(u => !string.IsNullOrWhiteSpace(u)).Select(u => u.Trim().TrimStart('0')).ToList();
                return new JArray(s.Ebinder.OfType<JObject>()
                    .Where(e => !J.B(e["is_archived"]) && r.CanDoc(e) && upcs.Contains((J.S(s.Lib(J.I(e["document_id"]))["upc_code"]) ?? "").TrimStart('0')))
                    .Select(e => s.DocView(r, e)));
            });
            Api.On(app, s, "POST", "document_update", r =>
            {
                r.Need(P.Documents);
                if (!(r.Body is JArray items)) throw Api.Bad("An array of documents is expected.");
                var answer = new JArray();
                foreach (var item in items)
                {
                    var id = J.I(item["EbinderDocumentId"], J.I(item["DocumentID"]));
                    var eb = s.Eb(id);
                    if (eb == null || J.B(eb["is_archived"]) || !r.CanDoc(eb))
                    {
                        answer.Add(new JObject { ["document_id"] = id, ["ebinder_document_id"] = id, ["delete_from_device"] = true });
                        continue;
                    }
                    var downloaded = J.D(item["DateDownloaded"]);
                    var changed = new[] { J.D(eb["changed_date"]), J.D(s.Lib(J.I(eb["document_id"]))["revision_date"]) }.Max();
                    if (downloaded == null || changed > downloaded) answer.Add(s.DocView(r, eb));
                }
                return answer;
            });
            Api.On(app, s, "GET", "documents/{id:int}/groups", r => { r.NeedAny(P.Documents, P.Search); return s.DocGroups(EbFor(r, r.Id())); });
            Api.On(app, s, "GET", "documents/{id:int}/containers", r =>
            {
                r.NeedContainers();
                var id = J.I(EbFor(r, r.Id())["ebinder_document_id"]);
                return new JArray(s.Containers.OfType<JObject>().Where(c => J.I(c["document_id"]) == id && r.CanContainer(c)).Select(s.ContainerView));
            });
            Api.On(app, s, "GET", "documents/{id:int}/physical_properties", r =>
            {
                if (!r.Has(P.PhysicalProperties)) r.NeedContainers();
                return s.PhysicalProperties(EbFor(r, r.Id()));
            });
            Api.On(app, s, "PUT", "documents/{id:int}/physical_properties", r =>
            {
                r.NeedAny(P.PhysicalModify, P.ContainerModify);
                if (r.IsViewer) throw new ApiError(403, "permission_denied", "Viewers cannot edit documents.");
                var eb = EbFor(r, r.Id());
                var props = s.PhysicalProperties(eb);
                foreach (var p in props.Properties().ToList())
                    if (r.B[p.Name] != null) props[p.Name] = r.B[p.Name].DeepClone();
                eb["physical_properties"] = props;
                return null;
            });
            Api.On(app, s, "GET", "documents/{id:int}/physical_states", r =>
            {
                if (!r.Has(P.PhysicalStates)) r.NeedContainers();
                return new JArray(s.PhysicalStateIds(EbFor(r, r.Id())).Select(id => PhysicalState(s, id, true)));
            });
            Api.On(app, s, "PUT", "documents/{id:int}/physical_states", r =>
            {
                r.NeedAny(P.PhysicalModify, P.ContainerModify);
                if (r.IsViewer) throw new ApiError(403, "permission_denied", "Viewers cannot edit documents.");
                var eb = EbFor(r, r.Id());
                var ids = J.Ints(r.Body);
                if (!(r.Body is JArray) || ids.Any(i => s.Pair("physical_states", i) == null)) throw Api.Bad("Unknown physical state id.");
                eb["physical_state_ids"] = new JArray(ids.Distinct());
                return null;
            });
            Api.On(app, s, "GET", "physical_states", r => new JArray(s.List("physical_states").Select(p => PhysicalState(s, J.I(p[0]), false))));

            // ---- Locations and groups ----
            Api.On(app, s, "GET", "groups", r => new JArray(s.List("groups").Select(g => new JObject { ["id"] = g[0], ["description"] = g[1] })));
            // Chosen path (LocationsService.GetLocations): the user's locations with their ancestors.
            Api.On(app, s, "GET", "locations", r => new JArray(VisibleLocations(r).Select(l => s.LocationView(r, l))));
            // Chosen paths (InventoryService.GetLocations / GetLocationName / UserHasContainerLocation = !disabled).
            Api.On(app, s, "GET", "documents/{id:int}/locations", r =>
            {
                r.NeedAny(P.Documents, P.Search);
                var eb = EbFor(r, r.Id());
                return new JArray(Store.DocLocations(eb).Select(p => s.DocLocationView(r, eb, p.Key, p.Value)));
            });
            Api.On(app, s, "GET", "documents/{id:int}/locations/{locationId:int}", r =>
            {
                var eb = s.Eb(r.Id()) ?? throw Api.NotFound("Document");
                var location = s.Location(r.Id("locationId")) ?? throw Api.NotFound("Location");
                var pair = Store.DocLocations(eb).Where(p => p.Key == J.I(location["id"])).ToList();
                var o = s.DocLocationView(r, eb, J.I(location["id"]), pair.Count > 0 && pair[0].Value);
                o["assigned"] = pair.Count > 0;
                return o;
            });
            Api.On(app, s, "POST", "locations_search", r =>
            {
                var b = r.B;
                var term = (J.S(b["search_term"]) ?? "").Trim();
                var under = J.I(b["location_id"]);
                var list = VisibleLocations(r).Where(l => r.CanLoc(J.I(l["id"])))
                    .Where(l => J.B(b["include_archived"]) || J.B(l["is_active"]))
                    .Where(l => under <= 0 || (J.I(l["id"]) != under && s.Subtree(under).Contains(J.I(l["id"]))))
                    .Where(l => term.Length == 0 || J.Has(J.S(l["name"]), term))
                    .Select(l => s.LocationView(r, l)).OrderBy(l => (string)l["location_ancestors"] + " > " + l["name"]).ToList();
                var start = Math.Max(0, J.I(b["start_index"]));
                var end = J.I(b["end_index"]) > 0 ? Math.Min(J.I(b["end_index"]), list.Count - 1) : list.Count - 1;
                var page = list.Skip(start).Take(Math.Max(0, end - start + 1)).ToList();
                var asked = J.D(b["curren_tree_get_date"]);
                return new JObject
                {
                    ["results"] = new JArray(page), ["total_result_count"] = list.Count, ["match_count"] = list.Count,
                    ["start_at"] = start, ["end_at"] = start + page.Count - 1, ["current_tree_get_date"] = J.Now(),
                    ["date_tree_updated"] = s.Root["tree_updated"], ["tree_refresh_required"] = asked != null && asked < J.D(s.Root["tree_updated"])
                };
            });

            // ---- EvveDor search (repository) and adding to the eBinder ----
            Api.On(app, s, "POST", "repository", r => { r.Need(P.Search); return RepositorySearch(r); });
            Api.On(app, s, "POST", "repository/add_document_to_ebinder", r =>
            {
                r.Need(P.Search);
                var b = r.B;
                if (!r.Has(P.AssignToEbinder) && !(r.IsViewer && J.I(r.Role["add_document_option"]) == 1))
                    throw new ApiError(403, "permission_denied", "You cannot add documents to the eBinder.");
                if (J.B(r.Role["queue"]["subject_to_approval"]) || J.I(s.Company["document_destination"]) != 0)
                    throw new ApiError(403, "approval_required", "Documents you add must go through the approval queue.");
                var docs = LibIds(r, b["document_Ids"]);
                var locations = TargetLocations(r, b["location_Ids"], J.B(b["all_locations_selected"]));
                CheckContact(r, b);
                var added = new JArray();
                foreach (var lib in docs)
                {
                    var eb = s.EbOfLib(J.I(lib["document_id"]));
                    if (eb == null)
                    {
                        eb = new JObject
                        {
                            ["ebinder_document_id"] = Store.NextId(s.Ebinder, "ebinder_document_id", 5001), ["document_id"] = lib["document_id"],
                            ["locations"] = new JArray(), ["groups"] = new JArray(), ["added_date"] = J.Now(), ["added_by"] = r.UserId,
                            ["changed_date"] = J.Now(), ["changed_by"] = r.UserId, ["banned_ingredient_count"] = 0, ["custom"] = new JObject(),
                            ["source_id"] = b["source_id"], ["requested_by"] = ContactOf(r, b)
                        };
                        s.Ebinder.Add(eb);
                    }
                    eb["is_archived"] = false;
                    foreach (var l in locations) Store.Assign(eb, l);
                    added.Add(eb["ebinder_document_id"]);
                }
                return added;
            });
            Api.On(app, s, "POST", "queue/add_document", r =>
            {
                r.Need(P.Search);
                var b = r.B;
                var docs = LibIds(r, b["document_ids"]);
                var locations = TargetLocations(r, b["location_ids"], J.B(b["all_locations_selected"]));
                CheckContact(r, b);
                var workflowId = J.I(b["approval_workflow_id"]);
                if (workflowId == 0 && J.B(r.Role["queue"]["subject_to_approval"]))
                    workflowId = locations.Select(l => s.WorkflowOf(s.Location(l))).FirstOrDefault(w => w > 0);
                if (workflowId == 0) workflowId = J.I(s.Company["org_workflow_id"]);
                var workflow = Store.ById(s.Workflows, "approval_workflow_id", workflowId) ?? throw Api.NotFound("Approval workflow");
                var answers = b["submission_question_answers"] as JArray ?? new JArray();
                foreach (JObject q in workflow["questions"].Where(q => J.B(q["is_required"])))
                {
                    var a = answers.FirstOrDefault(x => J.I(x["question_id"]) == J.I(q["approval_question_id"]));
                    var answered = a != null && (J.I(a["option_id"]) > 0 || !string.IsNullOrWhiteSpace(J.S(a["essay_response"])));
                    if (!answered || (J.I(q["approval_answer_type_id"]) == 3 && !q["options"].Any(o => J.I(o[0]) == J.I(a["option_id"]))))
                        throw new ApiError(400, "answers_required", "Please answer: " + q["question_text"], new JObject { ["question_id"] = q["approval_question_id"] });
                }
                var queueId = Store.NextId(s.Queue, "queue_id", 7001);
                var result = new JArray();
                foreach (var lib in docs)
                {
                    var entry = new JObject
                    {
                        ["queue_id"] = queueId, ["queue_document_id"] = Store.NextId(s.Queue, "queue_document_id", 8001),
                        ["library_document_id"] = lib["document_id"], ["approval_workflow_id"] = workflowId, ["location_ids"] = new JArray(locations),
                        ["user_id"] = r.UserId, ["contact"] = ContactOf(r, b), ["answers"] = answers.DeepClone(), ["source_id"] = b["source_id"],
                        ["status"] = "pending", ["date"] = J.Now()
                    };
                    s.Queue.Add(entry);
                    result.Add(new JObject { ["library_document_id"] = entry["library_document_id"], ["queue_document_id"] = entry["queue_document_id"], ["queue_id"] = queueId });
                }
                return result;
            });
            Api.On(app, s, "POST", "queuefile/attached_file", r =>
            {
                r.Need(P.Search);
                var param = J.Parse(r.Http.Request.Headers["FileParam"]) as JObject ?? throw Api.Bad("FileParam header is missing.");
                var file = r.Form?.Files.GetFile("file") ?? throw Api.Bad("The multipart part \"file\" is missing.");
                var entry = Store.ById(s.Queue, "queue_document_id", J.I(param["queue_document_id"]));
                if (entry == null || J.I(entry["user_id"]) != r.UserId) throw Api.NotFound("Queue document");
                var id = Guid.NewGuid().ToString();
                s.Blobs[id] = Read(file);
                s.QueueFiles.Add(new JObject
                {
                    ["file_identifier"] = id, ["filename"] = file.FileName, ["size"] = file.Length, ["param"] = param,
                    ["queue_id"] = entry["queue_id"], ["queue_document_id"] = entry["queue_document_id"], ["user_id"] = r.UserId, ["date"] = J.Now()
                });
                return null;
            });

            // ---- Approval workflows ----
            Api.On(app, s, "GET", "approval_questions/{id:int}", r =>
            {
                r.Need(P.Search);
                var wf = Workflow(s, r.Id());
                var key = J.S(wf["approval_workflow_id"]);
                var questions = new JObject();
                var options = new JObject();
                var number = 0;
                foreach (JObject q in wf["questions"])
                {
                    number++;
                    var qid = J.S(q["approval_question_id"]);
                    questions[qid] = new JObject
                    {
                        ["approval_question_id"] = q["approval_question_id"], ["approval_workflow_id"] = wf["approval_workflow_id"],
                        ["approval_answer_type_id"] = q["approval_answer_type_id"], ["question_text"] = q["question_text"],
                        ["is_required"] = q["is_required"], ["is_editable"] = true, ["question_number"] = number
                    };
                    options[qid] = new JArray(q["options"].Select((o, i) => new JObject
                    {
                        ["approval_question_id"] = q["approval_question_id"], ["approval_question_option_id"] = o[0], ["description"] = o[1],
                        ["display_order"] = i + 1, ["question_number"] = number
                    }));
                }
                return new JObject { ["questions"] = new JObject { [key] = questions }, ["options"] = new JObject { [key] = options } };
            });
            // Chosen paths (ApprovalWorkflowService.Get / GetSubmitterInstructions)
            Api.On(app, s, "GET", "approval_workflow/{id:int}", r =>
            {
                r.Need(P.Search);
                var wf = Workflow(s, r.Id());
                var locations = J.Ints(wf["location_ids"]);
                return new JObject
                {
                    ["approval_workflow_id"] = wf["approval_workflow_id"], ["workflow_name"] = wf["workflow_name"], ["process_type"] = wf["process_type"],
                    ["additional_notification_emails"] = wf["additional_notification_emails"], ["attachmentCount"] = wf["attachments"].Count(),
                    ["has_documents_in_queue"] = s.Queue.Any(q => J.I(q["approval_workflow_id"]) == r.Id() && (string)q["status"] == "pending"),
                    ["location_count"] = locations.Count, ["location_name"] = string.Join(", ", locations.Select(l => J.S(s.Location(l)?["name"])))
                };
            });
            Api.On(app, s, "GET", "approval_workflow/{id:int}/submitter_instructions", r => { r.Need(P.Search); return Workflow(s, r.Id())["submitter_instructions"]; });
            // Chosen paths (ApprovalWorkflowAttachmentService.GetAll / Get / Save / Delete)
            Api.On(app, s, "GET", "approval_workflow_attachment/{id:int}", r =>
            {
                r.Need(P.Search);
                return new JArray(Workflow(s, r.Id())["attachments"].Select(a => AttachmentView(s, (JObject)a)));
            });
            Api.On(app, s, "GET", "approval_workflow_attachment/{id:int}/{attachmentId:int}", r =>
            {
                r.Need(P.Search);
                var a = Store.ById((JArray)Workflow(s, r.Id())["attachments"], "approval_workflow_attachment_id", r.Id("attachmentId"));
                return AttachmentView(s, a ?? throw Api.NotFound("Attachment"));
            });
            Api.On(app, s, "POST", "approval_workflow_attachment/{id:int}", r =>
            {
                NeedAdmin(r);
                var list = (JArray)Workflow(s, r.Id())["attachments"];
                if (string.IsNullOrWhiteSpace(J.S(r.B["filename"]))) throw Api.Bad("filename is required.");
                var a = new JObject
                {
                    ["approval_workflow_attachment_id"] = Store.NextId(list, "approval_workflow_attachment_id", 1), ["filename"] = r.B["filename"],
                    ["mime_type"] = r.B["mime_type"], ["library_mime_type_id"] = r.B["library_mime_type_id"], ["file_identifier"] = Guid.NewGuid().ToString(),
                    ["added_by_account_person_id"] = r.UserId
                };
                list.Add(a);
                return a["file_identifier"];
            });
            Api.On(app, s, "DELETE", "approval_workflow_attachment/{id:int}", r =>
            {
                NeedAdmin(r);
                var list = (JArray)Workflow(s, r.Id())["attachments"];
                var ids = J.Ints(r.Body);
                foreach (var a in list.Where(a => ids.Contains(J.I(a["approval_workflow_attachment_id"]))).ToList()) a.Remove();
                return null;
            });
            Api.On(app, s, "GET", "approval_workflow_attachment/file/{id:int}", r =>
            {
                r.Need(P.Search);
                var wf = Workflow(s, r.Id());
                var param = J.Parse(r.Http.Request.Headers["AttachmentParam"]) as JObject ?? throw Api.Bad("AttachmentParam header is missing.");
                var a = wf["attachments"].OfType<JObject>().FirstOrDefault(x => J.I(x["approval_workflow_attachment_id"]) == J.I(param["approval_workflow_attachment_id"])
                    || string.Equals(J.S(x["file_identifier"]), J.S(param["file_identifier"]), StringComparison.OrdinalIgnoreCase)) ?? throw Api.NotFound("Attachment");
                if (s.Blobs.TryGetValue(J.S(a["file_identifier"]), out var bytes)) return new FileAnswer { ContentType = J.S(a["mime_type"]) ?? "application/octet-stream", Bytes = bytes };
                return Api.Pdf(J.S(a["filename"]), new[] { "Approval workflow: " + wf["workflow_name"], "" }
                    .Concat(((JObject)wf["submitter_instructions"]).Properties().Select(p => (string)p.Value)).Concat(wf["questions"].Select(q => "Question: " + q["question_text"])));
            });

            // ---- SDS PDFs ----
            Api.On(app, s, "GET", "pdfs/{libraryId}", r =>
            {
                r.NeedAny(P.Documents, P.Search);
                var name = Path.GetFileNameWithoutExtension(r.Route("libraryId"));
                var lib = s.Library.OfType<JObject>().FirstOrDefault(l => string.Equals(J.S(l["library_id"]), name, StringComparison.OrdinalIgnoreCase)) ?? throw Api.NotFound("PDF");
                return SdsPdf(lib, s);
            });
        }

        static JObject Workflow(Store s, int id) => Store.ById(s.Workflows, "approval_workflow_id", id) ?? throw Api.NotFound("Approval workflow");

        static void NeedAdmin(Req r)
        {
            if (r.RoleType != P.AccountAdministrator && r.RoleType != P.Administrator)
                throw new ApiError(403, "permission_denied", "Only administrators can change workflow attachments.");
        }

        static JObject AttachmentView(Store s, JObject a)
        {
            var o = (JObject)a.DeepClone();
            var by = s.User(J.I(a["added_by_account_person_id"]));
            o["added_by_first_name"] = by?["first_name"];
            o["added_by_last_name"] = by?["last_name"];
            return o;
        }

        static byte[] Read(Microsoft.AspNetCore.Http.IFormFile file)
        {
            using var ms = new MemoryStream();
            file.CopyTo(ms);
            return ms.ToArray();
        }

        static JObject PhysicalState(Store s, int id, bool selected) => new JObject
        {
            ["id"] = id, ["name"] = s.Pair("physical_states", id), ["deletable"] = false, ["editable"] = false, ["selected"] = selected
        };

        /// <summary>The user's locations and their ancestors (to draw the tree).</summary>
        static IEnumerable<JObject> VisibleLocations(Req r)
        {
            var s = r.S;
            var shown = new HashSet<int>();
            foreach (JObject l in s.Locations.Where(l => r.CanLoc(J.I(l["id"]))))
            {
                shown.Add(J.I(l["id"]));
                foreach (var a in s.Ancestors(J.I(l["id"]))) shown.Add(J.I(a["id"]));
            }
            return s.Locations.OfType<JObject>().Where(l => shown.Contains(J.I(l["id"])));
        }

        static List<JObject> LibIds(Req r, JToken ids)
        {
            var list = J.Ints(ids);
            if (list.Count == 0) throw Api.Bad("No documents were selected.");
            return list.Select(id => r.S.Lib(id) ?? throw Api.NotFound("Document " + id)).ToList();
        }

        /// <summary>Locations to assign: the chosen ones (AssignToLocations needed), all of the user's, or the user's own roots.</summary>
        static List<int> TargetLocations(Req r, JToken ids, bool all)
        {
            var s = r.S;
            var chosen = J.Ints(ids);
            if (all) return s.Locations.Where(l => J.B(l["is_active"]) && r.CanLoc(J.I(l["id"]))).Select(l => J.I(l["id"])).ToList();
            if (chosen.Count == 0) return J.Ints(r.User["location_ids"]);
            if (!r.Has(P.AssignToLocations) && !r.IsViewer) throw new ApiError(403, "permission_denied", "You cannot assign documents to locations.");
            // The app sends a chosen location with its ancestors (the user's tree shows them): those are the path, not targets.
            var visible = VisibleLocations(r).Select(l => J.I(l["id"])).ToList();
            foreach (var id in chosen)
            {
                var l = s.Location(id) ?? throw Api.NotFound("Location " + id);
                if ((!r.CanLoc(id) && !visible.Contains(id)) || !J.B(l["is_active"])) throw new ApiError(403, "no_location_access", "You cannot add documents to " + l["name"] + ".");
            }
            return chosen.Where(r.CanLoc).ToList();
        }

        static void CheckContact(Req r, JObject b)
        {
            if (r.IsViewer && J.B(r.Role["queue"]["name_email_required"])
                && new[] { "first_name", "last_name", "email" }.Any(k => string.IsNullOrWhiteSpace(J.S(b[k]))))
                throw new ApiError(400, "contact_required", "Your first name, last name and email are required.");
        }

        static JObject ContactOf(Req r, JObject b) => new JObject { ["first_name"] = b["first_name"], ["last_name"] = b["last_name"], ["email"] = b["email"], ["is_viewer"] = r.IsViewer };

        static JObject PreviousVersion(Req r, JObject lib)
        {
            var s = r.S;
            var o = s.RepoView(r, lib);
            var eb = s.EbOfLib(J.I(lib["document_id"]));
            o["user_document_id"] = eb?["ebinder_document_id"] ?? 0;
            o["manufacturer_name_alias"] = eb?["manufacturer_alias"];
            o["created_date"] = lib["revision_date"];
            o["is_discontinued"] = false;
            o["is_archived"] = eb != null && J.B(eb["is_archived"]);
            o["upc_code"] = long.TryParse(J.S(lib["upc_code"]), out var upc) ? upc : 0;
            o["added_date"] = eb?["added_date"];
            return o;
        }

        /// <summary>POST documents: the eBinder search (SearchResult {Documents, NullResultsCount, TotalResultCount}).</summary>
        static JObject EbinderSearch(Req r)
        {
            var s = r.S;
            var b = r.B;
            var terms = (b["searchterms"] as JArray ?? new JArray()).Select(t => (J.S(t) ?? "").Replace("/", "").Trim()).Where(t => t.Length > 0).ToList();
            var single = (J.S(b["searchterm"]) ?? "").Trim();
            if (terms.Count == 0 && single.Length > 0) terms.Add(single);
            var field = J.I(b["search_field_id"]);
            var mine = s.Ebinder.OfType<JObject>().Where(r.CanDoc).Select(e => new { eb = e, doc = s.DocView(r, e) }).ToList();
            var matched = mine.Where(x => terms.All(t => Fields(x.doc, field).Any(v => J.Has(v, t)))).ToList();
            var archivedOnly = J.I(b["archived_status"], 1) == 3;
            var group = J.I(b["group_id"]);
            var location = J.I(b["location_id"]);
            var status = J.I(b["location_status"]);
            var under = location > 0 ? new HashSet<int>(s.Subtree(location)) : null;
            var found = matched.Where(x => J.B(x.eb["is_archived"]) == archivedOnly)
                .Where(x => group <= 0 || J.Ints(x.eb["groups"]).Contains(group))
                .Where(x => Store.DocLocations(x.eb).Any(l => (under == null || under.Contains(l.Key)) && (status != 1 || l.Value) && (status != 2 || !l.Value))
                            || (under == null && status != 1 && status != 2))
                .Select(x => x.doc);
            var list = SortDocs(found, J.I(b["sort_field_id"], 2)).ToList();
            var size = J.I(b["page_size"]);
            var page = Math.Max(1, J.I(b["page_num"], 1));
            return new JObject
            {
                ["Documents"] = new JArray(size > 0 ? list.Skip((page - 1) * size).Take(size) : list),
                ["TotalResultCount"] = list.Count, ["NullResultsCount"] = matched.Count
            };
        }

        /// <summary>Values searched per SearchParameters.SearchField (0 all, 1 name, 2 code, 3 custom 1, 4 custom 2, 5 manufacturer, 6 synonyms, 7 custom module).</summary>
        static IEnumerable<string> Fields(JObject d, int field)
        {
            switch (field)
            {
                case 1: return new[] { J.S(d["product_name"]) };
                case 2: return new[] { J.S(d["product_code"]) };
                case 3: return new[] { J.S(d["custom_field_1"]) };
                case 4: return new[] { J.S(d["custom_field_2"]) };
                case 5: return new[] { J.S(d["manufacturer_name"]), J.S(d["manufacturer_alias"]) };
                case 6: return new[] { J.S(d["synonyms"]) };
                case 7: return new[] { J.S(d["custom_module_value"]) };
                default:
                    return new[] { "product_name", "product_code", "manufacturer_name", "manufacturer_alias", "synonyms", "cas", "custom_field_1", "custom_field_2", "upc_code" }.Select(k => J.S(d[k]));
            }
        }

        /// <summary>eBinder sort (SearchParameters.SortField): 1/11 date created desc, 10 asc, 2/3 name, 4/5 manufacturer, 6/7 CAS, 8/9 revision date.</summary>
        static IEnumerable<JObject> SortDocs(IEnumerable<JObject> docs, int sort)
        {
            switch (sort)
            {
                case 1: case 11: return docs.OrderByDescending(d => J.D(d["added_date"]));
                case 10: return docs.OrderBy(d => J.D(d["added_date"]));
                case 3: return docs.OrderByDescending(d => J.S(d["product_name"]), StringComparer.OrdinalIgnoreCase);
                case 4: return docs.OrderBy(d => J.S(d["manufacturer_name"]), StringComparer.OrdinalIgnoreCase).ThenBy(d => J.S(d["product_name"]));
                case 5: return docs.OrderByDescending(d => J.S(d["manufacturer_name"]), StringComparer.OrdinalIgnoreCase).ThenBy(d => J.S(d["product_name"]));
                case 6: return docs.OrderBy(d => J.S(d["cas"]), StringComparer.Ordinal);
                case 7: return docs.OrderByDescending(d => J.S(d["cas"]), StringComparer.Ordinal);
                case 8: return docs.OrderBy(d => J.D(d["revision_date"]));
                case 9: return docs.OrderByDescending(d => J.D(d["revision_date"]));
                default: return docs.OrderBy(d => J.S(d["product_name"]), StringComparer.OrdinalIgnoreCase).ThenByDescending(d => J.D(d["revision_date"]));
            }
        }

        /// <summary>POST repository: EvveDor search over the library (EvveDorSearchResult {Documents, TotalResultCount}).</summary>
        static JObject RepositorySearch(Req r)
        {
            var s = r.S;
            var b = r.B;
            var term = (J.S(b["search_term"]) ?? "").Trim();
            var category = J.I(b["category_id"], 1);
            Func<JObject, IEnumerable<string>> values = l =>
                category == 2 ? new[] { J.S(l["product_name"]) } :
                category == 3 ? new[] { J.S(l["product_code"]) } :
                category == 4 || category == 5 ? new[] { J.S(l["manufacturer_name"]) } :
                category == 6 ? new[] { J.S(l["cas"]) } :
                new[] { J.S(l["product_name"]), J.S(l["product_code"]), J.S(l["manufacturer_name"]), J.S(l["cas"]), J.S(l["synonyms"]), J.S(l["upc_code"]) };
            var words = term.Split(new[] { ' ', ',' }, StringSplitOptions.RemoveEmptyEntries);
            var formats = new Dictionary<string, string> { ["allow_real_viwer"] = "ansi", ["allow_canada_viewer"] = "whmis", ["allow_euro_viewer"] = "eu", ["allow_ghs_viewer"] = "ghs", ["allow_not_determined_viewer"] = "nd", ["allow_other_viewer"] = "other" };
            var allowed = formats.Where(f => J.B(b[f.Key])).Select(f => f.Value).ToList();
            var months = J.I(b["month_id"]);
            var since = DateTime.UtcNow.AddYears(-months);
            var states = J.Ints(b["physical_state_ids"]);
            var found = s.Library.OfType<JObject>()
                .Where(l => words.All(w => values(l).Any(v => J.Has(v, w))))
                .Where(l => allowed.Count == 0 || allowed.Contains(J.S(l["reg"]) ?? "nd"))
                .Where(l => months <= 0 || J.D(l["revision_date"]) >= since)
                .Where(l => states.Count == 0 || J.Ints(l["physical_state_ids"]).Intersect(states).Any())
                .Select(l => s.RepoView(r, l));
            var sort = J.I(b["sort_field_id"], 1);
            IEnumerable<JObject> sorted;
            if (sort <= 1)
                sorted = found.OrderBy(d => J.S(d["product_name"]).StartsWith(term, StringComparison.OrdinalIgnoreCase) ? 0 : J.Has(J.S(d["product_name"]), term) ? 1 : 2)
                    .ThenBy(d => J.S(d["product_name"]), StringComparer.OrdinalIgnoreCase).ThenByDescending(d => J.D(d["revision_date"]));
            else
                sorted = SortDocs(found, new Dictionary<int, int> { [2] = 2, [3] = 3, [4] = 4, [5] = 5, [6] = 6, [7] = 7, [8] = 8, [9] = 9 }.TryGetValue(sort, out var m) ? m : 2);
            var list = sorted.ToList();
            var size = J.I(b["page_size"]);
            var page = Math.Max(1, J.I(b["page_number"], 1));
            return new JObject { ["Documents"] = new JArray(size > 0 ? list.Skip((page - 1) * size).Take(size) : list), ["TotalResultCount"] = list.Count };
        }

        /// <summary>The SDS as a PDF made from the library data.</summary>
        public static FileAnswer SdsPdf(JObject lib, Store s)
        {
            var lines = new List<string>
            {
                "Product: " + lib["product_name"], "Product code: " + lib["product_code"], "Manufacturer: " + lib["manufacturer_name"],
                "Supplier: " + lib["supplier_name"], "CAS: " + lib["cas"], "UN/NA: " + lib["unna"], "Synonyms: " + lib["synonyms"],
                "Revision date: " + (J.D(lib["revision_date"])?.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture) ?? ""),
                "Language: " + lib["language"], "", "Section 2. Hazards identification", "Signal word: " + lib["signal_word"]
            };
            lines.AddRange((lib["ghs"] ?? new JArray()).Select(g => "  " + g["hazard_code"] + " " + g["description"] + " (" + g["classification"] + ", " + g["hazard_category"] + ")"));
            lines.AddRange((lib["precautionary"] ?? new JArray()).Select(p => "  " + p));
            lines.Add("");
            lines.Add("Section 4. First-aid measures");
            lines.AddRange((lib["first_aid"] ?? new JArray()).Select(p => "  " + p));
            lines.Add("");
            lines.Add("Section 9. Physical and chemical properties");
            lines.AddRange(((JObject)lib["physical_properties"] ?? new JObject()).Properties().Select(p => "  " + p.Name + ": " + p.Value));
            return Api.Pdf("SAFETY DATA SHEET - " + lib["product_name"] + " (" + lib["library_id"] + ")", lines);
        }
    }
}
