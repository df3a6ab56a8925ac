using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using EvveDor.Mobile.Models.Documents;

namespace EvveDor.Mobile.Databases
{
    /// <summary>
    /// Class that holds SQLite queries for the documents saved to the device
    /// (the eBinder's offline copy).
    /// </summary>
    public class DocumentsDatabase
    {
        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="T:EvveDor.Mobile.Databases.DocumentsDatabase"/> class.
        /// </summary>
        /// <param name="path">Path.</param>
        public DocumentsDatabase(string path)
        {
        }
        #endregion

        #region Documents
        /// <summary>
        /// Deletes the given saved documents.
        /// </summary>
        /// <param name="userDocuments">Rows to delete.</param>
        public async Task DeleteUserDocumentsAsync(ICollection<Models.Database.Documents> userDocuments)
        {
            foreach (Models.Database.Documents document in userDocuments)
            {
                await BaseDatabase._dbConnection.DeleteAsync(document);
            }
        }

        /// <summary>
        /// Deletes a user's saved copy of a document.
        /// </summary>
        /// <param name="cuid">Customer user id.</param>
        /// <param name="documentId">Document id.</param>
        public async Task DeleteUserDocumentAsync(int cuid, int documentId)
        {
            await BaseDatabase._dbConnection.ExecuteAsync(
                "DELETE FROM Documents WHERE CustomerUserID = ? AND UserDocumentID = ?", cuid, documentId);
        }

        /// <summary>
        /// Gets the saved documents whose UPC code is the scanned barcode.
        /// </summary>
        public async Task<IEnumerable<Models.Database.Documents>> GetDocumentByBarcodeAsync(int cuid, string barcode)
        {
            return await BaseDatabase._dbConnection.Table<Models.Database.Documents>()
                .Where(d => d.CustomerUserID == cuid && d.UPCCode == barcode).ToListAsync();
        }

        /// <summary>
        /// Gets the saved documents whose UPC code contains the typed barcode.
        /// </summary>
        public async Task<IEnumerable<Models.Database.Documents>> GetDocumentByManualBarcodeAsync(int cuid, string barcode)
        {
            return await BaseDatabase._dbConnection.Table<Models.Database.Documents>()
                .Where(d => d.CustomerUserID == cuid && d.UPCCode.Contains(barcode)).ToListAsync();
        }

        /// <summary>
        /// Gets the saved documents whose UPC code is one of the scanned barcodes.
        /// </summary>
        public async Task<IEnumerable<Models.Database.Documents>> GetDocumentByBarcodesAsync(int cuid, List<string> barcodes)
        {
            var documents = new List<Models.Database.Documents>();
            foreach (var barcode in barcodes)
            {
                documents.AddRange(await GetDocumentByBarcodeAsync(cuid, barcode));
            }

            return documents;
        }

        /// <summary>
        /// Gets all documents a user saved to the device.
        /// </summary>
        public async Task<IEnumerable<Models.Database.Documents>> GetUserDocumentsAsync(int cuid)
        {
            return await BaseDatabase._dbConnection.Table<Models.Database.Documents>()
                .Where(d => d.CustomerUserID == cuid).ToListAsync();
        }

        /// <summary>
        /// Gets the other saved versions of a product (same company and product, another document).
        /// </summary>
        public async Task<IEnumerable<Models.Database.Documents>> GetPreviousVersions(int cuid, int documentId, int userCompanyId, int productId)
        {
            return await BaseDatabase._dbConnection.Table<Models.Database.Documents>()
                .Where(d => d.CustomerUserID == cuid && d.UserCompanyID == userCompanyId
                            && d.UserProductID == productId && d.UserDocumentID != documentId).ToListAsync();
        }

        /// <summary>
        /// Gets a user's saved copy of a document, or null.
        /// </summary>
        public async Task<Models.Database.Documents> GetDocumentAsync(int cuid, int documentId)
        {
            return await BaseDatabase._dbConnection.Table<Models.Database.Documents>()
                .Where(d => d.CustomerUserID == cuid && d.UserDocumentID == documentId).FirstOrDefaultAsync();
        }

        /// <summary>
        /// Gets the library id (PDF name) of a saved document, or null.
        /// </summary>
        public async Task<string> GetDocumentLibraryIdAsync(int cuid, int documentId)
        {
            var document = await GetDocumentAsync(cuid, documentId);
            return document?.LibraryID;
        }

