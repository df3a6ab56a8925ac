/*
 * API credentials with open and expiration dates and a product version. Because JsonObject uses
 * opt-out by default, CUID and Message are also serialized as public properties, even without
 * JsonProperty.
 */
using System;
using Newtonsoft.Json;

namespace EvveDor.Mobile.Models
{
	[JsonObject]
	public class Token
	{
		[JsonProperty]
		public string api_id { get; set; }

		[JsonProperty]
		public string api_key { get; set; }

		public int CUID { get; set; }

		[JsonProperty]
		public DateTime expirationDate { get; set; }

		public string Message { get; set; }

		[JsonProperty]
		public DateTime openDate { get; set; }

		[JsonProperty]
		public int product_version { get; set; }
	}
}
