/*
 * Reads container types from the web API and adds new ones by name. A ServiceClient built in the
 * constructor holds the token's API id and key. Every call runs MakeRequest through Task.Run, so
 * the caller awaits the result instead of blocking.
 */
using EvveDor.Mobile.Interfaces;
using EvveDor.Mobile.Interfaces.Containers;
using EvveDor.Mobile.Models.Containers;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace EvveDor.Mobile.WebServices.Containers
{
    // Service for Container Types.
    class TypesService : BaseService, ITypes
    {
        public TypesService(IToken token)
        {
            ServiceClient = new ServiceClient();
            ServiceClient.APIID = token.ApiId;
            ServiceClient.APIKey = token.ApiKey;
        }

        // Add a new Container Type
        public async Task<Types> AddContainerType(string containerType)
        {
            // The new type's name forms the last path segment, so a name of Drum becomes
            // addcontainertype/Drum. This path sits outside the containers/ prefix that the reads
            // use.
            string methodPath = $"addcontainertype/{containerType}";

            var response = await Task.Run(() => ServiceClient.MakeRequest<Types>(methodPath, null, true, "POST"));
            return response;
        }

        // Get Container Types
        public async Task<ICollection<Types>> GetTypes()
        {
            string methodPath = "containers/types";

            var response = await Task.Run(() => ServiceClient.MakeRequest<ICollection<Types>>(methodPath, null, true));
            return response;
        }

        // Get a specific Container Type
        public async Task<Types> GetType(int id)
        {
            string methodPath = $"containers/types/{id}";

            var response = await Task.Run(() => ServiceClient.MakeRequest<Types>(methodPath, null, true));
            return response;
        }
    }
}
