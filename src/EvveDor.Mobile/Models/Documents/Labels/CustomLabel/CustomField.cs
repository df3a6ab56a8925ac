/*
 * JSON model for one field a user fills in on a custom label, holding its label, parameter name,
 * type, display order, required flag and list of inputs. character_limit and editable are
 * nullable, so a value absent from the JSON stays null instead of becoming 0 or false.
 */
namespace EvveDor.Mobile.Models.Documents.Labels.CustomLabel
{
    using System.Collections.Generic;
    using Interfaces.Documents.Labels.CustomLabel;
    using Newtonsoft.Json;

    [JsonObject]
    public class CustomField : ICustomField
    {
        [JsonProperty]
        public int? character_limit { get; set; }

        [JsonProperty]
        public CustomFieldType field_type { get; set; }

        [JsonProperty]
        public int display_order { get; set; }

        [JsonProperty]
        public bool? editable { get; set; }   

        [JsonProperty]
        public int id { get; set; }   

        [JsonProperty]
        public IList<IInput> inputs { get; set; }   

        [JsonProperty]
        public bool is_required { get; set; }

        [JsonProperty]
        public string label { get; set; }

        [JsonProperty]
        public string parameter_name { get; set; }
    }
}
