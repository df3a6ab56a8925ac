/*
 * Declares three async calls: fetching one document by id, running a parameterized document
 * search, and adding documents to the eBinder, which returns a collection of ids.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using EvveDor.Mobile.Models.Documents;
using EvveDor.Mobile.Models.EvveDorSearch;

namespace EvveDor.Mobile.Interfaces.EvveDorSearch
{
    public interface IEvveDorSearch
    {
        Task<Document> GetDocument(int documentId);

        Task<EvveDorSearchResult> GetDocuments(Models.EvveDorSearch.SearchParameters searchParameters);

        Task<ICollection<int>> AddDocumentsToEbinder(AddToEbinderParameters parameter);
    }
}
