/*
 * Saves, lists and clears ebinder search events in the local database through
 * EbinderSearchEventDatabase.
 */
using EvveDor.Mobile.Databases.Events;
using EvveDor.Mobile.Models.Database.Events;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace EvveDor.Mobile.Repositories.Events
{
    public class EbinderSearchEventRepository: BaseRepository
    {
        EbinderSearchEventDatabase EbinderSearchEventDatabase { get; set; }
        public EbinderSearchEventRepository()
        {
            EbinderSearchEventDatabase = new EbinderSearchEventDatabase(dbLocation);
        }

        public async Task DeleteEventsAsync()
        {
            await EbinderSearchEventDatabase.DeleteEventAsync();
        }
        /// <summary>
        /// The database result is returned as is; no empty-list fallback is applied here, so
        /// callers should handle a null result.
        /// </summary>
        public async Task<IEnumerable<EbinderSearchEvent>> GetAllEventAsync()
        {
            return await EbinderSearchEventDatabase.GetAllEventsAsync();      
        }
        public async Task SaveEventAsync(EbinderSearchEvent events)
        {
            await EbinderSearchEventDatabase.SaveEventAsync(events);
        }
    }
}
