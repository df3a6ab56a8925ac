/*
 * A container list and a separate total count, both filled from one JSON response.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace EvveDor.Mobile.Models.Containers
{
	[JsonObject]
	public class ContainerSearchResult
	{
		[JsonProperty]
		public IList<Container> containers { get; set; }
		[JsonProperty]
		public int total_result_count { get; set; }
	}
}
