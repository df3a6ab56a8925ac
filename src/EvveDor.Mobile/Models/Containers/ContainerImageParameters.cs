/*
 * Request body that ties an image to a document, a location and a container. The raw image bytes
 * are JsonIgnore, so they are never part of this JSON.
 */
using EvveDor.Mobile.Models.AttachedFiles;
using Newtonsoft.Json;

namespace EvveDor.Mobile.Models.Containers
{
	[JsonObject]
	public class ContainerImageParameters
	{
		[JsonProperty]
		public ContainerImageAttachment container_image_attachment { get; set; }
		[JsonProperty]
		public int ebinder_document_id { get; set; }
		[JsonProperty]
		public int ebinder_location_id { get; set; }
		[JsonProperty]
		public int ebinder_container_id { get; set; }

		[JsonIgnore]
		public byte[] image_databyte { get; set; }
	}
}
