/*
 * Wraps the document endpoints of a remote API. Each public method builds a relative path and,
 * where needed, a payload, usually an anonymous object whose property names follow snake_case
 * field names. It hands both to ServiceClient.MakeRequest on a thread-pool thread via Task.Run and
 * returns whatever that call produces. The id/key and token constructors set the credentials on
 * the ServiceClient. The search overload of GetDocuments first calls GetSearchTerms, which stores
 * its result in the SearchTerm and SearchTerms properties, and then reads those properties back to
 * build the request, so the two steps share instance state.
 */
using EvveDor.Mobile.Interfaces;
using EvveDor.Mobile.Interfaces.Documents;
using EvveDor.Mobile.Models;
using EvveDor.Mobile.Models.Documents;
using System;
using System.Collections.Generic;
using System.Net;
using System.Threading.Tasks;

namespace EvveDor.Mobile.WebServices
{
    public class DocumentService : BaseService, IDocument
    {
        /// <summary>
        /// Holds the single term when the input has no space, and is null after multi-word input.
        /// GetSearchTerms writes it and GetDocuments(SearchParameters) reads it.
        /// </summary>
        public string SearchTerm { get; set; }
        /// <summary>
        /// Holds the split, escaped terms when the input contains a space, and is null otherwise.
        /// </summary>
        public string[] SearchTerms { get; set; }

        /// <summary>
        /// Does not create a ServiceClient, unlike the other two constructors.
        /// </summary>
        public DocumentService()
        {

        }

        /// <summary>
        /// Builds a fresh ServiceClient and copies the token's id and key onto it, so every request
        /// from this instance uses these credentials.
        /// </summary>
        public DocumentService(IToken token)
        {
            ServiceClient = new ServiceClient();

            ServiceClient.APIID = token.ApiId;

            ServiceClient.APIKey = token.ApiKey;
        }

        /// <summary>
        /// Same as the token constructor, but takes the id and key directly.
        /// </summary>
        public DocumentService(string apiId, string apiKey)
        {
            ServiceClient = new ServiceClient();

            ServiceClient.APIID = apiId;

            ServiceClient.APIKey = apiKey;
        }

        /// <summary>
        /// Edit a document asynchronously the EvveDor endpoint
        /// </summary>
        /// <param name="docID"></param>
        /// <param name="document"></param>
        /// <returns>The response of the request</returns>
        public async Task<HttpWebResponse> EditDocument(int docID, Document document)
        {
            // The target id travels in the path, while document.document_id is also sent in the
            // body, and nothing here checks that the two match.
            string methodPath = $@"documents/{docID}";

            // Copies each Document field into an anonymous object with the same name, so only
            // these fields form the PUT body.
            var parameters = new
            {
                added_by_first_name = document.added_by_first_name,
                added_by_last_name = document.added_by_last_name,
                added_date = document.added_date,
                added_to_queue = document.added_to_queue,
                added_to_queue_by_first_name = document.added_to_queue_by_first_name,
                added_to_queue_by_last_name = document.added_to_queue_by_last_name,
                approved_by_first_name = document.approved_by_first_name,
                approved_by_last_name = document.approved_by_last_name,
                cas = document.cas,
                changed_by_first_name = document.changed_by_first_name,
                changed_by_last_name = document.changed_by_last_name,
                changed_date = document.changed_date,
                custom_field_1 = document.custom_field_1,
                custom_field_2 = document.custom_field_2,
                document_id = document.document_id,
                has_containers = document.has_containers,
                has_full_containers = document.has_full_containers,
                in_ebinder = document.in_ebinder,
                is_archived = document.is_archived,
                is_banned = document.is_banned,
                is_private = document.is_private,
                language = document.language,
                last_verified = document.last_verified,
                library_id = document.library_id,
                manufacturer_alias = document.manufacturer_alias,
                manufacturer_name = document.manufacturer_name,
                product_code = document.product_code,
                product_id = document.product_id,
                product_name = document.product_name,
                regulatory_format = document.regulatory_format,
                revision_date = document.revision_date,
                supplier_name = document.supplier_name,
                synonyms = document.synonyms,
                trade_secret = document.trade_secret,
                unna = document.unna,
                upc_code = document.upc_code
            };

            // Passes true, the HTTP verb and a fixed client string after the path and payload, the
            // same argument pattern every request in this class uses.
            HttpWebResponse response = await Task.Run(() => ServiceClient.MakeRequest<HttpWebResponse>(methodPath, parameters, true, "PUT", "eBinder App"));

            return response;
        }

