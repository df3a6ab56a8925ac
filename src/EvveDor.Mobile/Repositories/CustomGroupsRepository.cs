/*
 * Replaces a user's stored custom groups in the local database with a given list.
 * SaveUserCustomGroupsAsync reads the saved rows, deletes them, then inserts one row per group, so
 * after a full run the stored set matches the list passed in.
 */
using EvveDor.Mobile.Databases;
using EvveDor.Mobile.Models.Database;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace EvveDor.Mobile.Repositories
{
    public class CustomGroupsRepository : BaseRepository
    {
        public CustomGroupsDatabase CustomGroupsDB { get; set; }

        public CustomGroupsRepository()
        {
            CustomGroupsDB = new CustomGroupsDatabase(dbLocation);
        }

        public async Task<IEnumerable<CustomGroups>> GetUserCustomGroupsAsync(int cuid)
        {
            return await CustomGroupsDB.GetUserCustomGroupsAsync(cuid);
        }
        public async Task SaveUserCustomGroupsAsync(int cuid, ICollection<Models.Groups> groups)
        {
            // Deleting first means a group missing from the new list is not kept. An empty list
            // leaves the user with no rows.
            var savedGroups = (await CustomGroupsDB.GetUserCustomGroupsAsync(cuid)).ToList();
            if (savedGroups.Count > 0)
            {
                await CustomGroupsDB.DeleteUserCustomGroupsAsync(savedGroups);
            }
            // Each row is saved after the previous one finishes. ElementAt on a collection that is
            // not a list enumerates from the start for each index.
            for (int i = 0; i <= groups.Count - 1; i++)
            {
                CustomGroups userGroup = new CustomGroups();

                userGroup.CustomerUserID = cuid;
                userGroup.UserCustomGroupsID = groups.ElementAt(i).id;
                userGroup.CustomGroup = groups.ElementAt(i).description ?? "";
                await CustomGroupsDB.SaveUserCustomGroupsAsync(userGroup);
            }
        }
    }
}
