/*
 * Stores which custom groups a user has put a document in, one row per link. Every method goes
 * through the static connection opened by BaseDatabase, so a BaseDatabase must have been
 * constructed before any of them is called.
 */
using EvveDor.Mobile.Models.Database;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace EvveDor.Mobile.Databases
{
    public class DocumentCustomGroupsDatabase
    {
        public DocumentCustomGroupsDatabase(string path)
        {

        }

        /// <summary>
        /// Removes the links one by one by primary key, awaiting each; an empty collection does
        /// nothing, and a failure partway through leaves the earlier deletions in place.
        /// </summary>
        public async Task DeleteDocumentCustomGroupsAsync(ICollection<DocumentCustomGroups> docCustomGroups)
        {
            foreach (DocumentCustomGroups item in docCustomGroups)
            {
                await BaseDatabase._dbConnection.DeleteAsync(item);
            }
        }

        private async Task<DocumentCustomGroups> GetDocumentGroupsAsync(DocumentCustomGroups customGroup)
        {
            return await BaseDatabase._dbConnection.FindWithQueryAsync<DocumentCustomGroups>(
                "SELECT * FROM DocumentCustomGroups WHERE CustomerUserID=? AND UserDocumentID=? ", customGroup.CustomerUserID, customGroup.UserDocumentID);
        }

        /// <summary>
        /// Filters on both the customer user and the document, so it returns only that document's
        /// group links, or an empty sequence.
        /// </summary>
        public async Task<IEnumerable<DocumentCustomGroups>> GetDocumentCustomGroupsAsync(int cuid, int docId)
        {
            return await BaseDatabase._dbConnection.
                          QueryAsync<DocumentCustomGroups>("SELECT * FROM DocumentCustomGroups WHERE CustomerUserID = ? AND UserDocumentID = ?", cuid, docId);
        }

        /// <summary>
        /// Always inserts, so saving the same link twice adds a second row unless the model's key
        /// prevents it.
        /// </summary>
        public async Task SaveDocumentCustomGroupsAsync(DocumentCustomGroups docCustomGroups)
        {
            await BaseDatabase._dbConnection.InsertAsync(docCustomGroups);
        }
    }
}
