/*
 * Reads container temperatures from the web API, either every entry or one entry by id. Its
 * ServiceClient takes the token's API id and key at construction. Each read wraps the synchronous
 * MakeRequest in Task.Run so that callers await it.
 */
using EvveDor.Mobile.Interfaces;
using EvveDor.Mobile.Interfaces.Containers;
using EvveDor.Mobile.Models.Containers;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace EvveDor.Mobile.WebServices.Containers
{
    public class TemperatureService : BaseService, ITemperature
    {
        public TemperatureService(IToken token)
        {
            ServiceClient = new ServiceClient();
            ServiceClient.APIID = token.ApiId;
            ServiceClient.APIKey = token.ApiKey;
        }

        public async Task<ICollection<Temperature>> GetTemperatures()
        {
            string methodPath = "containers/temperatures";

            // No body and no verb argument are passed, so ServiceClient's default verb is used.
            var response = await Task.Run(() => ServiceClient.MakeRequest<ICollection<Temperature>>(methodPath, null, true));
            return response;
        }

        public async Task<Temperature> GetTemperature(int id)
        {
            string methodPath = $"containers/temperatures/{id}";

            var response = await Task.Run(() => ServiceClient.MakeRequest<Temperature>(methodPath, null, true));
            return response;
        }
    }
}
