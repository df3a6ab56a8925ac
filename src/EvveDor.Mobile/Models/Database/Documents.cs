/*
 * SQLite row holding one SDS document's metadata for a customer user: product and manufacturer
 * names, identifiers, regulatory-format flags and audit dates. Rows are found through a non-unique
 * index on CustomerUserID then UserDocumentID, and SQLite assigns RowID on insert.
 */
namespace EvveDor.Mobile.Models.Database
{
	using SQLite;

	public class Documents
	{
		/// <summary>
		/// sqlite-net uses MaxLength as the declared column size when it creates the table. SQLite
		/// itself does not cut off longer text.
		/// </summary>
		[MaxLength(255)]
		public string AddedToQueueBy { get; set; }

		[MaxLength(255)]
		public string AddedToEbinderBy { get; set; }

		public bool IsArchived { get; set; }

		public int BannedDocumentSourceId { get; set; }

		[MaxLength(255)]
		public string Cas { get; set; }

		[NotNull]
		public bool CanadianWHMIS { get; set; }

		[NotNull]
		[Indexed(Name = "IDXDocumentsCustUserIDUserDocID", Unique = false, Order = 0)]
		public int CustomerUserID { get; set; }

		[MaxLength(255)]
		public string Custom1 { get; set; }

		[MaxLength(255)]
		public string Custom2 { get; set; }

		public string CustomModuleValue { get; set; }

		/// <summary>
		/// All dates are stored as strings. DateDownloaded is the only one marked NotNull, so every
		/// other date field may be null.
		/// </summary>
		public string DateAddedToQueue { get; set; }

		public string DateUpdated { get; set; }

		public string UpdatedBy { get; set; }

		public string DateLastReviewed { get; set; }

		public string DateAddedToEbinder { get; set; }

		/// <summary>
		/// Required on insert: a row whose value here is null is rejected by the NOT NULL
		/// constraint.
		/// </summary>
		[NotNull]
		public string DateDownloaded { get; set; }

		[NotNull]
		public bool EUMSDS { get; set; }

		[NotNull]
		public bool GHSSDS { get; set; }

		public bool Banned { get; set; }

		public bool HasBannedIngredient { get; set; }

		/// <summary>
		/// LibraryID, ProductName and ProductCode are required text. A row must set each of them
		/// before insert, even if only to an empty string.
		/// </summary>
		[NotNull]
		[MaxLength(255)]
		public string LibraryID { get; set; }

		[MaxLength(255)]
		public string Language { get; set; }

		[MaxLength(255)]
		public string ManufacturerAlias { get; set; }

		[MaxLength(255)]
		public string Manufacturer { get; set; }

		[NotNull]
		public bool NotDetermined { get; set; }

		[NotNull]
		public bool Other { get; set; }

		[NotNull]
		public bool PublicView { get; set; }

		[NotNull]
		[MaxLength(255)]
		public string ProductName { get; set; }

		[NotNull]
		[MaxLength(255)]
		public string ProductCode { get; set; }

		public string RevisionDate { get; set; }

		[NotNull]
		public int RegulatoryFormatRankingID { get; set; }

		[PrimaryKey]
		[AutoIncrement]
		public int RowID { get; set; }

		/// <summary>
		/// Status is declared as a one-character column and cannot be null.
		/// </summary>
		[NotNull]
		[MaxLength(1)]
		public string Status { get; set; }

		[MaxLength(255)]
		public string SupplierDistributorName { get; set; }

		[MaxLength(255)]
		public string Synonyms { get; set; }

		[NotNull]
		[Indexed(Name = "IDXDocumentsCustUserIDUserDocID", Unique = false, Order = 1)]
		public int UserDocumentID { get; set; }

		[NotNull]
		public bool USANSI { get; set; }

		[MaxLength(255)]
		public string UPCCode { get; set; }

		[NotNull]
		public int UserCompanyAliasID { get; set; }

		[NotNull]
		public int UserProductID { get; set; }

		[NotNull]
		public int UserCompanyID { get; set; }

		/// <summary>
		/// UNNA is declared six characters wide and is required, like the other NotNull text
		/// columns.
		/// </summary>
		[NotNull]
		[MaxLength(6)]
		public string UNNA { get; set; }
	}
}
