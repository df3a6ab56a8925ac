/*
 * Lists, looks up, inserts and deletes a user's Locations rows on the shared BaseDatabase
 * connection.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using EvveDor.Mobile.Models.Database;

namespace EvveDor.Mobile.Databases
{
    public class LocationsDatabase
    {

        public LocationsDatabase(string path)
        {
        }

        public async Task DeleteUserLocationsAsync(ICollection<Locations> userLocations)
        {
            // Each location is deleted with its own awaited call, so a failure partway leaves
            // earlier rows deleted and later ones in place.
            foreach (Locations l in userLocations)
            {
                await BaseDatabase._dbConnection.DeleteAsync(l);
            }
        }

        public async Task<Locations> GetLocationAsync(Locations location)
        {
            // The key is CustomerUserID plus UserLocationID taken from the passed object, and the
            // result is null when no row matches.
            return await BaseDatabase._dbConnection.Table<Locations>().Where(loc => loc.CustomerUserID == location.CustomerUserID && loc.UserLocationID == location.UserLocationID).FirstOrDefaultAsync();
        }
        public async Task<IEnumerable<Locations>> GetUserLocationsAsync(int cuid)
        {
            return await BaseDatabase._dbConnection.Table<Locations>().Where(loc => loc.CustomerUserID == cuid).ToListAsync();
        }
        public async Task SaveUserLocationsAsync(Locations location)
        {
            // Inserts one row without first checking for an existing one.
            await BaseDatabase._dbConnection.InsertAsync(location);
        }
    }
}
