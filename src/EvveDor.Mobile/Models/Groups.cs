/*
 * A group with an id and a description; selected is left out of JSON and lives only in memory.
 */
using Newtonsoft.Json;

namespace EvveDor.Mobile.Models
{
    [JsonObject]
    public class Groups
    {
        [JsonProperty]
        public int id { get; set; }

        [JsonProperty]
        public string description { get; set; }

        [JsonIgnore]
        public bool selected { get; set; }
    }
}
