/*
 * Basic user profile in snake_case JSON keys: names, email, company, id, and a role id held as a
 * plain int rather than a Role.
 */
using Newtonsoft.Json;

namespace EvveDor.Mobile.Models
{
	[JsonObject]
	public class User
	{
		[JsonProperty]
		public string company_name { get; set; }

		[JsonProperty]
		public string email { get; set; }

		[JsonProperty]
		public string first_name { get; set; }

		[JsonProperty]
		public string full_name { get; set; }

		[JsonProperty]
		public int id { get; set; }

		[JsonProperty]
		public string last_name { get; set; }

		[JsonProperty]
		public int role_id { get; set; }
	}
}
