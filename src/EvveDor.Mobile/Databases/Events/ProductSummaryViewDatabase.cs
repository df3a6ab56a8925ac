using System.Collections.Generic;
using System.Threading.Tasks;

using EvveDor.Mobile.Models.Database.Events;

namespace EvveDor.Mobile.Databases.Events
{
	/// <summary>
	/// Class that holds SQLite queries for events relating to
	/// viewing a Product Summary.
	/// </summary>
    public class ProductSummaryViewDatabase
    {

		/// <summary>
		/// Initializes a new instance of the <see cref="T:EvveDor.Mobile.Databases.Events.ProductSummaryViewDatabase"/> class.
		/// </summary>
		/// <param name="path">Path.</param>
		public ProductSummaryViewDatabase(string path)
        {
        }

		/// <summary>
		/// Deletes the event async.
		/// </summary>
		/// <returns>The event async.</returns>
		public async Task DeleteEventAsync()
        {
            // Clears every product summary view for all users; rows saved after this read are
            // kept.
            IEnumerable<ProductSummaryView> eventTracker = await GetAllEventsAsync();

            // One delete per row by primary key; a failure stops the loop partway.
            foreach (ProductSummaryView tracker in eventTracker)
            {
                await BaseDatabase._dbConnection.DeleteAsync(tracker);
            }
        }

		/// <summary>
		/// Gets all events async.
		/// </summary>
		/// <returns>All events async.</returns>
		public async Task<IEnumerable<ProductSummaryView>> GetAllEventsAsync()
        {
            return await BaseDatabase._dbConnection.Table<ProductSummaryView>().ToListAsync();
        }

		/// <summary>
		/// Saves the event async.
		/// </summary>
		/// <returns>The event async.</returns>
		/// <param name="productSummaryView">Product summary view.</param>
		public async Task SaveEventAsync(ProductSummaryView productSummaryView)
        {
            // Plain insert with no duplicate check.
            await BaseDatabase._dbConnection.InsertAsync(productSummaryView);
        }
    }
}
