/*
 * Metadata for one container image, serialized with the JSON keys description, file_id, file_name
 * and mime_type.
 */
using System;
using Newtonsoft.Json;

namespace EvveDor.Mobile.Models.Containers
{
	[JsonObject]
	public class ContainerImageAttachment
	{
		[JsonProperty]
		public string description { get; set; }
		[JsonProperty]
		public Guid file_id { get; set; }
		[JsonProperty]
		public string file_name { get; set; }
		[JsonProperty]
		public string mime_type { get; set; }
	}
}
