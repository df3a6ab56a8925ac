/*
 * Declares one async location search that takes search parameters and returns results.
 */
using System.Threading.Tasks;
using EvveDor.Mobile.Models.Location;

namespace EvveDor.Mobile.Interfaces.Locations
{
    public interface ILocationSearch
    {
        Task<LocationSearchResults> Search(SearchParameters searchParameters);
    }
}
