/*
 * Stores and lists a user's search terms through SearchTermDatabase. InsertSearchTerm saves one
 * term tagged with the user id, while the string-array overload saves all its terms in a single
 * batch call.
 */
using EvveDor.Mobile.Databases;
using EvveDor.Mobile.Models;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace EvveDor.Mobile.Repositories
{
    public class SearchTermRepository : BaseRepository
    {
        public SearchTermDatabase searchTermDB { get; set; }

        public SearchTermRepository()
        {
            searchTermDB = new SearchTermDatabase(dbLocation);
        }

        public async Task<List<SearchTermTable>> GetAllSearchTerm(int cuid)
        {
            return await searchTermDB.GetAllSearchTerm(cuid);
        }
        private async Task SaveSearchTerm(SearchTermTable searchTerm, int cuid)
        {
            await searchTermDB.SaveSearchTermAsync(searchTerm, cuid);
        }
        /// <summary>
        /// Only SearchTerm is set on each row; the user id is left at its default, whereas
        /// InsertSearchTerm sets CUID.
        /// </summary>
        public async Task SaveSearchTerm(string[] searchTerms)
        {
            List<SearchTermTable> terms = new List<SearchTermTable>();
            foreach (var st in searchTerms)
            {
                terms.Add(new SearchTermTable { SearchTerm = st});
            }

            await searchTermDB.SaveSearchTermAsync(terms);
        }
        /// <summary>
        /// Sets both the term and CUID on the row and passes cuid to the save as well.
        /// </summary>
        public async Task InsertSearchTerm(string searchTerm, int cuid)
        {
            SearchTermTable option = new SearchTermTable();
            option.SearchTerm = searchTerm;
            option.CUID = cuid;
            await SaveSearchTerm(option, cuid);
        }
    }
}
