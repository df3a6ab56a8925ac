/*
 * Carries a location search request. In opt-in mode each attributed property is written under its
 * exact name, including curren_tree_get_date as spelled, and the nullable date is null when not
 * set.
 */
using System;
using Newtonsoft.Json;
using EvveDor.Mobile.Interfaces.Locations;


namespace EvveDor.Mobile.Models.Location
{
    [JsonObject(MemberSerialization.OptIn)]
    public class SearchParameters
    {
        [JsonProperty]
        public DateTime? curren_tree_get_date { get; set; }
        [JsonProperty]
        public int end_index { get; set; }
        [JsonProperty]
        public bool include_archived { get; set; }
        [JsonProperty]
        public bool include_detail { get; set; }
        [JsonProperty]
        public int location_id { get; set; }
        [JsonProperty]
        public int start_index { get; set; }
        [JsonProperty]
        public string search_term { get; set; }
    }
}
