/*
 * Base for the event records in this namespace. It holds who raised the event, in which session
 * and role, about which document, and when.
 */
using Newtonsoft.Json;
using System;

namespace EvveDor.Mobile.Models.Events
{
    [JsonObject]
    public class Events
    {
        public Events()
        {
            customer_user_id = 0;
            employee_id = 0;
            // Stamped with local time when the object is constructed, not when it is sent.
            datetime = DateTime.Now;
            role_id = 0;
            session_id = "";
            user_document_id = 0;
        }

        [JsonProperty]
        public int customer_user_id { get; set; }

        [JsonProperty]
        public DateTime? datetime { get; set; }

        [JsonProperty]
        public int employee_id { get; set; }

        [JsonProperty]
        public int role_id { get; set; }

        [JsonProperty]
        public string session_id { get; set; }

        /// <summary>
        /// Nullable, but the constructor sets 0, so it is null only if a caller assigns null or the
        /// JSON carries one.
        /// </summary>
        [JsonProperty]
        public int? user_document_id { get; set; }
    }
}
