/*
 * One customization entry for a label, with label text, a value and a display order; JSON keys
 * match the property names exactly.
 */
using EvveDor.Mobile.Interfaces.Documents.Labels.IndexingModels;
using Newtonsoft.Json;

namespace EvveDor.Mobile.Models.Documents.Labels.IndexingModels
{
    [JsonObject]
    public class Custom : ICustom
    {
        [JsonProperty]
        public int velsafen_customization_item_id { get; set; }
        [JsonProperty]
        public string label { get; set; }
        [JsonProperty]
        public int display_order { get; set; }
        [JsonProperty]
        public string value { get; set; }
    }
}
