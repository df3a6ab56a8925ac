using System.Collections.Generic;
using System.Threading.Tasks;

using EvveDor.Mobile.Models.Database.Events;

namespace EvveDor.Mobile.Databases.Events
{
    /// <summary>
    /// Class that holds SQLite queries for events relating to
    /// a document history.
    /// </summary>
    public class DocumentHistoryDatabase
    {

        /// <summary>
        /// Initializes a new instance of the <see cref="T:EvveDor.Mobile.Databases.Events.DocumentHistoryDatabase"/> class.
        /// </summary>
        /// <param name="path">Path.</param>
        public DocumentHistoryDatabase(string path)
        {
        }

        /// <summary>
        /// Deletes the event async.
        /// </summary>
        /// <returns>The event async.</returns>
        public async Task DeleteEventAsync()
        {
            // Clears the whole table for all users: rows are read first, then deleted one at a
            // time by primary key, so a row saved after the read is kept.
            IEnumerable<DocumentHistoryAction> eventTracker = await GetAllEventsAsync();

            // Errors are not caught here; a failure stops the loop with the earlier rows already
            // deleted.
            foreach (DocumentHistoryAction tracker in eventTracker)
            {
                await BaseDatabase._dbConnection.DeleteAsync(tracker);
            }
        }

        /// <summary>
        /// Gets all events async.
        /// </summary>
        /// <returns>All events async.</returns>
        public async Task<IEnumerable<DocumentHistoryAction>> GetAllEventsAsync()
        {

            return await BaseDatabase._dbConnection.Table<DocumentHistoryAction>().ToListAsync();

        }

        /// <summary>
        /// Saves the event async.
        /// </summary>
        /// <returns>The event async.</returns>
        /// <param name="documentHistoryAction">Document history action.</param>
        public async Task SaveEventAsync(DocumentHistoryAction documentHistoryAction)
        {
            // Plain insert with no duplicate check.
            await BaseDatabase._dbConnection.InsertAsync(documentHistoryAction);
        }
    }
}
