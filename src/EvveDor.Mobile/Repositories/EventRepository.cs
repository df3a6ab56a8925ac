/*
 * Saves, lists and clears tracked events in the local database through EventDatabase.
 */
using EvveDor.Mobile.Databases;
using EvveDor.Mobile.Models;
using System.Collections.Generic;
using System.Linq;

namespace EvveDor.Mobile.Repositories
{
    public class EventRepository : BaseRepository
    {
        public EventDatabase eventDB { get; set; }
        public EventRepository()
        {
            eventDB = new EventDatabase(dbLocation);
        }
        public async System.Threading.Tasks.Task DeleteEventsAsync()
        {
            await eventDB.DeleteEventAsync();
        }
        /// <summary>
        /// Always returns a list, never null. A null database result yields a new empty list;
        /// otherwise the events are copied into a List in the order the database returns them.
        /// </summary>
        public async System.Threading.Tasks.Task<List<EventTracker>> GetAllEventAsync()
        {
            List<EventTracker> eventList = new List<EventTracker>();
            var allEvents = await eventDB.GetAllEventsAsync();
            if (allEvents != null)
            {
                eventList = allEvents.ToList<EventTracker>();
                return eventList;
            }
            else
            {
                return eventList;
            }
        }
        public async System.Threading.Tasks.Task SaveEventAsync(EventTracker events)
        {
            await eventDB.SaveEventAsync(events);
        }
    }
}
