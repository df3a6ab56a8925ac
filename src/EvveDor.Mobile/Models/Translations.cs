/*
 * Generic pair whose two properties serialize under their own names as JSON keys.
 */
using Newtonsoft.Json;

namespace EvveDor.Mobile.Models
{
	[JsonObject]
	public class Translations<T, U>
	{
		[JsonProperty]
		public T k { get; set; }

		[JsonProperty]
		public U v { get; set; }
	}
}
