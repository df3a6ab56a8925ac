/*
 * App event recording, as text, when a product summary was viewed.
 */
namespace EvveDor.Mobile.Models.Database.Events
{
	using SQLite;

	public class ProductSummaryView : AppEvents
	{
		[NotNull]
		public string ViewDate { get; set; }
	}
}
