/*
 * Sends a location search to the locations_search endpoint and returns the LocationSearchResults
 * that ServiceClient.MakeRequest yields. The blocking call runs on the thread pool through
 * Task.Run.
 */
using EvveDor.Mobile.Interfaces.Locations;
using EvveDor.Mobile.Models.Location;
using System;
using System.Threading.Tasks;

namespace EvveDor.Mobile.WebServices.Locations
{
    public class LocationSearchService : BaseService, ILocationSearch
    {
        public LocationSearchService()
            : base()
        {
        }
        /// <summary>
        /// Only this constructor sets a ServiceClient, built from the token's API id and key.
        /// </summary>
        public LocationSearchService(Interfaces.IToken token) : base()
        {
            ServiceClient = new ServiceClient
            {
                APIID = token.ApiId,
                APIKey = token.ApiKey
            };
        }
        #region Location
       
        public async Task<LocationSearchResults> Search(SearchParameters searchParameters)
        {
            string methodPath = "locations_search";

            LocationSearchResults response = new LocationSearchResults();

           
            // The seven search fields are copied one for one under unchanged names. The empty
            // LocationSearchResults created above is simply replaced by the request's result.
            var parameters = new
            {
                curren_tree_get_date = searchParameters.curren_tree_get_date,
                end_index = searchParameters.end_index,
                include_archived = searchParameters.include_archived,
                include_detail = searchParameters.include_detail,
                location_id = searchParameters.location_id,
                search_term = searchParameters.search_term,
                start_index =  searchParameters.start_index
            };
            response = await Task.Run(() => (response = ServiceClient.MakeRequest<LocationSearchResults>(methodPath, parameters)));
            return response;
        }

        #endregion
    }
}
