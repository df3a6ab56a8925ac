/*
 * JSON model describing one custom label layout for an account. It holds names, description and
 * images, the sheet geometry (rows, columns, dimensions, label size, model number), GHS and WHMIS
 * counts, its custom and indexing fields, the template and an XML definition. The grid sizes and
 * counts are nullable bytes, so an absent value stays null and a present one lies between 0 and
 * 255.
 */
namespace EvveDor.Mobile.Models.Documents.Labels.CustomLabel
{
    using Interfaces.Documents.Labels;
    using Interfaces.Documents.Labels.CustomLabel;
    using System.Collections.Generic;
    using System.Xml;
    using Newtonsoft.Json;

    [JsonObject]
    public class CustomLabelInformation : ICustomLabelInformation
    {
        [JsonProperty]
        public int account_id { get; set; }

        [JsonProperty]
        public string description { get; set; }

        [JsonProperty]
        public int id { get; set; }

        [JsonProperty]
        public string name { get; set; }

        [JsonProperty]
        public string avery_image { get; set; }

        [JsonProperty]
        public byte? columns { get; set; }

        [JsonProperty]
        public IList<ICustomField> custom_fields { get; set; }

        [JsonProperty]
        public string dimensions { get; set; }

        [JsonProperty]
        public bool display_status { get; set; }   

        [JsonProperty]
        public string details { get; set; }

        [JsonProperty]
        public string example_image { get; set; }

        [JsonProperty]
        public string file_name { get; set; }   

        [JsonProperty]
        public byte? ghs_count { get; set; }

        [JsonProperty]
        public IList<ICustomDataField> indexing_fields { get; set; }

        [JsonProperty]
        public string label_size { get; set; }   

        [JsonProperty]
        public string model_number { get; set; }   

        [JsonProperty]
        public byte? rows { get; set; }   

        [JsonProperty]
        public ITemplate template { get; set; }   

        [JsonProperty]
        public byte? whmis_count { get; set; }   

        [JsonProperty]
        public XmlDocument xml_definition { get; set; }
    }
}
