/*
 * Fetches one role by id with a signed GET to roles/{id}, run on the thread pool. It first sets
 * the client's API id and key to those passed.
 */
using System.Threading.Tasks;
using EvveDor.Mobile.Models;

namespace EvveDor.Mobile.WebServices
{
    public class RolesService : BaseService
    {
        public RolesService() => ServiceClient = new ServiceClient();

        public async Task<Role> GetRole(int roleId, string apiId, string apiKey)
        {
            var methodPath = $"roles/{roleId}";

            ServiceClient.APIID = apiId;
            ServiceClient.APIKey = apiKey;

            return await Task.Run(() => ServiceClient.MakeRequest<Role>(methodPath, null, true, "GET", "eBinder App"));
        }
    }
}
