/*
 * Wraps location search results and adds opt-in JSON fields for the returned index range, the
 * total match count, tree timestamps and a flag for whether the tree needs refreshing. Each JSON
 * key matches the property name exactly.
 */
using Newtonsoft.Json;
using EvveDor.Mobile.Interfaces.Locations;
using System;

namespace EvveDor.Mobile.Models.Location
{
    [JsonObject(MemberSerialization.OptIn)]
    public class LocationSearchResults : SearchResults<Locations>, ILocationSearchResults
    {
        [JsonProperty]
        public DateTime? current_tree_get_date { get; set; }

        [JsonProperty]
        public DateTime? date_tree_updated { get; set; }

        [JsonProperty]
        public int end_at { get; set; }

        [JsonProperty]
        public int match_count { get; set; }

        [JsonProperty]
        public int start_at { get; set; }

        [JsonProperty]
        public bool tree_refresh_required { get; set; }

    }
}
