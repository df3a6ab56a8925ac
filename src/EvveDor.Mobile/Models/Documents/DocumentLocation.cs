/*
 * Describes one location in a hierarchy as it comes from JSON, with its parent, depth level and
 * ancestor ids, plus flags for activity, containers, rendering and workflow assignment.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace EvveDor.Mobile.Models.Documents
{
    [JsonObject]
    public class DocumentLocation
    {
        [JsonProperty]
        public bool assigned { get; set; }
        [JsonProperty]
        public IList<int> ancestor_ids { get; set; }
        [JsonProperty]
        public int approval_workflow_id { get; set; }
        /// <summary>
        /// The class-level JsonObject attribute serializes public members by default, so disabled
        /// and DocumentID are written to and read from JSON too, even without JsonProperty.
        /// </summary>
        public bool disabled { get; set; }
        public int DocumentID { get; set; }
        [JsonProperty]
        public bool displaystatus { get; set; }
        [JsonProperty]
        public string name { get; set; }
        [JsonProperty]
        public bool has_container { get; set; }
        [JsonProperty]
        public int id { get; set; }
        [JsonProperty]
        public bool is_active { get; set; }
        [JsonProperty]
        public int level { get; set; }
        [JsonProperty]
        public string location_ancestors { get; set; }
        [JsonProperty]
        public int parent_id { get; set; }
        [JsonProperty]
        public bool render { get; set; }
        [JsonProperty]
        public bool work_flow_assigned { get; set; }

        public DocumentLocation() { }
    }
}
