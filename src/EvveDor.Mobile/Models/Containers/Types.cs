/*
 * Extends BaseServiceObject with a prefix and two int ids read from JSON.
 */
using Newtonsoft.Json;

namespace EvveDor.Mobile.Models.Containers
{
	[JsonObject]
	public class Types : BaseServiceObject
	{

		[JsonProperty]
		public int evvedor_id { get; set; }
		[JsonProperty]
		public string prefix { get; set; }
		[JsonProperty]
		public int user_id { get; set; }
	}
}
