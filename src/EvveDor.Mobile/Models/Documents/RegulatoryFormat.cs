/*
 * Flags for which regulatory format a document follows; nothing here stops several flags from
 * being true at once or all of them from being false.
 */
using Newtonsoft.Json;

namespace EvveDor.Mobile.Models.Documents
{
    [JsonObject]
    public class RegulatoryFormat
    {
        [JsonProperty]
        public bool is_us_ansi { get; set; }
        [JsonProperty]
        public bool is_canadian_whmis { get; set; }
        [JsonProperty]
        public bool is_eu_msds { get; set; }
        [JsonProperty]
        public bool is_ghs_sds { get; set; }
        [JsonProperty]
        public bool is_other { get; set; }

        public RegulatoryFormat() { }
    }
}
