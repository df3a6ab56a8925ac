/*
 * Adds a WHMIS classification string to the shared indexing fields, sent as classification in
 * JSON.
 */
using EvveDor.Mobile.Interfaces.Documents.Labels.Whmis;
using EvveDor.Mobile.Models.Documents.Labels.IndexingModels;
using Newtonsoft.Json;

namespace EvveDor.Mobile.Models.Documents.Labels.Whmis
{
    [JsonObject]
    public class LabelWhmis : LabelIndexingModel, ILabelWhmis
    {
        [JsonProperty]
        public string classification { get; set; }
    }
}