        /// <summary>
        /// Saves a document: updates the user's saved copy if there is one, otherwise inserts it.
        /// </summary>
        public async Task SaveUserDocumentAsync(Models.Database.Documents document)
        {
            var saved = await GetDocumentAsync(document.CustomerUserID, document.UserDocumentID);

            if (saved != null)
            {
                document.RowID = saved.RowID;
                await BaseDatabase._dbConnection.UpdateAsync(document);
            }
            else
            {
                await BaseDatabase._dbConnection.InsertAsync(document);
            }
        }
        #endregion

        #region Offline Search
        /// <summary>
        /// Searches the saved documents the way the server searches the eBinder: term on the
        /// chosen field, archived status, group, location and location status, sorted and paged.
        /// </summary>
        /// <returns>The page of documents, the total count, and the count for the term alone
        /// (NullResultsCount: the matches the advanced filters hid).</returns>
        public SearchResult OfflineSearch(int cuid, SearchParameters searchParams)
        {
            var termSql = "SELECT {0} FROM Documents AS d WHERE d.CustomerUserID = ?";
            var termArgs = new List<object> { cuid };
            AddTermFilter(searchParams, ref termSql, termArgs);

            var filterSql = termSql;
            var filterArgs = new List<object>(termArgs);
            AddAdvancedFilters(searchParams, ref filterSql, filterArgs);

            List<Models.Database.Documents> rows;
            int termCount;
            var connection = BaseDatabase._dbConnection.GetConnection();
            using (connection.Lock())
            {
                rows = connection.Query<Models.Database.Documents>(string.Format(filterSql, "d.*"), filterArgs.ToArray());
                termCount = connection.ExecuteScalar<int>(string.Format(termSql, "COUNT(*)"), termArgs.ToArray());
            }

            IEnumerable<Document> documents = Sort(rows.Select(ConvertDocument), searchParams.SortFieldID);
            if (searchParams.PageSize > 0)
            {
                documents = documents.Skip((Math.Max(searchParams.PageNumber, 1) - 1) * searchParams.PageSize).Take(searchParams.PageSize);
            }

            return new SearchResult
            {
                Documents = documents.ToList(),
                TotalResultCount = rows.Count,
                NullResultsCount = termCount
            };
        }

        /// <summary>
        /// Every word of the term must be found (case-insensitive, anywhere) in one of the
        /// columns of the chosen search field.
        /// </summary>
        private void AddTermFilter(SearchParameters searchParams, ref string sql, List<object> args)
        {
            string[] columns;
            switch (searchParams.SearchFieldID)
            {
                case SearchParameters.SearchField.ProductName:
                    columns = new[] { "ProductName" };
                    break;
                case SearchParameters.SearchField.ProductCode:
                    columns = new[] { "ProductCode" };
                    break;
                case SearchParameters.SearchField.Custom1:
                    columns = new[] { "Custom1" };
                    break;
                case SearchParameters.SearchField.Custom2:
                    columns = new[] { "Custom2" };
                    break;
                case SearchParameters.SearchField.Manufacturer:
                    columns = new[] { "Manufacturer", "ManufacturerAlias" };
                    break;
                case SearchParameters.SearchField.Synonyms:
                    columns = new[] { "Synonyms" };
                    break;
                case SearchParameters.SearchField.CustomModule:
                    columns = new[] { "CustomModuleValue" };
                    break;
                default:
                    columns = new[] { "ProductName", "ProductCode", "Custom1", "Custom2", "Manufacturer", "ManufacturerAlias", "Synonyms" };
                    break;
            }

            // The same separators the online search splits the term on (DocumentService.GetSearchTerms).
            var words = (searchParams.SearchTerm ?? "").Split(new[] { ' ', ',', '.', ':', '\t' }, StringSplitOptions.RemoveEmptyEntries);
            foreach (var word in words)
            {
                var pattern = "%" + word.Replace("\\", "\\\\").Replace("%", "\\%").Replace("_", "\\_") + "%";
                sql += " AND (" + string.Join(" OR ", columns.Select(c => "d." + c + " LIKE ? ESCAPE '\\'")) + ")";
                args.AddRange(columns.Select(c => (object)pattern));
            }
        }

