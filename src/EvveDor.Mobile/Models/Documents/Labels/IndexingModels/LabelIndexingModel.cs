/*
 * Base fields shared by the label indexing entries: an id, the document it belongs to, a
 * description and an icon class, each mapped to a JSON key of the same name.
 */
using EvveDor.Mobile.Interfaces.Documents.Labels.IndexingModels;
using Newtonsoft.Json;

namespace EvveDor.Mobile.Models.Documents.Labels.IndexingModels
{
    [JsonObject]
    public class LabelIndexingModel : ILabelIndexingModel
    {
        [JsonProperty]
        public string description { get; set; }
        [JsonProperty]
        public int ebinder_document_id { get; set; }
        [JsonProperty]
        public int id { get; set; }
        [JsonProperty]
        public string icon_class { get; set; }
    }
}
