/*
 * Carries the documents from a search together with a total result count and a null-result count.
 */
using System.Collections.Generic;

namespace EvveDor.Mobile.Models.Documents
{
    public class SearchResult
    {
        public IList<Document> Documents { get; set; }
        public int NullResultsCount { get; set; }
        public int TotalResultCount { get; set; }
    }
}
