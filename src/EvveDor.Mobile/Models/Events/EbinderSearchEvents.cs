/*
 * Records one ebinder search as an event. It holds the search's paging, filters, sort and result
 * count, on top of the user and session fields inherited from the base event. The constructor sets
 * every field to an empty string, zero or false, except the sort, so an event filled only in part
 * still serializes with no null strings.
 */
using Newtonsoft.Json;

namespace EvveDor.Mobile.Models.Events
{
    /// <summary>
    /// Event for Account History Ebinder Searches
    /// </summary>
    [JsonObject]
    public class EbinderSearchEvent : Events
    {
        [JsonProperty]
        public string archived_status { get; set; }

        /// <summary>
        /// Stored as an int rather than the enum; the constructor puts a SortField value here cast
        /// to int.
        /// </summary>
        [JsonProperty]
        public int sort_id { get; set; }

        [JsonProperty]
        public int location_status { get; set; }

        [JsonProperty]
        public bool manual_search { get; set; }

        [JsonProperty]
        public int page_size { get; set; }

        [JsonProperty]
        public int page_number { get; set; }

        [JsonProperty]
        public string search_term { get; set; }

        [JsonProperty]
        public int total_result_count { get; set; }

        [JsonProperty]
        public int user_custom_group_id { get; set; }

        [JsonProperty]
        public int user_location_id { get; set; }

        public EbinderSearchEvent()
        {
            archived_status = "";
            location_status = 0;
            manual_search = false;
            page_size = 0;
            page_number = 0;
            search_term = "";
            total_result_count = 0;
            user_custom_group_id = 0;
            user_location_id = 0;
            // The default sort is product name ascending, stored as 2.
            sort_id = (int)SortField.ProductDisplayNameAsc;
        }

        /// <summary>
        /// This numbering has its own DateCreated at 1 with no descending member, unlike the
        /// DateCreatedAsc and DateCreatedDesc pair in the ebinder search parameters.
        /// </summary>
        public enum SortField
        {
            NotSet = -1,
            DateCreated = 1,
            ProductDisplayNameAsc = 2,
            ProductDisplayNameDesc = 3,
            CompanyNameAsc = 4,
            CompanyNameDesc = 5,
            CasAsc = 6,
            CasDesc = 7,
            RevisionDateAsc = 8,
            RevisionDateDesc = 9
        }
    }
}
