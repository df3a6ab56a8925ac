/*
 * JSON model for a label template: its id, title, image file name and XML definition. The
 * description is an array of strings, one entry per JSON array item.
 */
namespace EvveDor.Mobile.Models.Documents.Labels.CustomLabel
{
    using Interfaces.Documents.Labels.CustomLabel;
    using System.Xml;
    using Newtonsoft.Json;

    [JsonObject]
    public class Template : ITemplate
    {
        [JsonProperty]
        public int id { get; set; }

        [JsonProperty]
        public string image_file_name { get; set; }

        [JsonProperty]
        public string[] description { get; set; }

        [JsonProperty]
        public string title { get; set; }   

        [JsonProperty]
        public XmlDocument xml_definition { get; set; } 
    }
}
