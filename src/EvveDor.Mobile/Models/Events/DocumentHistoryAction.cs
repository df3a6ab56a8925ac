/*
 * Event record for something that happened to a document on the device, adding one action code to
 * the user, session and time fields it inherits.
 */
using Newtonsoft.Json;

namespace EvveDor.Mobile.Models.Events
{
    [JsonObject]
    public class DocumentHistoryAction : Events
    {
        [JsonProperty]
        public MobileDocumentHistoryActionID mobile_document_history_action_id { get; set; }

        public enum MobileDocumentHistoryActionID
        {
            DownloadedToDevice = 1,
            DeletedFromDevice = 2,
            UpdatedOnDevice = 3,
        }
    }
}
