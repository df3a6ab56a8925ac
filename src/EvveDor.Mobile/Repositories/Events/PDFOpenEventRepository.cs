/*
 * Saves, lists and clears PDF open events in the local database through PDFOpenEventDatabase.
 */
using EvveDor.Mobile.Databases.Events;
using EvveDor.Mobile.Models.Database.Events;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace EvveDor.Mobile.Repositories.Events
{
    public class PDFOpenEventRepository: BaseRepository
    {
        PDFOpenEventDatabase PDFOpenEventDatabase { get; set; }
        public PDFOpenEventRepository()
        {
            PDFOpenEventDatabase = new PDFOpenEventDatabase(dbLocation);
        }

        public async Task DeleteEventsAsync()
        {
            await PDFOpenEventDatabase.DeleteEventAsync();
        }
        /// <summary>
        /// Returns the database result unchanged, with no conversion to a list and no substitution
        /// for a null result.
        /// </summary>
        public async Task<IEnumerable<PDFOpenEvent>> GetAllEventAsync()
        {
            return await PDFOpenEventDatabase.GetAllEventsAsync();      
        }
        public async Task SaveEventAsync(PDFOpenEvent events)
        {
            await PDFOpenEventDatabase.SaveEventAsync(events);
        }
    }
}
