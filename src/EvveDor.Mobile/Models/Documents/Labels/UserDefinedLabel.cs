/*
 * A label known by its id, name and description, mapped one-to-one onto JSON keys of the same
 * names.
 */
using EvveDor.Mobile.Interfaces.Documents.Labels;
using Newtonsoft.Json;

namespace EvveDor.Mobile.Models.Documents.Labels
{
    [JsonObject]
    public class UserDefinedLabel : IUserDefinedLabel
    {
        [JsonProperty]
        public string description { get; set; }
        [JsonProperty]
        public int id { get; set; }
        [JsonProperty]
        public string name { get; set; }
    }
}
