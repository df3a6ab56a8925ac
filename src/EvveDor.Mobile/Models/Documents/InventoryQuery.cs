/*
 * Request body for an inventory lookup on one document, filtered by a search term and by active or
 * container flags, and bounded by a start index and an end index.
 */
using Newtonsoft.Json;

namespace EvveDor.Mobile.Models.Documents
{
    [JsonObject]
    public class InventoryQuery
    {
        [JsonProperty]
        public int DocumentId { get; set; }
        [JsonProperty]
        public int EndIndex { get; set; }
        [JsonProperty]
        public bool GetAllLocations { get; set; }
        [JsonProperty]
        public bool OnlyActive { get; set; }
        [JsonProperty]
        public bool OnlyWithContainers { get; set; }
        [JsonProperty]
        public string SearchTerm { get; set; }
        [JsonProperty]
        public int StartIndex { get; set; }

        public InventoryQuery() { }
    }
}
