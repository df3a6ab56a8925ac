/*
 * Base request for generating a label PDF, generic over the indexing item type T that each label
 * kind supplies.
 */
using System.Collections.Generic;
using EvveDor.Mobile.Interfaces.Documents.Labels;
using Newtonsoft.Json;

namespace EvveDor.Mobile.Models.Documents.Labels
{
    [JsonObject]
    public class PdfParameters<T> : IPdfParameters<T>
    {
        [JsonProperty]
        public IList<DataField> data_fields { get; set; }
        [JsonProperty]
        public int ebinder_label_id { get; set; }
        [JsonProperty]
        public string font_size { get; set; }
        [JsonProperty]
        public LabelSize size { get; set; }
        /// <summary>
        /// Both lists start empty, so callers can add items at once and they serialize as [] rather
        /// than null; data_fields has no initializer and starts null.
        /// </summary>
        [JsonProperty]
        public IList<LabelDocument> ebinder_documents { get; set; } = new List<LabelDocument>();
        [JsonProperty]
        public IList<T> indexing_data { get; set; } = new List<T>();
        /// <summary>
        /// start_index is -1 until a caller sets it.
        /// </summary>
        [JsonProperty]
        public int start_index { get; set; } = -1;
    }
}
