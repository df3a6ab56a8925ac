/*
 * A named account setting with display order and assignment, plus two enum choices for product
 * summary links.
 */
using Newtonsoft.Json;

namespace EvveDor.Mobile.Models
{
    [JsonObject]
    public class Settings
    {
        [JsonProperty]
        public bool assigned { get; set; }

        [JsonProperty]
        public string account_guid { get; set; }

        [JsonProperty]
        public int display_order { get; set; }

        [JsonProperty]
        public int id { get; set; }

        [JsonProperty]
        public string name { get; set; }

        [JsonProperty]
        public ProductSummaryUrlOpenType product_summary_url_link { get; set; }

        /// <summary>
        /// This key is in Pascal case, unlike the other snake_case keys, because the property name
        /// is used as written.
        /// </summary>
        [JsonProperty]
        public ProductSummaryUrlDisplayType ProductSummaryUrlVersionDisplay { get; set; }

        /// <summary>
        /// Both enums read as 0 when absent from the JSON, giving UpdateLatestVersion and PDF.
        /// </summary>
        public enum ProductSummaryUrlDisplayType
        {
            UpdateLatestVersion = 0,
            UniqueVersion = 1,
        }

        public enum ProductSummaryUrlOpenType
        {
            PDF = 0,
            ProductSummary = 1
        }
    }
}
