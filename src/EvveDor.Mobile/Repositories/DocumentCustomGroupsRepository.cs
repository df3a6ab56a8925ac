/*
 * Keeps a local copy of the custom groups attached to each of a user's documents. Saving one
 * document's groups first deletes the rows already stored for that user and document, then inserts
 * one row per group, so the stored rows match the given list. Deleting several documents runs the
 * one-document delete for each id in turn.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvveDor.Mobile.Databases;
using EvveDor.Mobile.Models.Database;

namespace EvveDor.Mobile.Repositories
{
    public class DocumentCustomGroupsRepository : BaseRepository
    {
        //public properties
        public DocumentCustomGroupsDatabase DocumentCustomGroupsDatabase { get; set; }

        public DocumentCustomGroupsRepository()
        {
            DocumentCustomGroupsDatabase = new DocumentCustomGroupsDatabase(dbLocation);
        }

        /// <summary>
        /// Ids are handled one after another. An empty list does nothing, and a null list throws.
        /// </summary>
        public async Task DeleteDocumentsCustomGroupsAsync(int cuid, List<int> documentIds)
        {
            foreach (var docId in documentIds)
            {
                await DeleteDocumentCustomGroupsAsync(cuid, docId);
            }
        }

        public async Task DeleteDocumentCustomGroupsAsync(int cuid, int documentId)
        {
            var groups = (await DocumentCustomGroupsDatabase.GetDocumentCustomGroupsAsync(cuid, documentId)).ToList();
            // The database delete is skipped when nothing is stored for the document.
            if (groups.Count > 0)
            {
                await DocumentCustomGroupsDatabase.DeleteDocumentCustomGroupsAsync(groups);
            }
        }

        public async Task SaveDocumentCustomGroupsAsync(int cuid, int documentId, List<Models.Documents.DocumentGroups> groups)
        {
            // The server's list replaces the saved one.
            await DeleteDocumentCustomGroupsAsync(cuid, documentId);

            // An empty groups list leaves the document with no stored groups.
            foreach (var group in groups)
            {
                var documentGroup = new DocumentCustomGroups();
                documentGroup.CustomerUserID = cuid;
                documentGroup.UserDocumentID = documentId;
                documentGroup.UserCustomGroupsID = group.ID;
                documentGroup.CustomGroupName = group.Description ?? "";

                await DocumentCustomGroupsDatabase.SaveDocumentCustomGroupsAsync(documentGroup);
            }
        }
    }
}
