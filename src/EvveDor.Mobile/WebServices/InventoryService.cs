/*
 * Reads the user's locations of a document from the API server. It answers two questions from that
 * list: whether a given location is among them, and what that location is named. GetLocations
 * writes the API id and key it is given onto the shared client before each call, so those
 * credentials stay there for later calls.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvveDor.Mobile.Models.Documents;

namespace EvveDor.Mobile.WebServices
{
    /// <summary>
    /// The locations of the user's inventory of a document.
    /// </summary>
    public class InventoryService : BaseService
    {
        public InventoryService() => ServiceClient = new ServiceClient();

        public InventoryService(string apiId, string apiKey) : this()
        {
            ServiceClient.APIID = apiId;
            ServiceClient.APIKey = apiKey;
        }

        public async Task<ICollection<DocumentLocation>> GetLocations(int documentId, string apiId, string apiKey, string searchTerm = null)
        {
            var methodPath = $"documents/{documentId}/locations";

            ServiceClient.APIID = apiId;
            ServiceClient.APIKey = apiKey;

            // A null or empty term sends no query. Otherwise, because the method is GET, the term
            // goes as search_term in the query string.
            var parameters = string.IsNullOrEmpty(searchTerm) ? null : new { search_term = searchTerm };

            return await Task.Run(() => ServiceClient.MakeRequest<ICollection<DocumentLocation>>(methodPath, parameters, true, "GET", "eBinder App"));
        }

        /// <summary>
        /// Whether the location of a container is one of the user's locations of the document.
        /// </summary>
        public async Task<bool> UserHasContainerLocation(int documentId, int locationId, string apiId, string apiKey)
        {
            var locations = await GetLocations(documentId, apiId, apiKey);

            // A null list, which comes from an empty reply body, counts as no match.
            return locations != null && locations.Any(location => location.id == locationId);
        }

        public async Task<string> GetLocationName(int documentId, int locationId)
        {
            // Uses whatever credentials are already on the client, from the constructor or the
            // last call. A missing location or a null list gives null.
            var locations = await GetLocations(documentId, ServiceClient.APIID, ServiceClient.APIKey);

            return locations?.FirstOrDefault(location => location.id == locationId)?.name;
        }
    }
}
