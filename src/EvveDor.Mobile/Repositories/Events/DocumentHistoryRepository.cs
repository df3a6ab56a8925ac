/*
 * Saves, lists and clears document history actions in the local database through
 * DocumentHistoryDatabase.
 */
using EvveDor.Mobile.Databases.Events;
using EvveDor.Mobile.Models.Database.Events;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace EvveDor.Mobile.Repositories.Events
{
    public class DocumentHistoryRepository: BaseRepository
    {
        DocumentHistoryDatabase DocumentHistoryDatabase { get; set; }
        public DocumentHistoryRepository()
        {
            DocumentHistoryDatabase = new DocumentHistoryDatabase(dbLocation);
        }

        public async Task DeleteEventsAsync()
        {
            await DocumentHistoryDatabase.DeleteEventAsync();
        }
        /// <summary>
        /// Passes the database result through unchanged, so a null result reaches the caller;
        /// EventRepository, by contrast, substitutes an empty list.
        /// </summary>
        public async Task<IEnumerable<DocumentHistoryAction>> GetAllEventAsync()
        {
            return await DocumentHistoryDatabase.GetAllEventsAsync();      
        }
        public async Task SaveEventAsync(DocumentHistoryAction events)
        {
            await DocumentHistoryDatabase.SaveEventAsync(events);
        }
    }
}