        /// <summary>
        /// Archived status ("3" archived only, otherwise not archived), group, location and
        /// location status (only with a location).
        /// </summary>
        private void AddAdvancedFilters(SearchParameters searchParams, ref string sql, List<object> args)
        {
            var archivedOnly = searchParams.ArchivedStatus == ((int)SearchParameters.EbinderDocumentStatus.Archived).ToString();
            sql += " AND d.IsArchived = ?";
            args.Add(archivedOnly);

            if (searchParams.GroupID > 0)
            {
                sql += " AND EXISTS (SELECT 1 FROM DocumentCustomGroups AS g WHERE g.CustomerUserID = d.CustomerUserID"
                     + " AND g.UserDocumentID = d.UserDocumentID AND g.UserCustomGroupsID = ?)";
                args.Add(searchParams.GroupID);
            }

            if (searchParams.LocationID > 0)
            {
                sql += " AND EXISTS (SELECT 1 FROM DocumentLocations AS l WHERE l.CustomerUserID = d.CustomerUserID"
                     + " AND l.UserDocumentID = d.UserDocumentID AND l.UserLocationID = ?";
                args.Add(searchParams.LocationID);

                if (searchParams.LocationStatus == (int)SearchParameters.Status.InUse || searchParams.LocationStatus == (int)SearchParameters.Status.NotInUse)
                {
                    sql += " AND l.Active = ?";
                    args.Add(searchParams.LocationStatus == (int)SearchParameters.Status.InUse);
                }
                sql += ")";
            }
        }

        /// <summary>
        /// Orders the documents by the same keys DocumentsRepository.OfflineSearch orders a page by.
        /// </summary>
        private IEnumerable<Document> Sort(IEnumerable<Document> documents, SearchParameters.SortField sortField)
        {
            switch (sortField)
            {
                case SearchParameters.SortField.ProductDisplayNameDesc:
                    return documents.OrderByDescending(d => d.product_name);
                case SearchParameters.SortField.CompanyNameAsc:
                    return documents.OrderBy(d => d.manufacturer_alias);
                case SearchParameters.SortField.CompanyNameDesc:
                    return documents.OrderByDescending(d => d.manufacturer_alias);
                case SearchParameters.SortField.RevisionDateAsc:
                    return documents.OrderBy(d => d.revision_date ?? DateTime.UtcNow);
                case SearchParameters.SortField.RevisionDateDesc:
                    return documents.OrderByDescending(d => d.revision_date ?? DateTime.UtcNow);
                default:
                    return documents.OrderBy(d => d.product_name);
            }
        }

        private static DateTime? ToDate(string value)
        {
            DateTime date;
            return DateTime.TryParse(value, out date) ? date : (DateTime?)null;
        }

        /// <summary>
        /// A saved row as the server's document model (the fields the eBinder list and summary read).
        /// </summary>
        private Document ConvertDocument(Models.Database.Documents doc)
        {
            return new Document
            {
                added_by = doc.AddedToEbinderBy,
                added_date = ToDate(doc.DateAddedToEbinder),
                added_to_queue = ToDate(doc.DateAddedToQueue),
                added_to_queue_by = doc.AddedToQueueBy,
                cas = doc.Cas,
                changed_by_first_name = doc.UpdatedBy,
                changed_date = ToDate(doc.DateUpdated),
                custom_field_1 = doc.Custom1,
                custom_field_2 = doc.Custom2,
                document_id = doc.UserDocumentID,
                downloadedToDevice = true,
                download_datetime = ToDate(doc.DateDownloaded),
                is_archived = doc.IsArchived,
                is_private = doc.PublicView,
                language = doc.Language,
                last_verified = ToDate(doc.DateLastReviewed),
                library_id = doc.LibraryID,
                manufacturer_alias = doc.ManufacturerAlias,
                manufacturer_name = doc.Manufacturer,
                not_determined = doc.NotDetermined,
                other = doc.Other,
                product_code = doc.ProductCode,
                product_name = doc.ProductName,
                regulatory_format = new RegulatoryFormat
                {
                    is_canadian_whmis = doc.CanadianWHMIS,
                    is_eu_msds = doc.EUMSDS,
                    is_ghs_sds = doc.GHSSDS,
                    is_other = doc.Other,
                    is_us_ansi = doc.USANSI,
                },
                regulatory_format_ranking_id = doc.RegulatoryFormatRankingID,
                revision_date = ToDate(doc.RevisionDate),
                status = doc.Status,
                supplier_name = doc.SupplierDistributorName,
                synonyms = doc.Synonyms,
                unna = doc.UNNA,
                upc_code = doc.UPCCode,
                user_company_alias_id = doc.UserCompanyAliasID,
                user_company_id = doc.UserCompanyID,
                product_id = doc.UserProductID,
                custom_module_value = doc.CustomModuleValue,
                banned = doc.Banned,
                has_banned_ingredient = doc.HasBannedIngredient,
                banned_document_source_id = (Document.BannedDocumentSourceID)doc.BannedDocumentSourceId
            };
        }
        #endregion
    }
}
