/*
 * Saves, lists and clears product summary view events in the local database through
 * ProductSummaryViewDatabase.
 */
using EvveDor.Mobile.Databases.Events;
using EvveDor.Mobile.Models.Database.Events;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace EvveDor.Mobile.Repositories.Events
{
    public class ProductSummaryViewRepository: BaseRepository
    {
        ProductSummaryViewDatabase ProductSummaryViewDatabase { get; set; }
        public ProductSummaryViewRepository()
        {
            ProductSummaryViewDatabase = new ProductSummaryViewDatabase(dbLocation);
        }

        public async Task DeleteEventsAsync()
        {
            await ProductSummaryViewDatabase.DeleteEventAsync();
        }
        /// <summary>
        /// Passes the database result through unchanged, so a null result reaches the caller
        /// instead of being replaced by an empty collection.
        /// </summary>
        public async Task<IEnumerable<ProductSummaryView>> GetAllEventAsync()
        {
            return await ProductSummaryViewDatabase.GetAllEventsAsync();      
        }
        public async Task SaveEventAsync(ProductSummaryView events)
        {
            await ProductSummaryViewDatabase.SaveEventAsync(events);
        }
    }
}
