/*
 * Keeps a short per-user list of recent container search terms on the shared BaseDatabase
 * connection. Before a new term is added, the first row the query returns may be trimmed, and a
 * term that is already stored is not added again.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvveDor.Mobile.Models.Database.ContainerManagement.Containers;

namespace EvveDor.Mobile.Databases.ContainerManagement
{
    public sealed class RecentContainerSearchDB
    {

        public RecentContainerSearchDB(string path)
        {
        }

        async Task DeleteItemAsync(RecentContainerSearch item)
        {
            await BaseDatabase._dbConnection.DeleteAsync(item);
        }

        public async Task<RecentContainerSearch> GetSearchTerm(string searchTerm)
        {
            // Matches on the term text alone, with no user filter, so a term saved by any user
            // counts as present.
            return await BaseDatabase._dbConnection.Table<RecentContainerSearch>().Where(item => item.SearchTerm == searchTerm).FirstOrDefaultAsync();
        }

        public async Task<List<RecentContainerSearch>> GetAllSearchTerm(int cuid)
        {
            return await BaseDatabase._dbConnection.Table<RecentContainerSearch>().Where(item => item.CUID == cuid).ToListAsync();
        }

        public async Task SaveSearchTermAsync(RecentContainerSearch searchTerm, int cuid)
        {
            List<RecentContainerSearch> ls = new List<RecentContainerSearch>();
            ls = await GetAllSearchTerm(cuid);

            // Trimming starts at 11 rows. With 11 stored, one is deleted and a new term brings the
            // count back to 11, so the list settles at 11 per user.
            if (ls != null && ls.Count > 10)
            {
                RecentContainerSearch ss = ls.ElementAt(0);
                await DeleteItemAsync(ss);
            }

            if (await GetSearchTerm(searchTerm.SearchTerm) == null)
            {
                await BaseDatabase._dbConnection.InsertAsync(searchTerm);
            }

        }

        public async Task SaveSearchTermAsync(List<RecentContainerSearch> searchTerms)
        {
            // This path replaces rather than skips: each incoming term's existing row, if any, is
            // deleted first, then the whole list is inserted. No trimming happens here.
            foreach (RecentContainerSearch term in searchTerms)
            {
                RecentContainerSearch res = await GetSearchTerm(term.SearchTerm);
                if (res != null)
                {
                    await BaseDatabase._dbConnection.DeleteAsync(res);
                }
            }

            await BaseDatabase._dbConnection.InsertAllAsync(searchTerms);
        }
    }
}
