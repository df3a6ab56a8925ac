/*
 * Runs repository searches, loads a single document for mobile viewing and adds documents to an
 * eBinder. Each operation is one ServiceClient.MakeRequest call awaited through Task.Run. A search
 * turns the caller's narrow filters into flat request fields: six booleans, one per regulatory
 * format, and a month id taken from a date filter. Adding to an eBinder returns a collection of
 * ints from the API.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvveDor.Mobile.Models.Documents;
using EvveDor.Mobile.Models.EvveDorSearch;
using SearchParameters = EvveDor.Mobile.Models.EvveDorSearch.SearchParameters;
using EvveDor.Mobile.Interfaces.EvveDorSearch;

namespace EvveDor.Mobile.WebServices.EvveDorSearch
{
    public class EvveDorSearchService : BaseService, IEvveDorSearch
    {
        #region Constructor
        /// <summary>
        /// Creates no ServiceClient of its own; only the token constructor sets one, from the
        /// token's API id and key.
        /// </summary>
        public EvveDorSearchService()
            : base()
        {
        }
        public EvveDorSearchService(Interfaces.IToken token) : base()
        {
            ServiceClient = new ServiceClient
            {
                APIID = token.ApiId,
                APIKey = token.ApiKey
            };
        }
        #endregion
        #region Documents

        public async Task<Document> GetDocument(int documentId)
        {
            // The id is appended directly to the path, so document 42 is requested at
            // mobile_documents/42.
            string methodPath = "mobile_documents/" + documentId;

            Document response = null;
           
            response = await Task.Run(() => (response = ServiceClient.MakeRequest<Document>(methodPath)));
            return response;
        }
        #endregion Documents

        #region Search

        public async Task<EvveDorSearchResult> GetDocuments(SearchParameters searchParameters)
        {
            var methodPath = "repository";

            EvveDorSearchResult response = null;

            // Each flag is true only when some narrow filter has type "regulatoryformats" and
            // exactly the matching description, compared case-sensitively. For example, filters
            // for "US ANSI" and "GHS SDS" set allow_real_viwer and allow_ghs_viewer and leave the
            // other four false.
            bool allow_real_viwer = searchParameters.NarrowFilters.Count > 0 && searchParameters.NarrowFilters.Any(x => x.Type == "regulatoryformats" && x.Description == "US ANSI");
            bool allow_canada_viewer = searchParameters.NarrowFilters.Count > 0 && searchParameters.NarrowFilters.Any(x => x.Type == "regulatoryformats" && x.Description == "Canadian WHMIS");
            bool allow_euro_viewer = searchParameters.NarrowFilters.Count > 0 && searchParameters.NarrowFilters.Any(x => x.Type == "regulatoryformats" && x.Description == "EU MSDS");
            bool allow_ghs_viewer = searchParameters.NarrowFilters.Count > 0 && searchParameters.NarrowFilters.Any(x => x.Type == "regulatoryformats" && x.Description == "GHS SDS");
            bool allow_not_determined_viewer = searchParameters.NarrowFilters.Count > 0 && searchParameters.NarrowFilters.Any(x => x.Type == "regulatoryformats" && x.Description == "Not Determined");
            bool allow_other_viewer = searchParameters.NarrowFilters.Count > 0 && searchParameters.NarrowFilters.Any(x => x.Type == "regulatoryformats" && x.Description == "Other");
            // At most one filter may have type "date", since SingleOrDefault throws when it finds
            // two. With no date filter the month id is 0; a date filter whose ID is 3 gives
            // month_id 3 through Convert.ToInt32.
            var monthNumber = searchParameters.NarrowFilters.Count > 0 && searchParameters.NarrowFilters.Any(x => x.Type == "date") ? searchParameters.NarrowFilters.Where(x => x.Type == "date").SingleOrDefault() : null;
            var month_id = monthNumber == null ? 0 : (Convert.ToInt32(monthNumber.ID));
            // Members written by name alone take the local variable's name, so the six flags and
            // month_id go out under exactly those names. physical_state_ids is always sent as a
            // new empty list.
            var parameters = new
            {
                search_term = searchParameters.SearchTerm,
                page_size = searchParameters.PageSize,
                page_number = searchParameters.PageNumber,
                is_real_viewer = searchParameters.IsRealViewer,
                manualsearch = searchParameters.ManualSearch,
                sort_field_id = searchParameters.SortFieldID,
                search_suggest_id = searchParameters.SearchSuggestID,
                sort_how = searchParameters.SortHow,
                category_id = searchParameters.CategoryID,
                physical_state_ids = new List<SearchParameters.LanguageID>(),
                allow_real_viwer,
                allow_canada_viewer,
                allow_euro_viewer,
                allow_ghs_viewer,
                allow_not_determined_viewer,
                allow_other_viewer,
                month_id
            };

            response = await Task.Run(() => (response = ServiceClient.MakeRequest<EvveDorSearchResult>(methodPath, parameters)));
            return response;
        }

        public async Task<ICollection<int>> AddDocumentsToEbinder(AddToEbinderParameters parameter)
        {

            string methodPath = "repository/add_document_to_ebinder/";

            // The empty list is replaced by whatever MakeRequest returns.
            ICollection<int> response = new List<int>();

            
           // Copies each AddToEbinderParameters field into an anonymous object under the same
           // name, so a field added to the model is not sent until it is also added here.
           var parameters = new
            {
                all_locations_selected = parameter.all_locations_selected,
                document_Ids = parameter.document_Ids,
                email = parameter.email,
                first_name = parameter.first_name,
                is_viewer = parameter.is_viewer,
                last_name = parameter.last_name,
                location_Ids = parameter.location_Ids,
                source_id = parameter.source_id
            };
           response = await Task.Run(() => (response = ServiceClient.MakeRequest<ICollection<int>>(methodPath, parameters)));
            return response;
        }
        #endregion
    }
}
