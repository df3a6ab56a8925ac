/*
 * Request body for adding documents to the queue. It has the document, location, requester and
 * source fields of the ebinder request, plus the approval workflow and submission answers
 * inherited from BaseAddToQueueParameters.
 */
using EvveDor.Mobile.Interfaces.EvveDorSearch;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace EvveDor.Mobile.Models.Queue
{
    [JsonObject]
    public class AddDocumentToQueueParameters : BaseAddToQueueParameters, Interfaces.Queue.IAddDocumentToQueueParameters
    {
        [JsonProperty]
        public bool all_locations_selected { get; set; }

        [JsonProperty]
        public List<int> document_Ids { get; set; }

        [JsonProperty]
        public string email { get; set; }

        [JsonProperty]
        public string first_name { get; set; }

        [JsonProperty]
        public bool is_viewer { get; set; }

        /// <summary>
        /// Defaults to Search unless the caller sets another DocumentSourceID.
        /// </summary>
        [JsonProperty]
        public DocumentSourceID source_id { get; set; } = DocumentSourceID.Search;

        [JsonProperty]
        public string last_name { get; set; }

        [JsonProperty]
        public List<int> location_Ids { get; set; }
    }
}
