/*
 * SQLite row holding a banned-ingredient count for one user document. It is found through a
 * non-unique index on CustomerUserID then UserDocumentID.
 */
namespace EvveDor.Mobile.Models.Database
{
	using SQLite;

	public class DocumentBannedIngredientCount
	{
		public int BannedIngredientCount { get; set; }

		[NotNull]
		[Indexed(Name = "IDXDocumentsBannedIngredientCustUserIDUserDocID", Unique = false, Order = 0)]
		public int CustomerUserID { get; set; }

		[PrimaryKey]
		[AutoIncrement]
		public int RowID { get; set; }

		[NotNull]
		[Indexed(Name = "IDXDocumentsBannedIngredientCustUserIDUserDocID", Unique = false, Order = 1)]
		public int UserDocumentID { get; set; }
	}
}
