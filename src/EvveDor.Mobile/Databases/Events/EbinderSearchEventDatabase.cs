using System.Collections.Generic;
using System.Threading.Tasks;

using EvveDor.Mobile.Models.Database.Events;

namespace EvveDor.Mobile.Databases.Events
{
    /// <summary>
    /// Class that holds SQLite queries for events relating to
    /// searching an ebinder.
    /// </summary>
    public class EbinderSearchEventDatabase
    {

        /// <summary>
        /// Initializes a new instance of the <see cref="T:EvveDor.Mobile.Databases.Events.EbinderSearchEventDatabase"/> class.
        /// </summary>
        /// <param name="path">Path.</param>
        public EbinderSearchEventDatabase(string path)
        {
        }

        /// <summary>
        /// Deletes the event async.
        /// </summary>
        /// <returns>The event async.</returns>
        public async Task DeleteEventAsync()
        {
            // Clears every search event for all users; the table is read once, so events saved
            // during the loop survive.
            IEnumerable<EbinderSearchEvent> eventTracker = await GetAllEventsAsync();

            // Each row is deleted by primary key in its own call; an exception ends the loop and
            // leaves the earlier rows removed.
            foreach (EbinderSearchEvent tracker in eventTracker)
            {
                await BaseDatabase._dbConnection.DeleteAsync(tracker);
            }
        }

        /// <summary>
        /// Gets all events async.
        /// </summary>
        /// <returns>All events async.</returns>
        public async Task<IEnumerable<EbinderSearchEvent>> GetAllEventsAsync()
        {

            return await BaseDatabase._dbConnection.Table<EbinderSearchEvent>().ToListAsync();

        }

        /// <summary>
        /// Saves the event async.
        /// </summary>
        /// <returns>The event async.</returns>
        /// <param name="ebinderSearchEvent">Ebinder search event.</param>
        public async Task SaveEventAsync(EbinderSearchEvent ebinderSearchEvent)
        {
            // Plain insert with no duplicate check.
            await BaseDatabase._dbConnection.InsertAsync(ebinderSearchEvent);
        }
    }
}
