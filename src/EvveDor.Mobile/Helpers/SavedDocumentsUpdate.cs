/*
 * Refreshes every locally saved document of the user identified by Cuid. Each document is fetched
 * again from the document service, and the new copy, its custom groups and its locations are
 * written back through the three repositories. UpdateAllSavedDoc is the public entry point and
 * reports the outcome as a boolean instead of throwing.
 */
using EvveDor.Mobile.Repositories;
using EvveDor.Mobile.WebServices;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace EvveDor.Mobile.Helpers
{
    public class SavedDocumentsUpdate
    {
        string ApiKey { get; set; }
        string ApiId { get; set; }

        int Cuid { get; set; }
        DocumentsRepository DocumentsRepository { get; set; }
        DocumentLocationRepository DocumentLocationRepository { get; set; }

        DocumentCustomGroupsRepository DocumentCustomGroupsRepository { get; set; }

        public SavedDocumentsUpdate(int cuid, string apiId, string apiKey, DocumentsRepository documentsRepository
            , DocumentLocationRepository documentLocationRepository, DocumentCustomGroupsRepository documentCustomGroupsRepository)
        {
            Cuid = cuid;
            ApiId = apiId;
            ApiKey = apiKey;
            DocumentsRepository = documentsRepository;
            DocumentCustomGroupsRepository = documentCustomGroupsRepository;
            DocumentLocationRepository = documentLocationRepository;
        }

        async Task SaveDocumentToDB(Models.Documents.Document doc = null)
        {
            await DocumentsRepository.SaveUserDocumentAsync(Cuid, doc);
        }

        /// <summary>
        /// Groups are saved only when the service returns a list; a null response leaves the stored
        /// groups untouched.
        /// </summary>
        async Task SaveDocumentGroupsToDB(int documentID)
        {
            GroupsService groupsService = new GroupsService();

            var documentGroups = await groupsService.GetGroups(ApiId, ApiKey, documentID);

            if (documentGroups != null)
            {
                await DocumentCustomGroupsRepository.SaveDocumentCustomGroupsAsync(Cuid, documentID, documentGroups.ToList());
            }
        }

        /// <summary>
        /// Follows the same pattern as SaveDocumentGroupsToDB, but saves the document's locations
        /// from the inventory service.
        /// </summary>
        async Task SaveDocumentLocationsToDB(int documentID)
        {
            InventoryService inventoryService = new InventoryService();

            var documentLocations = await inventoryService.GetLocations(documentID, ApiId, ApiKey);

            if (documentLocations != null)
            {
                await DocumentLocationRepository.SaveDocumentLocationsAsync(Cuid, documentID, documentLocations.ToList());
            }

        }

        public async Task<bool> UpdateAllSavedDoc()
        {
            try
            {
                var userDocuments = await DocumentsRepository.GetUserDocumentsAsync(Cuid);

                if (userDocuments != null)
                {
                    foreach (var documents in userDocuments)
                    {
                        DocumentService documentService = new DocumentService(ApiId, ApiKey);
                        var result = await documentService.GetDocument(documents.UserDocumentID);

                        // A document the service does not return is skipped, so its stored copy,
                        // groups and locations stay as they were.
                        if (result != null)
                        {
                            await SaveDocumentToDB(result);
                            await SaveDocumentGroupsToDB(result.document_id);
                            await SaveDocumentLocationsToDB(result.document_id);
                        }

                    }
                }
                // Also reached when the repository returns null, so having nothing to refresh
                // counts as success.
                return true;
            }
            catch (Exception)
            {
                // Any exception stops the loop and yields false. Documents refreshed before the
                // failure stay saved, so false can mean a partial update.
                return false;
            }
        }

    }
}
