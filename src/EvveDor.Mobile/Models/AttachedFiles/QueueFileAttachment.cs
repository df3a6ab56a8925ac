/*
 * A flat set of ids and a mime type describing one queued document. The JSON keys match the
 * property names exactly.
 */
using Newtonsoft.Json;

namespace EvveDor.Mobile.Models.AttachedFiles
{
	[JsonObject]
	public class QueueFileAttachment
	{
		[JsonProperty]
		public int worklow_id { get; set; }
		[JsonProperty]
		public string mime_type { get; set; }
		[JsonProperty]
		public int library_document_id { get; set; }
		[JsonProperty]
		public int queue_document_id { get; set; }
		[JsonProperty]
		public int queue_id { get; set; }
	}
}
