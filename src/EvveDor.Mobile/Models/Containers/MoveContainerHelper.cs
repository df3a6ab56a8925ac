/*
 * Request for moving containers to one location on a given date. Each ValueTuple pair serializes
 * as an object with the keys Item1 and Item2.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace EvveDor.Mobile.Models.Containers
{
	[JsonObject]
	public class MoveContainerHelper
	{
		[JsonProperty]
		public List<System.ValueTuple<int, int>> container_document_ids { get; set; }
		[JsonProperty]
		public int ebinder_location_id { get; set; }
		[JsonProperty]
		public DateTime move_date { get; set; }

	}
}
