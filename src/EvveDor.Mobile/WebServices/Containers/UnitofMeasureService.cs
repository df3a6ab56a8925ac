/*
 * Reads container units of measure from the web API, either as the full list or as one unit by id.
 * It uses a ServiceClient that the constructor fills with the token's API id and key, and both
 * reads go through Task.Run.
 */
using EvveDor.Mobile.Interfaces;
using EvveDor.Mobile.Interfaces.Containers;
using EvveDor.Mobile.Models.Containers;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace EvveDor.Mobile.WebServices.Containers
{
    public class UnitofMeasureService : BaseService, IUnitofMeasure
    {
        public UnitofMeasureService(IToken token)
        {
            ServiceClient = new ServiceClient();
            ServiceClient.APIID = token.ApiId;
            ServiceClient.APIKey = token.ApiKey;
        }

        public async Task<ICollection<UnitofMeasure>> GetUoms()
        {
            string methodPath = "containers/unit_of_measures";

            var response = await Task.Run(() => ServiceClient.MakeRequest<ICollection<UnitofMeasure>>(methodPath, null, true));
            return response;
        }

        public async Task<UnitofMeasure> GetUom(int id)
        {
            // An id of 3 gives containers/unit_of_measures/3, and no body is sent.
            string methodPath = $"containers/unit_of_measures/{id}";

            var response = await Task.Run(() => ServiceClient.MakeRequest<UnitofMeasure>(methodPath, null, true));
            return response;
        }
    }
}
