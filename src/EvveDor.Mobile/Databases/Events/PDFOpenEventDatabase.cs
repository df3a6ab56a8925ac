using System.Collections.Generic;
using System.Threading.Tasks;

using EvveDor.Mobile.Models.Database.Events;

namespace EvveDor.Mobile.Databases.Events
{
    /// <summary>
    /// Class that holds SQLite queries for events relating to
    /// opening a PDF.
    /// </summary>
    public class PDFOpenEventDatabase
    {

        /// <summary>
        /// Initializes a new instance of the <see cref="T:EvveDor.Mobile.Databases.Events.PDFOpenEventDatabase"/> class.
        /// </summary>
        /// <param name="path">Path.</param>
        public PDFOpenEventDatabase(string path)
        {
        }

        /// <summary>
        /// Deletes the event async.
        /// </summary>
        /// <returns>The event async.</returns>
        public async Task DeleteEventAsync()
        {
            // Clears every PDF open event for all users; rows saved after this read are not
            // deleted.
            IEnumerable<PDFOpenEvent> eventTracker = await GetAllEventsAsync();

            // One delete call per row by primary key; a failure stops the loop with the earlier
            // rows gone.
            foreach (PDFOpenEvent tracker in eventTracker)
            {
                await BaseDatabase._dbConnection.DeleteAsync(tracker);
            }
        }

        /// <summary>
        /// Gets all events async.
        /// </summary>
        /// <returns>All events async.</returns>
        public async Task<IEnumerable<PDFOpenEvent>> GetAllEventsAsync()
        {
            return await BaseDatabase._dbConnection.Table<PDFOpenEvent>().ToListAsync();
        }

        /// <summary>
        /// Saves the event async.
        /// </summary>
        /// <returns>The event async.</returns>
        /// <param name="pdfOpenEvent">PDF open event.</param>
        public async Task SaveEventAsync(PDFOpenEvent pdfOpenEvent)
        {
            // Plain insert with no duplicate check.
            await BaseDatabase._dbConnection.InsertAsync(pdfOpenEvent);
        }
    }
}
