/*
 * Common file fields that the attachment models inherit. filename starts as an empty string, so it
 * stays non-null when the JSON omits it.
 */
using Newtonsoft.Json;

namespace EvveDor.Mobile.Models.AttachedFiles
{
	[JsonObject]
	public class BaseAttachedFile
	{
		[JsonProperty]
		public System.Guid file_identifier { get; set; }
		[JsonProperty]
		public LibraryMimeTypeID library_mime_type_id { get; set; }
		[JsonProperty]
		public string mime_type { get; set; }
		[JsonProperty]
		public string filename { get; set; } = string.Empty;
	}
}
