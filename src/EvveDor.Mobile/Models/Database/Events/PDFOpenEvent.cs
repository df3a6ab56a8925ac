/*
 * App event recording, as text, the date a PDF was opened.
 */
namespace EvveDor.Mobile.Models.Database.Events
{
	using SQLite;

	public class PDFOpenEvent : AppEvents
	{
		[NotNull]
		public string OpenEventDate { get; set; }
	}
}
