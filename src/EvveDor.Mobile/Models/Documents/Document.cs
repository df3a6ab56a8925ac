/*
 * Maps one library document record exchanged as JSON with Newtonsoft. The class opts in to
 * serialization, so only members marked [JsonProperty] are read or written. Each JSON key is
 * exactly the property name as spelled, so renaming a property changes the wire field it binds to.
 * Nullable DateTime properties stay null when the JSON value is absent or null, while plain int
 * and bool properties fall back to 0 and false. A few members carry no attribute, so they hold
 * only in-memory state that deserialization never fills.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Newtonsoft.Json;
using EvveDor.Mobile.Models.Containers;

namespace EvveDor.Mobile.Models.Documents
{
    [JsonObject(MemberSerialization.OptIn)]
    public class Document
    {

        [JsonProperty]
        public string added_by { get; set; }

        [JsonProperty]
        public DateTime? added_date { get; set; }

        [JsonProperty]
        public string added_by_first_name { get; set; }

        [JsonProperty]
        public string added_by_last_name { get; set; }

        [JsonProperty]
        public string added_to_queue_by_first_name { get; set; }

        [JsonProperty]
        public string added_to_queue_by_last_name { get; set; }

        [JsonProperty]
        public DateTime? added_to_queue { get; set; }

        [JsonProperty]
        public string added_to_queue_by { get; set; }

        [JsonProperty]
        public string approved_by_first_name { get; set; }

        [JsonProperty]
        public string approved_by_last_name { get; set; }

        [JsonProperty]
        public bool access_to_ebinder_document_id { get; set; }

        [JsonProperty]
        public bool banned { get; set; }
        /// <summary>
        /// Each numeric value is fixed explicitly because Newtonsoft writes enums as their integers
        /// by default. Renumbering a member would make the same JSON integer map to a different
        /// member.
        /// </summary>
        public enum BannedDocumentSourceID
        {
            None = 0,
            ProductSummary = 1,
            Settings = 2,
            Queue = 3
        }

        /// <summary>
        /// Defaults to None (0) when the JSON omits the field, since that is the enum's zero value.
        /// </summary>
        [JsonProperty]
        public BannedDocumentSourceID banned_document_source_id { get; set; }

        [JsonProperty]
        public DateTime? changed_date { get; set; }

        [JsonProperty]
        public string changed_by_first_name { get; set; }

        [JsonProperty]
        public string changed_by_last_name { get; set; }

        [JsonProperty]
        public string custom_field_1 { get; set; }

        [JsonProperty]
        public string custom_field_2 { get; set; }

        [JsonProperty]
        public string custom_module_value { get; set; }

        [JsonProperty]
        public DateTime? download_datetime { get; set; }

        [JsonProperty]
        public int ebinder_document_id { get; set; }

        [JsonProperty]
        public bool is_archived { get; set; }

        [JsonProperty]
        public bool in_ebinder { get; set; }

        [JsonProperty]
        public bool is_banned { get; set; }

        [JsonProperty]
        public bool has_banned_ingredient { get; set; }

        [JsonProperty]
        public bool has_containers { get; set; }

        [JsonProperty]
        public bool has_full_containers { get; set; }

        [JsonProperty]
        public string unna { get; set; }

        [JsonProperty]
        public string upc_code { get; set; }

        [JsonProperty]
        public DateTime? revision_date { get; set; }

        [JsonProperty]
        public int document_id { get; set; }

        /// <summary>
        /// Has no [JsonProperty], so it is never filled from or written to JSON; after
        /// deserialization it stays false until code assigns it.
        /// </summary>
        public bool downloadedToDevice { get; set; }

        [JsonProperty]
        public bool delete_from_device { get; set; }

        [JsonProperty]
        public bool trade_secret { get; set; }

        [JsonProperty]
        public List<DocumentGroups> document_groups { get; set; }

        /// <summary>
        /// Also unattributed, so a deserialized Document leaves this list null and readers must
        /// check for null before iterating.
        /// </summary>
        public List<Models.Containers.Container> DocumentContainer { get; set; }

        [JsonProperty]
        public List<DocumentLocation> document_locations { get; set; }

        [JsonProperty]
        public string product_name { get; set; }

        /// <summary>
        /// Not serialized either, so it is null after loading unless it is set in code.
        /// </summary>
        public List<PreviousVersionListing> previous_versions { get; set; }

        [JsonProperty]
        public string manufacturer_name { get; set; }

        [JsonProperty]
        public string manufacturer_alias { get; set; }

        [JsonProperty]
        public bool not_determined { get; set; }

        [JsonProperty]
        public int regulatory_format_ranking_id { get; set; }

        [JsonProperty]
        public string synonyms { get; set; }

        [JsonProperty]
        public string supplier_name { get; set; }

        [JsonProperty]
        public string status { get; set; }

        [JsonProperty]
        public bool other { get; set; }

        [JsonProperty]
        public string product_code { get; set; }

        [JsonProperty]
        public bool is_private { get; set; }

        [JsonProperty]
        public string cas { get; set; }

        [JsonProperty]
        public RegulatoryFormat regulatory_format { get; set; }
        [JsonProperty]
        public DateTime? last_verified { get; set; }

        [JsonProperty]
        public string language { get; set; }
        [JsonProperty]
        public string library_id { get; set; }

        [JsonProperty]
        public int product_id { get; set; }

        [JsonProperty]
        public int user_company_alias_id { get; set; }

        [JsonProperty]
        public int user_company_id { get; set; }

        /// <summary>
        /// JsonIgnore here has the same effect as leaving out the attribute in opt-in mode: the
        /// flag is never serialized.
        /// </summary>
        [JsonIgnore]
        public bool selected { get; set; }



    }
}
