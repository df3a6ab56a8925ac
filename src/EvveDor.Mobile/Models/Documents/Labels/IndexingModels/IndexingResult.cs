/*
 * Generic wrapper for indexing data of any item type T, paired with the flag the JSON carries as
 * no_assignment_status.
 */
using System.Collections.Generic;
using EvveDor.Mobile.Interfaces.Documents.Labels.IndexingModels;
using Newtonsoft.Json;

namespace EvveDor.Mobile.Models.Documents.Labels.IndexingModels
{
    [JsonObject]
    public class IndexingResult<T> : IIndexingResult<T>
    {
        [JsonProperty]
        public bool no_assignment_status { get; set; }
        [JsonProperty]
        public IList<T> indexing_data { get; set; }
    }
}
