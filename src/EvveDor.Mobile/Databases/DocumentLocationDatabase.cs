/*
 * Reads, inserts and deletes DocumentLocations rows through the shared BaseDatabase._dbConnection;
 * the constructor ignores its path and nothing here opens that connection, so it must be ready
 * before any call.
 */
using System;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Linq;
using EvveDor.Mobile.Models;
using EvveDor.Mobile.Models.Database;

namespace EvveDor.Mobile.Databases
{
    public class DocumentLocationDatabase
    {
        public DocumentLocationDatabase(string path)
        {
        }

        /// <summary>
        /// Deletes one row at a time, awaiting each; if one fails, earlier deletes stay done.
        /// </summary>
        public async Task DeleteDocumentLocationsAsync(ICollection<DocumentLocations> docLocations)
        {
            foreach (var docLoc in docLocations)
            {
                await BaseDatabase._dbConnection.DeleteAsync(docLoc);
            }
        }

        public async Task<DocumentLocations> GetDocumentLocationAsync(DocumentLocations location)
        {
            // Matches only on customer user and user location, ignoring the argument's other
            // fields; yields null when nothing matches.
            return await BaseDatabase._dbConnection.Table<DocumentLocations>().Where(
                loc => loc.CustomerUserID == location.CustomerUserID &&
                        loc.UserLocationID == location.UserLocationID).FirstOrDefaultAsync();
        }

        public async Task<IEnumerable<DocumentLocations>> GetDocumentLocationsAsync(
            int cuid, int docId)
        {
            // Returns an empty list, not null, when no rows match.
            return await BaseDatabase._dbConnection.Table<DocumentLocations>().Where(
                loc => loc.CustomerUserID == cuid && loc.UserDocumentID == docId).ToListAsync();
        }

        public async Task SaveDocumentLocationsAsync(DocumentLocations location)
        {
            await BaseDatabase._dbConnection.InsertAsync(location);
        }
    }
}
