/*
 * A flat location record with id, parent id, hierarchy level, name and active flag, read from JSON
 * under matching key names.
 */
using Newtonsoft.Json;

namespace EvveDor.Mobile.Models.Documents
{
    [JsonObject]
    public class Location
    {
        [JsonProperty]
        public int id { get; set; }
        [JsonProperty]
        public int level { get; set; }
        [JsonProperty]
        public string name { get; set; }
        [JsonProperty]
        public int parent_id { get; set; }
        [JsonProperty]
        public bool is_active { get; set; }
        public Location() { }
    }
}
