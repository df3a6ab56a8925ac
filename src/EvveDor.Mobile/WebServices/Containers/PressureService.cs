/*
 * Reads container pressure entries from the web API, either the full list or one entry by id. The
 * constructor fits a private ServiceClient with the token's API id and key. Both reads run the
 * synchronous request on the thread pool through Task.Run.
 */
using EvveDor.Mobile.Interfaces;
using EvveDor.Mobile.Interfaces.Containers;
using EvveDor.Mobile.Models.Containers;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace EvveDor.Mobile.WebServices.Containers
{
    class PressureService : BaseService, IPressure
    {
        public PressureService(IToken token)
        {
            ServiceClient = new ServiceClient();
            ServiceClient.APIID = token.ApiId;
            ServiceClient.APIKey = token.ApiKey;
        }

        public async Task<ICollection<Pressure>> GetPressures()
        {
            string methodPath = "containers/pressures";

            var response =  await Task.Run(() => ServiceClient.MakeRequest<ICollection<Pressure>>(methodPath, null, true));
            return response;
        } 

        public async Task<Pressure> GetPressure(int id)
        {
            // An id of 7 gives containers/pressures/7.
            string methodPath = $"containers/pressures/{id}";

            var response = await Task.Run(() => ServiceClient.MakeRequest<Pressure>(methodPath, null, true));
            return response;
        }
    }
}
