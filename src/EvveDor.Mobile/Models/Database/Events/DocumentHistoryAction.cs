namespace EvveDor.Mobile.Models.Database.Events
{
	using SQLite;

	public class DocumentHistoryAction : AppEvents
	{
		/// <summary>
		/// The values 1 to 3 are what DocumentHistoryActionID stores. Changing them misreads
		/// existing rows.
		/// </summary>
		public enum MobileDocumentHistoryActionID
		{
			DownloadedToDevice = 1, // SDS Document has been downloaded to the device
			DeletedFromDevice = 2, // SDS Document has been deleted from the device
			UpdatedOnDevice = 3 // SDS Document has been updated on the device
		}

		[NotNull]
		public string EventDate { get; set; }

		/// <summary>
		/// This holds a MobileDocumentHistoryActionID as an int.
		/// </summary>
		[NotNull]
		public int DocumentHistoryActionID { get; set; }
	}
}