        /// <summary>
        /// Gets the count of banned ingredients for a particular document
        /// from the EvveDor endpoint
        /// </summary>
        /// <returns>Count of banned document ingredients</returns>
        /// <param name="documentId">Id of the document</param>
        public async Task<int> GetDocumentBannedIngredientCount(int documentId)
        {
            string methodPath = $@"documents/banned_ingredient_count/{documentId}";

            // GET requests carry no payload, so null is passed as the parameters argument.
            int response = await Task.Run(() => ServiceClient.MakeRequest<int>(methodPath, null, true, "GET", "eBinder App"));

            return response;
        }

        /// <summary>
        /// Gets the count of containers for a particular document
        /// from the EvveDor endpoint
        /// </summary>
        /// <returns>Count of Document Containers</returns>
        /// <param name="documentId">Id of the document</param>
        public async Task<long> GetDocumentContainerCount(int documentId)
        {
            string methodPath = $@"documents/container_count/{documentId}";

            // The reply is read as an int and widened to long on return.
            int response = await Task.Run(() => ServiceClient.MakeRequest<int>(methodPath, null, true, "GET", "eBinder App"));

            return response;
        }

        /// <summary>
        /// Gets a document by Id
        /// </summary>
        /// <param name="id">Identifier.</param>
        public async Task<Document> GetScanDocument(int id)
        {
            // Same path as EditDocument's PUT, here with GET; GetDocument uses the
            // mobile_documents path instead.
            string methodPath = $@"documents/{id}";

            Document response = null;

            response = await Task.Run(() => ServiceClient.MakeRequest<Document>(methodPath, null, true, "GET", "eBinder App"));

            return response;
        }

        /// <summary>
        /// Gets a list of documents from the EvveDor endpoint by a preferred UPC
        /// </summary>
        /// <returns>A list of documents</returns>
        /// <param name="UPC">Preferred UPC</param>
        /// <param name="UPCs">UPCs</param>
        public async Task<ICollection<Document>> GetDocumentsByUPCs(string UPC, List<string> UPCs = null)
        {
            string methodPath = $@"documents_by_upcs";

            // A null UPCs list becomes an empty list, so the upcs field is always sent even when
            // only the preferred UPC is given.
            var parameters = new
            {
                preferred_upc = UPC,
                upcs = UPCs == null ? new List<string>() : UPCs
            };

            ICollection<Document> response = null;

            response = await Task.Run(() => ServiceClient.MakeRequest<ICollection<Document>>(methodPath, parameters, true, "POST", "eBinder App"));

            return response;
        }

        /// <summary>
        /// Gets a list of document previous versions from the EvveDor asynchronously
        /// </summary>
        /// <returns>A list of previous version listings</returns>
        /// <param name="documentId">Id of the document of previous versions</param>
        /// <param name="productId">Product id of the product</param>
        public async Task<ICollection<PreviousVersionListing>> GetPreviousVersion(int documentId, int productId)
        {
            string methodPath = $@"documents/{documentId}/previousversion";

            // The document id is sent both in the path and in the body.
            var parameters = new {
              document_id =  documentId,
              product_id = productId
            };

            ICollection<PreviousVersionListing> response = null;

            response = await Task.Run(() => ServiceClient.MakeRequest<ICollection<PreviousVersionListing>>(methodPath, parameters, true, "POST", "eBinder App"));

            return response;
        }

        public async Task<ICollection<Document>> GetDocuments()
        {
            string methodPath = $@"documents";

            ICollection<Document> response = null;

            response = await Task.Run(() => ServiceClient.MakeRequest<ICollection<Document>>(methodPath, null, true, "GET", "eBinder App"));

            return response;
        }

        public async Task<Document> GetDocument(int documentId)
        {
            // Uses the mobile_documents path, unlike GetScanDocument's documents/{id}.
            string methodPath = $@"mobile_documents/{documentId}";

            Document response = null;

            response = await Task.Run(() => ServiceClient.MakeRequest<Document>(methodPath, null, true, "GET", "eBinder App"));

            return response;
        }

        /// <summary>
        /// Gets a list of updated documents from the EvveDor asynchronously
        /// </summary>
        /// <returns>A list of Document</returns>
        /// <param name="autoUpdate">AutoUpdate data</param>
        public async Task<ICollection<Document>> GetUpdatedDocuments(List<AutoUpdate> autoUpdate)
        {
            string methodPath = $@"document_update";

            ICollection<Document> response = null;

            // The AutoUpdate list is passed as the payload as it is.
            response = await Task.Run(() => ServiceClient.MakeRequest<ICollection<Document>>(methodPath, autoUpdate, true, "POST", "eBinder App"));

            return response;
        }

