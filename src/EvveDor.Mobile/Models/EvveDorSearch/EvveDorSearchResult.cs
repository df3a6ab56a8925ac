/*
 * One page of search results: the documents returned and a total result count.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace EvveDor.Mobile.Models.EvveDorSearch
{
    [JsonObject]
    public class EvveDorSearchResult
    {
        [JsonProperty]
        public IList<Documents.Document> Documents { get; set; }

        [JsonProperty]
        public int TotalResultCount { get; set; }
    }
}
