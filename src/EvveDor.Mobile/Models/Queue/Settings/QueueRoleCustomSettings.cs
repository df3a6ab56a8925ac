/*
 * Boolean queue settings for a role, each under a JSON key of the same name. Json.NET leaves any
 * flag missing from the JSON at false.
 */
using EvveDor.Mobile.Interfaces;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace EvveDor.Mobile.Models.Queue.Settings
{
    [JsonObject]
    public class QueueRoleCustomSettings : IQueueRoleCustomSettings
    {
        [JsonProperty]
        public bool location_requests_to_queue { get; set; }

        [JsonProperty]
        public bool name_email_required { get; set; }

        [JsonProperty]
        public bool requests_to_queue { get; set; }

        [JsonProperty]
        public bool search_adds_to_queue { get; set; }

        [JsonProperty]
        public bool show_details_when_adding_to_queue { get; set; }

        [JsonProperty]
        public bool subject_to_approval { get; set; }

        [JsonProperty]
        public bool uploads_to_queue { get; set; }
    }
}
