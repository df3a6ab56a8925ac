/*
 * Saves, lists and clears EventTracker rows on the shared BaseDatabase connection, absorbing every
 * exception so callers never see a failure.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

using EvveDor.Mobile.Models;

namespace EvveDor.Mobile.Databases
{
    public class EventDatabase
    {

        public EventDatabase(string path)
        {
        }

        public async Task DeleteEventAsync()
        {

            try
            {

                // If the read fails it returns null, the foreach then throws, and the catch below
                // absorbs that, so nothing is deleted.
                IEnumerable<EventTracker> eventTracker = await GetAllEventsAsync();

                foreach (EventTracker tracker in eventTracker)
                {
                    await BaseDatabase._dbConnection.DeleteAsync(tracker);
                }
            }
            catch (Exception ex)
            {
            }
        }

        public async Task<IEnumerable<EventTracker>> GetAllEventsAsync()
        {
            try
            {
                return await BaseDatabase._dbConnection.Table<EventTracker>().ToListAsync();
            }
            catch (Exception ex)
            {
                // Null, rather than an empty list, signals a failed read.
                return null;
            }
        }

        public async Task SaveEventAsync(EventTracker eventTracker)
        {
            try
            {
                // A failed insert is dropped silently, and the caller's await completes normally.
                await BaseDatabase._dbConnection.InsertAsync(eventTracker);
            }
            catch (Exception ex)
            {
            }
        }
    }
}
