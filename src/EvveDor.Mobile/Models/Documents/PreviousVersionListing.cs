/*
 * One row in a list of earlier versions of a document, carrying product, manufacturer and supplier
 * names, identifiers, user names, status flags, custom and text fields, and the regulatory format,
 * all mapped from JSON keys spelled like the properties.
 */
using System;
using Newtonsoft.Json;

namespace EvveDor.Mobile.Models.Documents
{
    [JsonObject]
    public class PreviousVersionListing
    {
        /// <summary>
        /// Every date here is a nullable DateTime, so a missing or null date in the JSON stays null
        /// instead of becoming DateTime.MinValue.
        /// </summary>
        [JsonProperty]
        public DateTime? added_date { get; set; }
        [JsonProperty]
        public string added_by { get; set; }
        [JsonProperty]
        public string added_to_queue_by { get; set; }
        [JsonProperty]
        public string approval { get; set; }
        [JsonProperty]
        public bool access_to_ebinder_document_id { get; set; }
        [JsonProperty]
        public string cas { get; set; }
        [JsonProperty]
        public string custom_field_1 { get; set; }
        [JsonProperty]
        public string custom_field_2 { get; set; }
        [JsonProperty]
        public DateTime? changed_date { get; set; }
        [JsonProperty]
        public DateTime? created_date { get; set; }
        /// <summary>
        /// Several ids sit side by side: document_id, ebinder_document_id, user_document_id and
        /// product_id are separate values, and none is derived from another in this class.
        /// </summary>
        [JsonProperty]
        public int document_id { get; set; }
        [JsonProperty]
        public DateTime? download_datetime { get; set; }
        [JsonProperty]
        public int ebinder_document_id { get; set; }
        [JsonProperty]
        public string first_name { get; set; }
        [JsonProperty]
        public string last_name { get; set; }
        [JsonProperty]
        public bool has_containers { get; set; }
        [JsonProperty]
        public bool has_full_containers { get; set; }
        [JsonProperty]
        public bool in_ebinder { get; set; }
        [JsonProperty]
        public bool is_discontinued { get; set; }
        [JsonProperty]
        public bool is_archived { get; set; }
        [JsonProperty]
        public string library_id { get; set; }
        [JsonProperty]
        public DateTime? last_verified { get; set; }
        [JsonProperty]
        public string language { get; set; }
        [JsonProperty]
        public string manufacturer_name { get; set; }
        [JsonProperty]
        public string manufacturer_name_alias { get; set; }
        [JsonProperty]
        public string product_name { get; set; }
        [JsonProperty]
        public string product_code { get; set; }
        [JsonProperty]
        public int product_id { get; set; }
        [JsonProperty]
        public DateTime? revision_date { get; set; }
        /// <summary>
        /// regulatory_format is a nested object that stays null when the JSON omits it, so check it
        /// before reading its flags.
        /// </summary>
        [JsonProperty]
        public RegulatoryFormat regulatory_format { get; set; }
        [JsonProperty]
        public string synonyms { get; set; }
        [JsonProperty]
        public string supplier_name { get; set; }
        /// <summary>
        /// Text_field_1 to Text_field_6 begin with a capital letter, and since JsonProperty gives
        /// no name, the written JSON keys keep that exact casing.
        /// </summary>
        [JsonProperty]
        public string Text_field_1 { get; set; }
        [JsonProperty]
        public string Text_field_2 { get; set; }
        [JsonProperty]
        public string Text_field_3 { get; set; }
        [JsonProperty]
        public string Text_field_4 { get; set; }
        [JsonProperty]
        public string Text_field_5 { get; set; }
        [JsonProperty]
        public string Text_field_6 { get; set; }
        [JsonProperty]
        public int user_document_id { get; set; }
        [JsonProperty]
        public string unna { get; set; }
        /// <summary>
        /// upc_code is a long, so the JSON value must be a whole number that fits in 64 bits, and
        /// leading zeros are not kept.
        /// </summary>
        [JsonProperty]
        public long upc_code { get; set; }

        public PreviousVersionListing() { }
    }
}
