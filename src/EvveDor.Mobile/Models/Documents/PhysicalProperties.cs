/*
 * Physical and chemical properties of a product, each held as free text.
 */
using Newtonsoft.Json;

namespace EvveDor.Mobile.Models.Documents
{
    [JsonObject]
    public class PhysicalProperties
    {
        [JsonProperty]
        public string appearance { get; set; }
        /// <summary>
        /// Temperatures come as paired Celsius and Fahrenheit strings; nothing here converts one
        /// into the other or checks that the two agree.
        /// </summary>
        [JsonProperty]
        public string boiling_point_c { get; set; }
        [JsonProperty]
        public string boiling_point_f { get; set; }
        [JsonProperty]
        public string color { get; set; }
        [JsonProperty]
        public string evaporation_rate { get; set; }
        [JsonProperty]
        public string flash_point_c { get; set; }
        [JsonProperty]
        public string flash_point_f { get; set; }
        [JsonProperty]
        public string melting_point_c { get; set; }
        [JsonProperty]
        public string melting_point_f { get; set; }
        /// <summary>
        /// Values that look numeric, such as pH and molecular weight, stay strings, so any units or
        /// ranges in the JSON are kept as written and arithmetic needs parsing first.
        /// </summary>
        [JsonProperty]
        public string molecular_weight { get; set; }
        [JsonProperty]
        public string ph { get; set; }
        [JsonProperty]
        public string odor { get; set; }
        [JsonProperty]
        public string solubility { get; set; }
        [JsonProperty]
        public string specific_gravity { get; set; }
        [JsonProperty]
        public string vapor_density { get; set; }
        [JsonProperty]
        public string vapor_pressure { get; set; }
        [JsonProperty]
        public string viscosity { get; set; }

        public PhysicalProperties() { }
    }
}
