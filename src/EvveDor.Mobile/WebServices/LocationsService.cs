/*
 * Fetches the signed-in user's locations with a signed GET to locations, run on the thread pool.
 * The API id and key passed in replace those on the client for this call and later ones.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace EvveDor.Mobile.WebServices
{
    public class LocationsService : BaseService
    {
        public LocationsService() => ServiceClient = new ServiceClient();

        /// <summary>
        /// Gets the locations of the signed-in user.
        /// </summary>
        public async Task<List<Models.Locations>> GetLocations(string apiId, string apiKey)
        {
            var methodPath = "locations";

            ServiceClient.APIID = apiId;
            ServiceClient.APIKey = apiKey;

            return await Task.Run(() => ServiceClient.MakeRequest<List<Models.Locations>>(methodPath, null, true, "GET", "eBinder App"));
        }
    }
}
