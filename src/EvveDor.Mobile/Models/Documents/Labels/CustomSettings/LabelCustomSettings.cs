/*
 * JSON model of which label kinds are switched on: Avery design and print, Brady GHS, DOT
 * shipping, DuraLabel, GHS container, OSHA secondary container and WHMIS workplace. A flag missing
 * from the JSON stays false.
 */
namespace EvveDor.Mobile.Models.Documents.Labels.CustomSettings
{
    using EvveDor.Mobile.Interfaces.Documents.Labels.CustomSettings;
    using Newtonsoft.Json;

    [JsonObject]
	public class LabelCustomSettings : ILabelCustomSettings
	{
		[JsonProperty]
		public bool is_avery_design_and_print_active { get; set; }

        [JsonProperty]
        public bool is_brady_ghs_active { get; set; }

        [JsonProperty]
        public bool is_dot_shipping_active { get; set; }

		[JsonProperty]
		public bool is_dura_label_active { get; set; }

        [JsonProperty]
        public bool is_ghs_container_active { get; set; }

        [JsonProperty]
        public bool is_osha_secondary_container_active { get; set; }

        [JsonProperty]
        public bool is_whmis_workplace_active { get; set; }
    }
}