        /// <summary>
        /// Gets a list of documents from the EvveDor endpoint
        /// </summary>
        /// <returns>A list of Document</returns>
        /// <param name="searchParameters">Search parameters</param>
        public async Task<SearchResult> GetDocuments(SearchParameters searchParameters)
        {
            string methodPath = $@"documents";

            var result = new SearchResult();

            // Must run before the payload is built, because it fills SearchTerm and SearchTerms,
            // which the anonymous object below reads. A null SearchTerm throws inside Trim.
            GetSearchTerms(searchParameters.SearchTerm);

            // Only one of searchterm and searchterms carries the input. A single word goes in
            // searchterm, with searchterms sent as an empty array; multi-word input goes in
            // searchterms, with searchterm null. archived_status is ArchivedOnly only when
            // ArchivedStatus converts to that enum's number. Null, empty or any other number maps
            // to AllNotArchived, and a non-numeric string makes Convert.ToInt32 throw
            // FormatException.
            var parameters = new
            {
                searchterm = SearchTerm,
                searchterms = SearchTerms == null ? new string[] { } : SearchTerms,
                page_size = searchParameters.PageSize,
                page_num = searchParameters.PageNumber,
                group_id = searchParameters.GroupID,
                location_id = searchParameters.LocationID,
                sort_field_id = searchParameters.SortFieldID,
                location_status = searchParameters.LocationStatus,
                search_field_id = searchParameters.SearchFieldID,
                document_update_source = searchParameters.DocumentUpdateSourceId,
                archived_status = string.IsNullOrEmpty(searchParameters.ArchivedStatus) ?
                                    SearchParameters.EbinderDocumentStatus.AllNotArchived :
                                    Convert.ToInt32(searchParameters.ArchivedStatus)  == (int)SearchParameters.EbinderDocumentStatus.ArchivedOnly ?
                                    SearchParameters.EbinderDocumentStatus.ArchivedOnly :
                                    SearchParameters.EbinderDocumentStatus.AllNotArchived
            };

            result = await Task.Run(() => ServiceClient.MakeRequest<SearchResult>(methodPath, parameters, true, "POST", "eBinder App"));

            return result;
        }

        /// <summary>
        /// Turns a raw query into either one term or several escaped terms. Only a space triggers
        /// splitting: '  acid ' trims to 'acid' and gives SearchTerm='acid' and SearchTerms=null,
        /// while 'a&lt;tab&gt;b' stays whole because it holds no space. Null input throws from
        /// Trim.
        /// </summary>
        public void GetSearchTerms(string searchTerms)
        {
            var trimmedSearchTerm = searchTerms.Trim();

            // Empty input also lands here, leaving SearchTerm empty and SearchTerms null.
            if (string.IsNullOrEmpty(trimmedSearchTerm) || !trimmedSearchTerm.Contains(" "))
            {
                SearchTerm = trimmedSearchTerm;
                SearchTerms = null;
            }

            // Once a space is present, comma, period, colon and tab split too. Adjacent separators
            // yield empty entries, so 'a, b' gives ['a','','b'], and the empty entry is kept as an
            // empty term.
            if (!string.IsNullOrWhiteSpace(trimmedSearchTerm) && trimmedSearchTerm.Contains(" "))
            {
                var tempSearchTermString = trimmedSearchTerm.Split(new char[] { ' ', ',', '.', ':', '\t' });
                SearchTerms = new string[tempSearchTermString.Length];
                SearchTerm = null;
                // Each term is scanned character by character, and '/' is inserted before each
                // character that is neither a letter nor a digit.
                for (int x = 0; x <= tempSearchTermString.Length - 1; x++)
                {
                    var singleSearchTerm = tempSearchTermString[x];
                    // The bound is re-read on each pass, so the loop also reaches characters
                    // shifted right by an insertion.
                    for (int y = 0; y <= tempSearchTermString[x].Length - 1; y++)
                    {
                        // forward is the previous index, or 0 at the start, so at y=0 the check
                        // looks at the character itself. A leading '/' is therefore left alone,
                        // and any other leading symbol gets a '/' before it.
                        int forward = (y == 0) ? 0 : y - 1;
                        // The '/' test stops a second insertion: after 'a-b' becomes 'a/-b', index
                        // 2 holds '-' again but its predecessor is '/', so it is skipped. Traces:
                        // 'a-b' becomes 'a/-b', '#x' becomes '/#x', and 'a/b' becomes 'a//b'.
                        if (!Char.IsLetterOrDigit(tempSearchTermString[x][y]) && tempSearchTermString[x][forward] != '/')
                        {
                            //Adding / in the searchterm will widen the search
                            singleSearchTerm = tempSearchTermString[x].Insert(y, "/");
                            // Writes the longer string back so later indices and the loop bound
                            // see it.
                            tempSearchTermString[x] = singleSearchTerm;
                        }
                    }
                    SearchTerms[x] = singleSearchTerm;
                }
            }
        }
    }
}
