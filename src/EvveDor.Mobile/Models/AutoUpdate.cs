/*
 * JSON-serialized record linking a document ID to an ebinder document ID, with a nullable download
 * time.
 */
using System;
using Newtonsoft.Json;

namespace EvveDor.Mobile.Models
{
    [JsonObject]
    public class AutoUpdate
    {
        [JsonProperty]
        public int DocumentID { get; set; }

        [JsonProperty]
        public DateTime? DateDownloaded { get; set; }

        [JsonProperty]
        public int EbinderDocumentId { get; set; }

    }
}
