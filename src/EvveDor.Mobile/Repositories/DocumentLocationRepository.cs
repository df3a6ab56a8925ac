/*
 * Stores and removes the locations linked to a document, keyed by a cuid and a document id, by
 * passing calls to a DocumentLocationDatabase built in the constructor. Deletion reads the current
 * rows for each pair and deletes them only when some exist. Saving replaces rather than merges:
 * existing rows for the pair are removed first, then each incoming location is copied into a
 * DocumentLocations row and saved one at a time, in order.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvveDor.Mobile.Databases;
using EvveDor.Mobile.Models;
using EvveDor.Mobile.Models.Database;

namespace EvveDor.Mobile.Repositories
{
    public class DocumentLocationRepository : BaseRepository
    {
        //public properties
        public DocumentLocationDatabase DocumentLocationDatabase { get; set; }

        public DocumentLocationRepository()
        {
            // The database is created once per repository from the dbLocation inherited from
            // BaseRepository, and every method below goes through it.
            DocumentLocationDatabase = new DocumentLocationDatabase(dbLocation);
        }

        /// <summary>
        /// Handles each id in turn with its own read and delete, so n ids cost n lookups; an empty
        /// list does nothing.
        /// </summary>
        public async Task DeleteDocumentsLocationAsync(int cuid, List<int> documentIds)
        {
            foreach (var docId in documentIds)
            {
                var locations = (await DocumentLocationDatabase.GetDocumentLocationsAsync(cuid, docId)).ToList();
                // Skips the delete call when the pair has no stored rows.
                if (locations.Count > 0)
                {
                    await DocumentLocationDatabase.DeleteDocumentLocationsAsync(locations);
                }
            }
        }

        public async Task DeleteDocumentLocationAsync(int cuid, int documentId)
        {
            var locations = (await DocumentLocationDatabase.GetDocumentLocationsAsync(cuid, documentId)).ToList();
            if (locations.Count > 0)
            {
                await DocumentLocationDatabase.DeleteDocumentLocationsAsync(locations);
            }
        }

        public async Task<IEnumerable<DocumentLocations>> GetDocumentLocationsAsync(int cuid, int docId)
        {            
            return await DocumentLocationDatabase.GetDocumentLocationsAsync(cuid, docId);
        }

        public async Task SaveDocumentLocationsAsync(int cuid, int documentId, List<Models.Documents.DocumentLocation> locations)
        {
            // Clearing first makes the call a full replacement, so saving an empty list leaves the
            // document with no locations.
            var hasLocations = (await DocumentLocationDatabase.GetDocumentLocationsAsync(cuid, documentId)).ToList();
            if (hasLocations.Count > 0)
            {
                await DocumentLocationDatabase.DeleteDocumentLocationsAsync(hasLocations);
            }
                        
            // Runs from 0 to Count - 1, so three locations give i = 0, 1, 2 and three saved rows.
            for (int i = 0; i <= locations.Count - 1; i++)
            {
                var documentLocation = new DocumentLocations();
                documentLocation.CustomerUserID = cuid;
                documentLocation.UserDocumentID = documentId;
                documentLocation.UserLocationID = locations.ElementAt(i).id;
                documentLocation.Active = locations.ElementAt(i).is_active;
                documentLocation.Level = locations.ElementAt(i).level;
                documentLocation.ParentID = locations.ElementAt(i).parent_id;
                documentLocation.LocationName = locations.ElementAt(i).name;
                documentLocation.UserAssigned = locations.ElementAt(i).assigned;
                documentLocation.HasContainer = locations.ElementAt(i).has_container;
                
                // Each row is awaited before the next is built, so saves happen in list order.
                await SaveDocumentLocationAsync(documentLocation);
            }
        }

        /// <summary>
        /// Private helper that saves one mapped row.
        /// </summary>
        async Task SaveDocumentLocationAsync(DocumentLocations location)
        {
            await DocumentLocationDatabase.SaveDocumentLocationsAsync(location);            
        }
    }
}
