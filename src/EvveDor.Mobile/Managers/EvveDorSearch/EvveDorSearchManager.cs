/*
 * Forwards document search, single-document fetches and adding documents to an ebinder to the
 * IEvveDorSearch given to the constructor, returning its tasks unawaited. The static DocumentData
 * property is one copy shared by all instances, and these methods do not use it.
 */
using EvveDor.Mobile.Interfaces.EvveDorSearch;
using EvveDor.Mobile.Models.Documents;
using EvveDor.Mobile.Models.EvveDorSearch;
using SearchParameters = EvveDor.Mobile.Models.EvveDorSearch.SearchParameters;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace EvveDor.Mobile.Managers.EvveDorSearch
{
    public class EvveDorSearchManager
    {
        private readonly IEvveDorSearch _EvveDorSearch;
        public static Document DocumentData { get; set; }

        public EvveDorSearchManager(IEvveDorSearch evveDorSearch)
        {
            _EvveDorSearch = evveDorSearch;
        }

        /// <summary>
        /// searchParams is the EvveDorSearch model type named by the alias above, not the location
        /// one.
        /// </summary>
        public Task<EvveDorSearchResult> GetDocuments(SearchParameters searchParams)
        {
            return _EvveDorSearch.GetDocuments(searchParams);
        }

        public Task<Document> GetDocument(int documentId)
        {
            return _EvveDorSearch.GetDocument(documentId);
        }

        public Task<ICollection<int>> AddDocumentsToEbinder(AddToEbinderParameters parameter)
        {
            return _EvveDorSearch.AddDocumentsToEbinder(parameter);
        }
    }
}
