/*
 * A unit entry with an abbreviation and a type. conversion_value is nullable, so a unit may arrive
 * without one.
 */
using System;
using Newtonsoft.Json;

namespace EvveDor.Mobile.Models.Containers
{
	[JsonObject]
	public class UnitofMeasure : BaseServiceObject
	{
		[JsonProperty]
		public string abbr { get; set; }
		[JsonProperty]
		public Nullable<decimal> conversion_value { get; set; }
		[JsonProperty]
		public string type { get; set; }
	}
}
