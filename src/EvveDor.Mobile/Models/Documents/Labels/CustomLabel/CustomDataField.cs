/*
 * JSON model for one selectable data field on a custom label. It holds the field's type and
 * whether it is selected or disabled, serialized under the snake_case property names as written.
 */
namespace EvveDor.Mobile.Models.Documents.Labels.CustomLabel
{
    using Interfaces.Documents.Labels;
    using Interfaces.Documents.Labels.CustomLabel;
    using Newtonsoft.Json;

    [JsonObject]
    public class CustomDataField : ICustomDataField
    {
        [JsonProperty]
        public bool is_disabled { get; set; }

        [JsonProperty]
        public bool is_selected { get; set; }

        [JsonProperty]
        public DataFieldType type { get; set; }
    }
}
