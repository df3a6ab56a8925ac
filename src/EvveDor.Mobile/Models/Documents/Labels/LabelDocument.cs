/*
 * Product and manufacturer details of one document for printing on a label, read from and written
 * to JSON under the same snake_case names as the properties.
 */
using EvveDor.Mobile.Interfaces.Documents.Labels;
using Newtonsoft.Json;

namespace EvveDor.Mobile.Models.Documents.Labels
{
    [JsonObject]
    public class LabelDocument : ILabelDocument
    {
        [JsonProperty]
        public string custom_1 { get; set; }
        [JsonProperty]
        public string custom_2 { get; set; }
        [JsonProperty]
        public int document_id { get; set; }
        /// <summary>
        /// The manufacturer address is split over three lines plus city, state, province, zip and
        /// country, all plain strings with no format checks here.
        /// </summary>
        [JsonProperty]
        public string manufacturer_address_line_1 { get; set; }
        [JsonProperty]
        public string manufacturer_address_line_2 { get; set; }
        [JsonProperty]
        public string manufacturer_address_line_3 { get; set; }
        [JsonProperty]
        public string manufacturer_city { get; set; }
        [JsonProperty]
        public string manufacturer_country { get; set; }
        [JsonProperty]
        public string manufacturer_emergency_phone { get; set; }
        [JsonProperty]
        public string manufacturer_name { get; set; }
        [JsonProperty]
        public string manufacturer_province { get; set; }
        [JsonProperty]
        public string manufacturer_state { get; set; }
        [JsonProperty]
        public string manufacturer_zip { get; set; }
        [JsonProperty]
        public string name { get; set; }
        [JsonProperty]
        public string product_code { get; set; }
        [JsonProperty]
        public string synonyms { get; set; }
        [JsonProperty]
        public string unna { get; set; }
        /// <summary>
        /// The UPC code is a string here, so leading zeros survive, unlike the long used for
        /// upc_code in PreviousVersionListing.
        /// </summary>
        [JsonProperty]
        public string upc_code { get; set; }
    }
}
