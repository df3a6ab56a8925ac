namespace EvveDor.Mobile.Models.Documents.Labels.Ghs
{
	using EvveDor.Mobile.Interfaces.Documents.Labels;

	public class DataFieldItem
	{
		/// <summary>
		/// DocumentId is required to find the Document details such as
		/// CustomerUserId, UserDocumentId, etc.		
		/// </summary>
		public int DocumentId { get; set; }

		public int Id { get; set; }

		public string ItemTitle { get; set; }

		public string IconClass { get; set; }

		public bool Hidden { get; set; }

		public bool Selected { get; set; }

		/// <summary>
		/// HasChildren and IsChild are set separately, and nothing here keeps them consistent.
		/// </summary>
		public bool HasChildren { get; set; }

		public bool IsChild { get; set; }

		public DataFieldType SubType { get; set; }

		public DataFieldType Type { get; set; }
	}
}
