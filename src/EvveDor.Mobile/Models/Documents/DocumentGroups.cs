/*
 * Holds one group entry tied to a document, with the group's own ID, the document's ID and a
 * description read from JSON.
 */
using Newtonsoft.Json;

namespace EvveDor.Mobile.Models.Documents
{
    [JsonObject]
    public class DocumentGroups
    {
        [JsonProperty]
        public int DocumentID { get; set; }
        [JsonProperty]
        public string Description { get; set; }
        [JsonProperty]
        public int ID { get; set; }

        public DocumentGroups() { }
    }
}
