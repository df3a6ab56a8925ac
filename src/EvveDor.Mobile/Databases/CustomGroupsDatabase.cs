/*
 * Reads, inserts and deletes CustomGroups rows for a customer user. No connection is opened here:
 * every method goes through the static connection set up by BaseDatabase, so a BaseDatabase must
 * have been constructed first.
 */
using EvveDor.Mobile.Models.Database;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace EvveDor.Mobile.Databases
{
    public class CustomGroupsDatabase
    {
        public CustomGroupsDatabase(string path)
        {

        }

        /// <summary>
        /// Deletes the rows one at a time by primary key, awaiting each; an empty collection does
        /// nothing, and a failure stops the loop with earlier rows already removed.
        /// </summary>
        public async Task DeleteUserCustomGroupsAsync(ICollection<CustomGroups> userCustomGroups)
        {
            foreach (CustomGroups item in userCustomGroups)
            {
                await BaseDatabase._dbConnection.DeleteAsync(item);
            }
        }

        private async Task<CustomGroups> GetGroupsAsync(CustomGroups customGroup)
        {
            return await BaseDatabase._dbConnection.FindWithQueryAsync<CustomGroups>("SELECT * FROM CustomGroups WHERE CustomerUserID=? AND UserCustomGroupsID=? ",
                customGroup.CustomerUserID, customGroup.UserCustomGroupsID);
        }

        /// <summary>
        /// Returns all groups whose CustomerUserID equals cuid, or an empty sequence when there are
        /// none.
        /// </summary>
        public async Task<IEnumerable<CustomGroups>> GetUserCustomGroupsAsync(int cuid)
        {
            return await BaseDatabase._dbConnection.
                          QueryAsync<CustomGroups>("SELECT * FROM CustomGroups WHERE CustomerUserID = ?", cuid);
        }

        /// <summary>
        /// Adds a new row; it does not update a row that already exists.
        /// </summary>
        public async Task SaveUserCustomGroupsAsync(CustomGroups customGroup)
        {
            await BaseDatabase._dbConnection.InsertAsync(customGroup);
        }
    }
}
