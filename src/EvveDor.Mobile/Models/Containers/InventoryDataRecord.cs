/*
 * One usage entry, plus a wrapper that holds a collection of such entries, both for JSON.
 */
using Newtonsoft.Json;
using System;

namespace EvveDor.Mobile.Models.Containers
{
	[JsonObject]
	public class InventoryDataRecord
	{
		[JsonProperty]
		public decimal amount_remaining { get; set; }
		/// <summary>
		/// These are public fields, not properties; Newtonsoft.Json serializes them the same way.
		/// </summary>
		[JsonProperty]
		public bool is_weight_custom;
		[JsonProperty]
		public decimal weight_in_pounds;
		[JsonProperty]
		public DateTime usage_date { get; set; }
	}

	[JsonObject]
	public class InventoryData
	{
		[JsonProperty]
		public System.Collections.Generic.ICollection<InventoryDataRecord> inventory_data { get; set; }
	}
}
