/*
 * Reads container statuses from the web API, either as the whole list or as one status by id. It
 * uses a ServiceClient that the constructor sets up with the token's API id and key.
 */
using EvveDor.Mobile.Interfaces;
using EvveDor.Mobile.Interfaces.Containers;
using EvveDor.Mobile.Models.Containers;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace EvveDor.Mobile.WebServices.Containers
{
    public class StatusService : BaseService, IStatus
    {
        public StatusService(IToken token)
        {
            // This object initializer does the same work as the separate property assignments in
            // the sibling services.
            ServiceClient = new ServiceClient() { APIID = token.ApiId, APIKey = token.ApiKey };
        }

        public async Task<ICollection<Status>> GetStatuses()
        {
            string methodPath = "containers/statuses";

            var response = await Task.Run(() => ServiceClient.MakeRequest<ICollection<Status>>(methodPath, null, true));
            return response;
        }

        public async Task<Status> GetStatus(int id)
        {
            string methodPath = $"containers/statuses/{id}";

            var response = await Task.Run(() => ServiceClient.MakeRequest<Status>(methodPath, null, true));
            return response;
        }
    }
}
