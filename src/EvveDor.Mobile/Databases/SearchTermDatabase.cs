/*
 * Keeps a per-user list of search terms on the shared BaseDatabase connection. One row is trimmed
 * once the list passes five, and terms that are already stored are not added again.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvveDor.Mobile.Models;

namespace EvveDor.Mobile.Databases
{
    public class SearchTermDatabase
    {

        public SearchTermDatabase(string path)
        {

        }

        async Task DeleteItemAsync(SearchTermTable item)
        {
            await BaseDatabase._dbConnection.DeleteAsync(item);
        }

        public async Task<SearchTermTable> GetSearchTerm(string searchTerm)
        {
            // Matches on the text only, across all users.
            return await BaseDatabase._dbConnection.Table<SearchTermTable>().Where(item => item.SearchTerm == searchTerm).FirstOrDefaultAsync();
        }

        public async Task<List<SearchTermTable>> GetAllSearchTerm(int cuid)
        {
            return await BaseDatabase._dbConnection.Table<SearchTermTable>().Where(item => item.CUID == cuid).ToListAsync();
        }

        public async Task SaveSearchTermAsync(SearchTermTable searchTerm, int cuid)
        {
            List<SearchTermTable> ls = new List<SearchTermTable>();
            ls = await GetAllSearchTerm(cuid);

            // With 6 rows stored, ElementAt(5) picks the sixth row the query returns and deletes
            // it, and a new term brings the count back to 6.
            if (ls.Count > 5)
            {
                SearchTermTable searchTerms = ls.ElementAt(5);
                await DeleteItemAsync(searchTerms);
            }

            if (await GetSearchTerm(searchTerm.SearchTerm) == null)
            {
                await BaseDatabase._dbConnection.InsertAsync(searchTerm);
            }
        }

        public async Task SaveSearchTermAsync(List<SearchTermTable> searchTerms)
        {
            // The bulk path replaces instead of skipping: each incoming term's first matching row
            // is deleted, then all terms are inserted, with no trimming. A term repeated within
            // the list is inserted each time it appears.
            foreach (SearchTermTable term in searchTerms)
            {
                var res = await GetSearchTerm(term.SearchTerm);
                if (res != null)
                {
                    await BaseDatabase._dbConnection.DeleteAsync(res);
                }
            }
            await BaseDatabase._dbConnection.InsertAllAsync(searchTerms);
        }
    }
}
