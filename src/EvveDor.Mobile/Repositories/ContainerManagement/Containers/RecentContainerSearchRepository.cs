/*
 * Stores and lists a user's recent container search terms through RecentContainerSearchDB, opened
 * at the shared database location. InsertSearchTerm wraps a single term together with its user id
 * and saves it through the private overload. The string-array overload builds a row for every term
 * and hands all of them to one batch save.
 */
using EvveDor.Mobile.Databases.ContainerManagement;
using EvveDor.Mobile.Models;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace EvveDor.Mobile.Repositories.ContainerManagement.Containers
{
    public class RecentContainerSearchRepository : BaseRepository
    {
        public RecentContainerSearchDB searchTermDB { get; set; }

        public RecentContainerSearchRepository()
        {
            searchTermDB = new RecentContainerSearchDB(dbLocation);
        }

        public async Task<List<Models.Database.ContainerManagement.Containers.RecentContainerSearch>> GetAllSearchTerm(int cuid)
        {
            return await searchTermDB.GetAllSearchTerm(cuid);
        }
        private async Task SaveSearchTerm(Models.Database.ContainerManagement.Containers.RecentContainerSearch searchTerm, int cuid)
        {
            await searchTermDB.SaveSearchTermAsync(searchTerm, cuid);
        }
        /// <summary>
        /// Each row built here carries only its term. CUID is left at its default, unlike rows from
        /// InsertSearchTerm, and no user id is passed to the batch save.
        /// </summary>
        public async Task SaveSearchTerm(string[] searchTerms)
        {
            List<Models.Database.ContainerManagement.Containers.RecentContainerSearch> terms = new List<Models.Database.ContainerManagement.Containers.RecentContainerSearch>();
            foreach (var st in searchTerms)
            {
                terms.Add(new Models.Database.ContainerManagement.Containers.RecentContainerSearch { SearchTerm = st});
            }

            await searchTermDB.SaveSearchTermAsync(terms);
        }
        /// <summary>
        /// Sets both the term and the user id on the row, and also passes cuid to the save call.
        /// </summary>
        public async Task InsertSearchTerm(string searchTerm, int cuid)
        {
            Models.Database.ContainerManagement.Containers.RecentContainerSearch option = new Models.Database.ContainerManagement.Containers.RecentContainerSearch();
            option.SearchTerm = searchTerm;
            option.CUID = cuid;
            await SaveSearchTerm(option, cuid);
        }
    }
}
