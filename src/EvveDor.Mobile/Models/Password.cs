/*
 * Body for a password change, carrying the username with the current and new passwords.
 */
using Newtonsoft.Json;

namespace EvveDor.Mobile.Models
{
	[JsonObject]
	public class Password
	{
		[JsonProperty]
		public string CurrentPassword { get; set; }

		[JsonProperty]
		public string NewPassword { get; set; }

		[JsonProperty]
		public string Username { get; set; }
	}
}
