/*
 * Keeps a user's locations in the local database. Reads pass straight through to
 * LocationsDatabase. Saving replaces the user's whole stored set with the given collection,
 * mapping each model location's level, name, parent, id and assigned flag onto a database row
 * tagged with the user id.
 */
using EvveDor.Mobile.Databases;
using EvveDor.Mobile.Models;
using EvveDor.Mobile.Models.Database;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace EvveDor.Mobile.Repositories
{
    public class LocationsRepository: BaseRepository
    {
        public LocationsDatabase LocationDB { get; set; }

        public LocationsRepository()
        {
            LocationDB = new LocationsDatabase(dbLocation);
        }

        public async Task<IEnumerable<Models.Database.Locations>> GetUserLocationsAsync(int cuid)
        {
            return await LocationDB.GetUserLocationsAsync(cuid);
        }
        /// <summary>
        /// All existing rows for the user are deleted before any new row is written, so an empty
        /// collection leaves the user with no stored locations. The rows are written one at a time,
        /// each save awaited before the next.
        /// </summary>
        public async Task SaveUserLocationsAsync(int cuid, ICollection<Models.Locations> locations)
        {     
            var savedLocations = (await LocationDB.GetUserLocationsAsync(cuid)).ToList();
            if (savedLocations.Count > 0)
            {
                await LocationDB.DeleteUserLocationsAsync(savedLocations);
            }
            // Rows are written in the collection's enumeration order; ElementAt reads the i-th
            // element of the collection on each pass.
            for (int i = 0; i <= locations.Count - 1; i++)
            {
                Models.Database.Locations userlocation = new Models.Database.Locations();

                userlocation.CustomerUserID = cuid;
                userlocation.LocationLevel = locations.ElementAt(i).level;
                userlocation.LocationName = locations.ElementAt(i).name;
                userlocation.ParentLocationID = locations.ElementAt(i).parent_id;
                userlocation.UserLocationID = locations.ElementAt(i).id;
                userlocation.Assigned = locations.ElementAt(i).assigned;
                await SaveUserLocationAsync(userlocation);
            }
        }
        private async Task SaveUserLocationAsync(Models.Database.Locations location)
        {
            await LocationDB.SaveUserLocationsAsync(location);
        }
    }
}
