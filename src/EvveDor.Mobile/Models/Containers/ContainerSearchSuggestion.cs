/*
 * Adds a container id, a barcode and a product name to the inherited SearchSuggestion fields for
 * JSON.
 */
using Newtonsoft.Json;

namespace EvveDor.Mobile.Models.Containers
{
	[JsonObject]
	public class ContainerSearchSuggestion : SearchSuggestion
	{
		[JsonProperty]
		public string custom_container_id { get; set; }
		[JsonProperty]
		public string container_barcode { get; set; }
		[JsonProperty]
		public string product_name { get; set; }
	}
}
