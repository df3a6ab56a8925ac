/*
 * Keeps the device's offline copy of a customer user's documents, converting between the API-style
 * document model and the database row model, and carries saves and deletes on to the linked
 * location, custom group and container repositories. Reads either return database rows directly or
 * convert them into documents or previous-version listings. The scan and search methods reset one
 * shared result list, fill it with containers first and then products according to the current
 * user's role permissions, and assign it to the container and document managers. OfflineSearch
 * runs the database search and reorders its hits by the requested sort field.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Linq;
using System.Threading.Tasks;
using EvveDor.Mobile.Databases;
using Newtonsoft.Json;
using ZXing;
using EvveDor.Mobile.Models.Scan;
using EvveDor.Mobile.Repositories.Container;
using EvveDor.Mobile.Models.Containers;
using EvveDor.Mobile.Managers.Documents;
using EvveDor.Mobile.Managers.Containers;
using EvveDor.Mobile.Permissions.Indexing;
using EvveDor.Mobile.Permissions;
using EvveDor.Mobile.Permissions.Document;
using EvveDor.Mobile.Helpers;

namespace EvveDor.Mobile.Repositories
{
    /// <summary>
    /// Every public method is scoped by cuid, which is passed unchanged to the database and to the
    /// three sibling repositories.
    /// </summary>
    public class DocumentsRepository : BaseRepository
    {
        #region Database and References
        /// <summary>
        /// Holds the document rows; the three repositories below hold each document's locations,
        /// custom groups and containers, which the save and delete methods keep in step with these
        /// rows.
        /// </summary>
        private Databases.DocumentsDatabase DocumentsDatabase { get; set; }
        private DocumentLocationRepository DocumentLocationRepository { get; set; }
        private DocumentCustomGroupsRepository DocumentCustomGroupsRepository { get; set; }
        private DocumentContainerRepository DocumentContainerRepository { get; set; }
        #endregion

        /// <summary>
        /// Shared by the scan and search methods: each of them replaces it with a new list before
        /// filling it, and the two Add...ToResult helpers append to it, so results never carry over
        /// from an earlier call.
        /// </summary>
        List<ScanResult> multiScanResult = new List<ScanResult>();

        #region Constructor
        public DocumentsRepository()
        {
            // dbLocation is inherited from the base class; each instance builds its own database
            // handle and its own sibling repositories.
            DocumentsDatabase = new Databases.DocumentsDatabase(dbLocation);
            DocumentLocationRepository = new DocumentLocationRepository();
            DocumentCustomGroupsRepository = new DocumentCustomGroupsRepository();
            DocumentContainerRepository = new DocumentContainerRepository();
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Turns each container into a container-type scan row, appends it to multiScanResult and
        /// then assigns the whole accumulated list, including rows added earlier in the same call,
        /// to the container manager. An empty input list still assigns the current list.
        /// </summary>
        private void AddContainersToResult(List<Models.Containers.Container> containers)
        {
            foreach (var result in containers)
            {
                var scanResult = new ScanResult();
                scanResult.ID = result.id;
                scanResult.Name = result.name;
                scanResult.Barcode = result.barcode;
                scanResult.CellType = ScanResult.ScanCellType.Container;
                scanResult.Count = result.count;
                scanResult.Location = result.ContainerLocationName;
                scanResult.Status = result.ContainerStatus;
                // Date records when this row was built, not a date read from the container.
                scanResult.Date = DateTime.UtcNow;
                scanResult.DocumentId = result.document_id;
                multiScanResult.Add(scanResult);
            }
            Managers.Containers.Container.Containers = multiScanResult;
        }

        /// <summary>
        /// Product counterpart of AddContainersToResult: the row ID is the document_id and the
        /// manufacturer shown is the alias, not the full name. Because both helpers append to one
        /// list, when ScanSavedBarcodes adds containers and then products, the document manager is
        /// assigned a list holding the containers followed by the products.
        /// </summary>
        private void AddDocumentsToResult(List<Models.Documents.Document> documents)
        {
            foreach (var result in documents)
            {
                var scanResult = new ScanResult();
                scanResult.ID = result.document_id;
                scanResult.CellType = ScanResult.ScanCellType.Product;
                scanResult.RevisionDate = result.revision_date;
                scanResult.Manufacturer = result.manufacturer_alias;
                scanResult.Name = result.product_name;
                scanResult.LibraryId = result.library_id;
                scanResult.UPCCode = result.upc_code;
                scanResult.Date = DateTime.UtcNow;
                multiScanResult.Add(scanResult);
            }
            Managers.Documents.Document.Documents = multiScanResult;
        }

        /// <summary>
        /// Maps database rows to previous-version listings, carrying over only the revision date,
        /// ids, archive flag and the five regulatory flags. A blank RevisionDate becomes null
        /// instead of being parsed.
        /// </summary>
        private List<Models.Documents.PreviousVersionListing> ConvertPreviosVersions(List<Models.Database.Documents> documents)
        {
            var previousVersions = new List<Models.Documents.PreviousVersionListing>();

            foreach (var doc in documents)
            {
                // Convert.ToDateTime reads the text with the current culture, matching the
                // ToShortDateString text the save methods write; text it cannot parse throws
                // FormatException.
                var previousVersion = new Models.Documents.PreviousVersionListing
                {
                    revision_date = !string.IsNullOrEmpty(doc.RevisionDate) ? Convert.ToDateTime(doc.RevisionDate) : (DateTime?)null,
                    document_id = doc.UserDocumentID,
                    product_id = doc.UserProductID,
                    library_id = doc.LibraryID,
                    is_archived = doc.IsArchived,
                    regulatory_format = new Models.Documents.RegulatoryFormat
                    {
                        is_canadian_whmis = doc.CanadianWHMIS,
                        is_eu_msds = doc.EUMSDS,
                        is_ghs_sds = doc.GHSSDS,
                        is_other = doc.Other,
                        is_us_ansi = doc.USANSI,
                    },
                };
                previousVersions.Add(previousVersion);
            }

            return previousVersions;
        }

        /// <summary>
        /// Rebuilds API-style documents from database rows for the read methods. Every date column
        /// is stored as text, so each is parsed only when non-empty and left null otherwise.
        /// downloadedToDevice is set to true for every result, marking it as held on the device.
        /// </summary>
        private List<Models.Documents.Document> ConvertDocuments(List<Models.Database.Documents> documents)
        {
            var sdsDocuments = new List<Models.Documents.Document>();

            foreach (var doc in documents)
            {
                // Both the regulatory is_other flag and the top-level other flag come from the
                // Other column, because the save methods store only the top-level flag.
                // BannedDocumentSourceId is stored as an int and is cast back to the enum here.
                var document = new Models.Documents.Document
                {
                    added_by = doc.AddedToEbinderBy,
                    added_date = !string.IsNullOrEmpty(doc.DateAddedToEbinder) ? Convert.ToDateTime(doc.DateAddedToEbinder) : (DateTime?)null,
                    added_to_queue = !string.IsNullOrEmpty(doc.DateAddedToQueue) ? Convert.ToDateTime(doc.DateAddedToQueue) : (DateTime?)null,
                    added_to_queue_by = doc.AddedToQueueBy,
                    cas = doc.Cas,
                    changed_by_first_name = doc.UpdatedBy,
                    changed_date = !string.IsNullOrEmpty(doc.DateUpdated) ? Convert.ToDateTime(doc.DateUpdated) : (DateTime?)null,
                    custom_field_1 = doc.Custom1,
                    custom_field_2 = doc.Custom2,
                    document_id = doc.UserDocumentID,
                    downloadedToDevice = true,
                    download_datetime = !string.IsNullOrEmpty(doc.DateDownloaded) ? Convert.ToDateTime(doc.DateDownloaded) : (DateTime?)null,
                    is_archived = doc.IsArchived,
                    is_private = doc.PublicView,
                    language = doc.Language,
                    last_verified = !string.IsNullOrEmpty(doc.DateLastReviewed) ? Convert.ToDateTime(doc.DateLastReviewed) : (DateTime?)null,
                    library_id = doc.LibraryID,
                    manufacturer_alias = doc.ManufacturerAlias,
                    manufacturer_name = doc.Manufacturer,
                    not_determined = doc.NotDetermined,
                    other = doc.Other,
                    product_code = doc.ProductCode,
                    product_name = doc.ProductName,
                    regulatory_format = new Models.Documents.RegulatoryFormat
                    {
                        is_canadian_whmis = doc.CanadianWHMIS,
                        is_eu_msds = doc.EUMSDS,
                        is_ghs_sds = doc.GHSSDS,
                        is_other = doc.Other,
                        is_us_ansi = doc.USANSI,
                    },
                    regulatory_format_ranking_id = doc.RegulatoryFormatRankingID,
                    revision_date = !string.IsNullOrEmpty(doc.RevisionDate) ? Convert.ToDateTime(doc.RevisionDate) : (DateTime?)null,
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
                    banned_document_source_id = (Models.Documents.Document.BannedDocumentSourceID)doc.BannedDocumentSourceId
                };
                sdsDocuments.Add(document);
            }

            return sdsDocuments;
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Removes every stored document for the user. It reads the rows first to learn their
        /// UserDocumentID values, deletes the rows, and then removes the locations, custom groups
        /// and containers keyed by those ids. If the user has no documents, none of the four delete
        /// calls is made.
        /// </summary>
        public async Task DeleteUserDocumentsAsync(int cuid)
        {
            var userDocs = (await GetUserDocumentsAsync(cuid)).ToList();
            if (userDocs.Count() > 0)
            {
                await DocumentsDatabase.DeleteUserDocumentsAsync(userDocs);
                await DocumentLocationRepository.DeleteDocumentsLocationAsync(cuid, userDocs.Select(x => x.UserDocumentID).ToList());
                await DocumentCustomGroupsRepository.DeleteDocumentsCustomGroupsAsync(cuid, userDocs.Select(x => x.UserDocumentID).ToList());
                await DocumentContainerRepository.DeleteDocumentsContainerAsync(cuid, userDocs.Select(x => x.UserDocumentID).ToList());
            }
        }

        /// <summary>
        /// Deletes the given ids one row at a time, then clears their linked locations, custom
        /// groups and containers with one call per repository. An empty list skips the loop, but
        /// the three linked-data calls are still made with it. Ids with no stored row are passed to
        /// the linked repositories all the same.
        /// </summary>
        public async Task DeleteUserDocumentsAsync(int cuid, List<int> documentIds)
        {
            foreach (var documentId in documentIds)
            {
                await DocumentsDatabase.DeleteUserDocumentAsync(cuid, documentId);
            }
            await DocumentLocationRepository.DeleteDocumentsLocationAsync(cuid, documentIds);
            await DocumentCustomGroupsRepository.DeleteDocumentsCustomGroupsAsync(cuid, documentIds);
            await DocumentContainerRepository.DeleteDocumentsContainerAsync(cuid, documentIds);
        }

        /// <summary>
        /// Single-document form: the row, then its locations, custom groups and containers are
        /// removed in that order, each awaited before the next starts.
        /// </summary>
        public async Task DeleteUserDocumentAsync(int cuid, int documentId)
        {
            await DocumentsDatabase.DeleteUserDocumentAsync(cuid, documentId);
            await DocumentLocationRepository.DeleteDocumentLocationAsync(cuid, documentId);
            await DocumentCustomGroupsRepository.DeleteDocumentCustomGroupsAsync(cuid, documentId);
            await DocumentContainerRepository.DeleteDocumentContainerAsync(cuid, documentId);
        }

        /// <summary>
        /// Looks up documents matching one barcode and converts them. A null database result is
        /// returned as null, while any non-null result, even an empty one, is converted;
        /// ScanSavedDocument treats these two cases differently.
        /// </summary>
        public async Task<IEnumerable<Models.Documents.Document>> GetDocumentByBarcodeAsync(int cuid, string barcode)
        {
            var document = await DocumentsDatabase.GetDocumentByBarcodeAsync(cuid, barcode);
            if (document != null)
            {
                return ConvertDocuments(document.ToList());
            }
            return null;
        }

        /// <summary>
        /// Same shape as GetDocumentByBarcodeAsync, but uses the database's manual-entry lookup,
        /// which SearchSavedBarcodes calls with a typed search term.
        /// </summary>
        public async Task<IEnumerable<Models.Documents.Document>> GetDocumentByManualBarcodeAsync(int cuid, string barcode)
        {
            var document = await DocumentsDatabase.GetDocumentByManualBarcodeAsync(cuid, barcode);
            if (document != null)
            {
                return ConvertDocuments(document.ToList());
            }
            return null;
        }

        /// <summary>
        /// Batch form for several scanned codes: one database call covers the whole list, and null
        /// or non-null results are handled as in the single-barcode lookup.
        /// </summary>
        public async Task<IEnumerable<Models.Documents.Document>> GetDocumentByBarcodesAsync(int cuid, List<string> barcode)
        {
            var document = await DocumentsDatabase.GetDocumentByBarcodesAsync(cuid, barcode);
            if (document != null)
            {
                return ConvertDocuments(document.ToList());
            }
            return null;
        }

        /// <summary>
        /// Returns raw database rows, not converted documents; the delete-all method uses their
        /// UserDocumentID values.
        /// </summary>
        public async Task<IEnumerable<Models.Database.Documents>> GetUserDocumentsAsync(int cuid)
        {
            return await DocumentsDatabase.GetUserDocumentsAsync(cuid);
        }

        /// <summary>
        /// Loads every row for the user and counts them in memory; a null result counts as 0.
        /// </summary>
        public async Task<int> GetUserDocumentsCountAsync(int cuid)
        {
            var documents = await DocumentsDatabase.GetUserDocumentsAsync(cuid);
            if (documents != null)
            {
                return documents.Count();
            }
            return 0;
        }

        /// <summary>
        /// Returns earlier versions ordered newest revision first. OrderByDescending on a nullable
        /// date puts versions without a revision date last, since the default comparer ranks null
        /// below any value. A null database result is returned as null.
        /// </summary>
        public async Task<IEnumerable<Models.Documents.PreviousVersionListing>> GetPreviousVersionsAsync(int cuid, int documentId, int userCompanyId, int productId)
        {
            var documents = await DocumentsDatabase.GetPreviousVersions(cuid, documentId, userCompanyId, productId);

            if (documents != null)
            {
                var sdsPreviousVersions = ConvertPreviosVersions(documents.ToList());

                return sdsPreviousVersions.OrderByDescending(doc => doc.revision_date);
            }

            return null;
        }

        public async Task<Models.Database.Documents> GetDocumentAsync(int cuid, int docId)
        {
            return await DocumentsDatabase.GetDocumentAsync(cuid, docId);
        }

        public async Task<string> GetDocumentLibraryIDAsync(int cuid, int docId)
        {
            return await DocumentsDatabase.GetDocumentLibraryIdAsync(cuid, docId);
        }

        /// <summary>
        /// Writes a batch of API-style documents for the user. Each document is mapped to a row and
        /// saved, and then its locations, custom groups and containers are saved when present,
        /// before the next document starts. Null strings become empty strings, a missing
        /// regulatory_format stores all four format flags as false, and most dates are reduced to
        /// the culture's short date text, which ConvertDocuments parses back.
        /// </summary>
        public async Task SaveUserDocumentsAsync(int cuid, ICollection<Models.Documents.Document> documents)
        {
            for (int i = 0; i < documents.Count; i++)
            {
                // DateDownloaded keeps the time to the millisecond in a fixed pattern and falls
                // back to the local current time, so a document without a download time is
                // recorded as downloaded now. The regulatory is_other flag is not written; only
                // the top-level other flag goes into Other.
                var uDoc = new Models.Database.Documents
                {
                    CustomerUserID = cuid,
                    AddedToQueueBy = documents.ElementAt(i).added_to_queue_by != null ? documents.ElementAt(i).added_to_queue_by : "",
                    AddedToEbinderBy = documents.ElementAt(i).added_by != null ? documents.ElementAt(i).added_by : "",
                    Cas = documents.ElementAt(i).cas != null ? documents.ElementAt(i).cas : "",
                    CanadianWHMIS = (documents.ElementAt(i).regulatory_format != null && documents.ElementAt(i).regulatory_format.is_canadian_whmis ? true : false),
                    Custom1 = documents.ElementAt(i).custom_field_1 != null ? documents.ElementAt(i).custom_field_1 : "",
                    Custom2 = documents.ElementAt(i).custom_field_2 != null ? documents.ElementAt(i).custom_field_2 : "",
                    DateAddedToQueue = documents.ElementAt(i).added_to_queue.HasValue ? documents.ElementAt(i).added_to_queue.Value.Date.ToShortDateString() : "",
                    DateUpdated = documents.ElementAt(i).changed_date.HasValue ? documents.ElementAt(i).changed_date.Value.Date.ToShortDateString() : "",
                    UpdatedBy = documents.ElementAt(i).changed_by_first_name != null ? documents.ElementAt(i).changed_by_first_name : "",
                    DateLastReviewed = documents.ElementAt(i).last_verified.HasValue ? documents.ElementAt(i).last_verified.Value.Date.ToShortDateString() : "",
                    DateAddedToEbinder = documents.ElementAt(i).added_date.HasValue ? documents.ElementAt(i).added_date.Value.Date.ToShortDateString() : "",
                    DateDownloaded = documents.ElementAt(i).download_datetime.HasValue ? documents.ElementAt(i).download_datetime.Value.ToString("yyyy-MM-ddTHH:mm:ss.fff") : DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss.fff"),
                    EUMSDS = (documents.ElementAt(i).regulatory_format != null && documents.ElementAt(i).regulatory_format.is_eu_msds ? true : false),
                    GHSSDS = (documents.ElementAt(i).regulatory_format != null && documents.ElementAt(i).regulatory_format.is_ghs_sds ? true : false),
                    LibraryID = documents.ElementAt(i).library_id == null ? "" : documents.ElementAt(i).library_id,
                    Language = documents.ElementAt(i).language != null ? documents.ElementAt(i).language : "",
                    ManufacturerAlias = documents.ElementAt(i).manufacturer_alias != null ? documents.ElementAt(i).manufacturer_alias : "",
                    Manufacturer = documents.ElementAt(i).manufacturer_name != null ? documents.ElementAt(i).manufacturer_name : "",
                    NotDetermined = documents.ElementAt(i).not_determined,
                    IsArchived = documents.ElementAt(i).is_archived,
                    Other = documents.ElementAt(i).other,
                    PublicView = documents.ElementAt(i).is_private,
                    ProductName = documents.ElementAt(i).product_name == null ? "" : documents.ElementAt(i).product_name,
                    ProductCode = documents.ElementAt(i).product_code == null ? "" : documents.ElementAt(i).product_code,
                    RevisionDate = documents.ElementAt(i).revision_date.HasValue ? documents.ElementAt(i).revision_date.Value.ToShortDateString() : "",
                    RegulatoryFormatRankingID = documents.ElementAt(i).regulatory_format_ranking_id,
                    Status = documents.ElementAt(i).status == null ? "" : documents.ElementAt(i).status,
                    SupplierDistributorName = documents.ElementAt(i).supplier_name != null ? documents.ElementAt(i).supplier_name : "",
                    Synonyms = documents.ElementAt(i).synonyms != null ? documents.ElementAt(i).synonyms : "",
                    UserDocumentID = documents.ElementAt(i).document_id,
                    USANSI = (documents.ElementAt(i).regulatory_format != null && documents.ElementAt(i).regulatory_format.is_us_ansi ? true : false),
                    UPCCode = documents.ElementAt(i).upc_code != null ? documents.ElementAt(i).upc_code : "",
                    UserCompanyAliasID = documents.ElementAt(i).user_company_alias_id,
                    UserProductID = documents.ElementAt(i).product_id,
                    UserCompanyID = documents.ElementAt(i).user_company_id,
                    UNNA = documents.ElementAt(i).unna != null ? documents.ElementAt(i).unna : "",
                    CustomModuleValue = documents.ElementAt(i).custom_module_value != null ? documents.ElementAt(i).custom_module_value : "",
                    Banned = documents.ElementAt(i).banned,
                    HasBannedIngredient = documents.ElementAt(i).has_banned_ingredient,
                    BannedDocumentSourceId = (int)documents.ElementAt(i).banned_document_source_id
                };
                // The row is saved before its linked data. A null collection skips that
                // repository, while a non-null one, even if empty, is passed on.
                await SaveDocumentAsync(uDoc);
                if (documents.ElementAt(i).document_locations != null)
                {
                    await DocumentLocationRepository.SaveDocumentLocationsAsync(cuid, documents.ElementAt(i).document_id, documents.ElementAt(i).document_locations);
                }
                if (documents.ElementAt(i).document_groups != null)
                {
                    await DocumentCustomGroupsRepository.SaveDocumentCustomGroupsAsync(cuid, documents.ElementAt(i).document_id, documents.ElementAt(i).document_groups);
                }

                if (documents.ElementAt(i).DocumentContainer != null)
                {
                    await DocumentContainerRepository.SaveDocumentContainersAsync(cuid, documents.ElementAt(i).document_id, documents.ElementAt(i).DocumentContainer);
                }
            }
        }

        /// <summary>
        /// Single-document form of SaveUserDocumentsAsync, with the same field mapping and the same
        /// follow-up saves of locations, custom groups and containers. Here DateAddedToEbinder is
        /// written with DateTime.ToString on the date part, which adds a midnight time to the text,
        /// whereas the batch method writes the short date only. Exceptions from the awaited calls
        /// propagate; if none occurs, the result is always true.
        /// </summary>
        public async Task<bool> SaveUserDocumentAsync(int cuid, Models.Documents.Document document)
        {
            var userDocument = new Models.Database.Documents
            {
                CustomerUserID = cuid,
                AddedToQueueBy = document.added_to_queue_by != null ? document.added_to_queue_by : "",
                AddedToEbinderBy = document.added_by != null ? document.added_by : "",
                Cas = document.cas != null ? document.cas : "",
                CanadianWHMIS = (document.regulatory_format != null && document.regulatory_format.is_canadian_whmis ? true : false),
                Custom1 = document.custom_field_1 != null ? document.custom_field_1 : "",
                Custom2 = document.custom_field_2 != null ? document.custom_field_2 : "",
                DateAddedToQueue = document.added_to_queue.HasValue ? document.added_to_queue.Value.Date.ToShortDateString() : "",
                DateUpdated = document.changed_date.HasValue ? document.changed_date.Value.Date.ToShortDateString() : "",
                UpdatedBy = document.changed_by_first_name != null ? document.changed_by_first_name : "",
                DateLastReviewed = document.last_verified.HasValue ? document.last_verified.Value.Date.ToShortDateString() : "",
                DateAddedToEbinder = document.added_date.HasValue ? document.added_date.Value.Date.ToString() : "",
                DateDownloaded = document.download_datetime.HasValue ? document.download_datetime.Value.ToString("yyyy-MM-ddTHH:mm:ss.fff") : DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss.fff"),
                EUMSDS = (document.regulatory_format != null && document.regulatory_format.is_eu_msds ? true : false),
                GHSSDS = (document.regulatory_format != null && document.regulatory_format.is_ghs_sds ? true : false),
                LibraryID = document.library_id == null ? "" : document.library_id,
                Language = document.language != null ? document.language : "",
                ManufacturerAlias = document.manufacturer_alias != null ? document.manufacturer_alias : "",
                Manufacturer = document.manufacturer_name != null ? document.manufacturer_name : "",
                NotDetermined = document.not_determined,
                Other = document.other,
                PublicView = document.is_private,
                IsArchived = document.is_archived,
                ProductName = document.product_name == null ? "" : document.product_name,
                ProductCode = document.product_code == null ? "" : document.product_code,
                RevisionDate = document.revision_date.HasValue ? document.revision_date.Value.ToShortDateString() : "",
                RegulatoryFormatRankingID = document.regulatory_format_ranking_id,
                Status = document.status == null ? "" : document.status,
                SupplierDistributorName = document.supplier_name != null ? document.supplier_name : "",
                Synonyms = document.synonyms != null ? document.synonyms : "",
                UserDocumentID = document.document_id,
                USANSI = (document.regulatory_format != null && document.regulatory_format.is_us_ansi ? true : false),
                UPCCode = document.upc_code != null ? document.upc_code : "",
                UserCompanyAliasID = document.user_company_alias_id,
                UserProductID = document.product_id,
                UserCompanyID = document.user_company_id,
                UNNA = document.unna != null ? document.unna : "",
                CustomModuleValue = document.custom_module_value != null ? document.custom_module_value : "",
                Banned = document.banned,
                HasBannedIngredient = document.has_banned_ingredient,
                BannedDocumentSourceId = (int)document.banned_document_source_id
            };
            await SaveDocumentAsync(userDocument);

            if (document.document_locations != null)
            {
                await DocumentLocationRepository.SaveDocumentLocationsAsync(cuid, document.document_id, document.document_locations);
            }
            if (document.document_groups != null)
            {
                await DocumentCustomGroupsRepository.SaveDocumentCustomGroupsAsync(cuid, document.document_id, document.document_groups);
            }
            if (document.DocumentContainer != null)
            {
                await DocumentContainerRepository.SaveDocumentContainersAsync(cuid, document.document_id, document.DocumentContainer);
            }
            return true;
        }

        /// <summary>
        /// Both save methods pass their rows to DocumentsDatabase through this method.
        /// </summary>
        private async Task SaveDocumentAsync(Models.Database.Documents document)
        {
            await DocumentsDatabase.SaveUserDocumentAsync(document);
        }

        /// <summary>
        /// Resolves a set of scanned codes, each keyed by its text and paired with the format it
        /// was read in. The current user's role permissions decide which lookups run: containers
        /// need container access, and products need both UPC-code viewing in the document summary
        /// and document viewing. Codes are split by format, so a format listed in both
        /// ScanningOption.ContainerFormat and DocumentFormat has its text looked up as both. The
        /// list comes back empty when neither permission holds.
        /// </summary>
        public async Task<List<ScanResult>> ScanSavedBarcodes(int cuid, Dictionary<string, BarcodeFormat> scannedBarcodes)
        {
            // Reset first so that rows from an earlier scan or search are not returned again.
            // UserPermissions.CurrentUser and its role must be set before this method is called.
            multiScanResult = new List<ScanResult>();
            var containerPermission = new Permissions.Indexing.Container(UserPermissions.CurrentUser.UserRole.permissions);
            var physicalPropertiesPermission = new Permissions.Indexing.PhysicalProperties(UserPermissions.CurrentUser.UserRole.permissions, UserPermissions.CurrentUser.UserRole.settings);
            var sdsSummaryPermission = new DocumentSummary(UserPermissions.CurrentUser.UserRole.permissions);
            var documentPermission = new Permissions.Document.Documents(UserPermissions.CurrentUser.UserRole.permissions);

            // Containers are looked up and added before products, so they lead the returned list.
            if (containerPermission.Access)
            {
                //Get Container
                var containers = scannedBarcodes.Where(x => ScanningOption.ContainerFormat.Contains(x.Value)).Select(x => x.Key);
                if (containers != null)
                {
                    // All container-format codes go to the container repository in one call.
                    var containerResult = await DocumentContainerRepository.GetContainerByBarcodesAsync(cuid, containers.ToList());
                    if (containerResult != null)
                    {
                        AddContainersToResult(containerResult.ToList());
                    }
                }
            }
            //Get Documents
            if (sdsSummaryPermission.ViewUPCCode && documentPermission.CanViewDocument)
            {
                // A code whose format is listed only in DocumentFormat reaches just this query;
                // all such codes are matched together by GetDocumentByBarcodesAsync.
                var documents = scannedBarcodes.Where(x => ScanningOption.DocumentFormat.Contains(x.Value)).Select(x => x.Key);

                if (documents != null)
                {
                    var documentResult = await GetDocumentByBarcodesAsync(cuid, documents.ToList());
                    if (documentResult != null)
                    {
                        AddDocumentsToResult(documentResult.ToList());
                    }
                }
            }

            return multiScanResult;
        }

        /// <summary>
        /// Same permission gates and ordering as ScanSavedBarcodes, but matches one typed search
        /// term with the manual-barcode lookups of the container repository and of this class.
        /// </summary>
        public async Task<List<ScanResult>> SearchSavedBarcodes(int cuid, string searchTerm)
        {
            multiScanResult = new List<ScanResult>();
            var containerPermission = new Permissions.Indexing.Container(UserPermissions.CurrentUser.UserRole.permissions);
            var physicalPropertiesPermission = new Permissions.Indexing.PhysicalProperties(UserPermissions.CurrentUser.UserRole.permissions, UserPermissions.CurrentUser.UserRole.settings);
            var sdsSummaryPermission = new DocumentSummary(UserPermissions.CurrentUser.UserRole.permissions);
            var documentPermission = new Permissions.Document.Documents(UserPermissions.CurrentUser.UserRole.permissions);

            if (containerPermission.Access)
            {
                //Get Container
                var containerResult = await DocumentContainerRepository.GetContainerBymanualBarcodeAsync(cuid, searchTerm);
                if (containerResult != null)
                {
                    AddContainersToResult(containerResult.ToList());
                }
            }
            //Get Documents
            if (sdsSummaryPermission.ViewUPCCode && documentPermission.CanViewDocument)
            {
                var documentResult = await GetDocumentByManualBarcodeAsync(cuid, searchTerm);
                if (documentResult != null)
                {
                    AddDocumentsToResult(documentResult.ToList());
                }
            }

            return multiScanResult;
        }

        /// <summary>
        /// Resolves one decoded barcode by its text. Exactly one match is assigned to the document
        /// manager as its DocumentData, and the result list stays empty. Two or more matches, or a
        /// non-null empty result, go through AddDocumentsToResult, so the manager's Documents list
        /// is replaced, possibly with an empty one. A null lookup assigns neither manager property.
        /// </summary>
        public async Task ScanSavedDocument(int cuid, Result result)
        {
            multiScanResult = new List<ScanResult>();
            var document = await GetDocumentByBarcodeAsync(cuid, result.Text);
            if (document != null)
            {
                if (document.Count() == 1)
                {
                    Managers.Documents.Document.DocumentData = document.ElementAt(0);
                }
                else
                {
                    AddDocumentsToResult(document.ToList());
                }
            }
        }

        /// <summary>
        /// Runs the database search synchronously and reorders its documents by SortFieldID; any
        /// sort value without its own case orders by product name ascending. String sorts use the
        /// default comparer, under which null names come first in ascending order.
        /// </summary>
        public Models.Documents.SearchResult OfflineSearch(int cuid, Models.Documents.SearchParameters searchParams)
        {
            var results = new Models.Documents.SearchResult();
            results = DocumentsDatabase.OfflineSearch(cuid, searchParams);
            IList<Models.Documents.Document> documents = new List<Models.Documents.Document>();
            // When the search returns a result with no documents, the switch is skipped and the
            // result's list is replaced by the empty list below.
            if (results != null && results.Documents.Count > 0)
            {
                switch (searchParams.SortFieldID)
                {
                    case Models.Documents.SearchParameters.SortField.ProductDisplayNameDesc:
                        documents = results.Documents.OrderByDescending(d => d.product_name).ToList();
                        break;
                    case Models.Documents.SearchParameters.SortField.CompanyNameAsc:
                        documents = results.Documents.OrderBy(d => d.manufacturer_alias).ToList();
                        break;
                    case Models.Documents.SearchParameters.SortField.CompanyNameDesc:
                        documents = results.Documents.OrderByDescending(d => d.manufacturer_alias).ToList();
                        break;
                    case Models.Documents.SearchParameters.SortField.RevisionDateAsc:
                        // Documents without a revision date are keyed by the current UTC time, so
                        // they sort after every past revision here and before them in the
                        // descending case. Example: three documents revised in the past plus one
                        // undated come back as the three oldest first, then the undated one.
                        documents = results.Documents.OrderBy(d => d.revision_date.HasValue == false || d.revision_date.HasValue == false ? DateTime.UtcNow : d.revision_date).ToList();
                        break;
                    case Models.Documents.SearchParameters.SortField.RevisionDateDesc:
                        documents = results.Documents.OrderByDescending(d => d.revision_date.HasValue == false || d.revision_date.HasValue == false ? DateTime.UtcNow : d.revision_date).ToList();
                        break;
                    default:
                        documents = results.Documents.OrderBy(d => d.product_name).ToList();
                        break;
                }
            }
            // Reached only when the database search returned null; a new result holding the empty
            // list is returned instead.
            if (results == null)
            {
                return new Models.Documents.SearchResult { Documents = documents };
            }
            results.Documents = documents;
            return results;
        }
        #endregion
    }
}
