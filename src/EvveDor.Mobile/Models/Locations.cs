/*
 * A location in JSON: its id, name, level, parent and ancestors, with flags for assignment,
 * display, containers and workflow.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace EvveDor.Mobile.Models
{
    [JsonObject]
    public class Locations
    {
        /// <summary>
        /// Ancestors arrive both as a list of ids and as the single string location_ancestors.
        /// </summary>
        [JsonProperty]
        public IList<int> ancestor_ids { get; set; }

        [JsonProperty]
        public int approval_workflow_id { get; set; }

        [JsonProperty]
        public int id { get; set; }

        [JsonProperty]
        public int level { get; set; }

        [JsonProperty]
        public string location_ancestors { get; set; }

        [JsonProperty]
        public string name { get; set; }

        [JsonProperty]
        public int parent_id { get; set; }

        [JsonProperty]
        public bool assigned { get; set; }

        [JsonProperty]
        public bool displaystatus { get; set; }

        [JsonProperty]
        public bool has_container { get; set; }

        /// <summary>
        /// selected and ancestor_names are ignored by JSON, so they are never read from the payload
        /// and must be filled locally.
        /// </summary>
        [JsonIgnore]
        public bool selected { get; set; }

        [JsonIgnore]
        public string ancestor_names { get; set; }

        [JsonProperty]
        public bool work_flow_assigned { get; set; }
    }
}
