/*
 * A selectable physical state option that adds deletable, editable and selected flags to the
 * fields of BaseServiceObject.
 */
using Newtonsoft.Json;

namespace EvveDor.Mobile.Models.Documents
{
    [JsonObject]
    public class PhysicalState : BaseServiceObject
    {
        [JsonProperty]
        public bool deletable { get; set; }
        [JsonProperty]
        public bool editable { get; set; }
        [JsonProperty]
        public bool selected { get; set; }

        public PhysicalState() { }
    }
}
