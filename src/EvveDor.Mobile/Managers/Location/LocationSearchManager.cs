/*
 * Forwards a location search to the ILocationSearch given to the constructor and returns its task
 * unawaited; the static DocumentData property is shared by all instances and not used here.
 */
using EvveDor.Mobile.Interfaces.Locations;
using EvveDor.Mobile.Models.Documents;
using EvveDor.Mobile.Models.Location;
using System.Threading.Tasks;

namespace EvveDor.Mobile.Managers.Location
{
    public class LocationSearchManager
    {
        private readonly ILocationSearch _LocationSearch;
        public static Document DocumentData { get; set; }

        public LocationSearchManager(ILocationSearch locationSearch)
        {
            _LocationSearch = locationSearch;
        }

        public Task<LocationSearchResults> Search(Models.Location.SearchParameters searchParameters)
        {
            return _LocationSearch.Search(searchParameters);
        }
    }
}
