/*
 * Summary of one collection as returned in JSON. date_created is nullable, so a missing or null
 * date stays null instead of becoming DateTime.MinValue.
 */
using System;
using Newtonsoft.Json;

namespace EvveDor.Mobile.Models.Containers.Collections
{
	[JsonObject]
	public class Collection
	{
		[JsonProperty]
		public string collection_name { get; set; }
		[JsonProperty]
		public string created_by_first_name { get; set; }
		[JsonProperty]
		public string created_by_last_name { get; set; }
		[JsonProperty]
		public Nullable<DateTime> date_created { get; set; }
		[JsonProperty]
		public string description { get; set; }
		[JsonProperty]
		public int ebinder_collection_id { get; set; }
		[JsonProperty]
		public int total_container_count { get; set; }
	}
}
