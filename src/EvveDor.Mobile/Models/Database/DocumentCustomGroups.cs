/*
 * SQLite row linking a user document to a custom group for one customer user, and carrying the
 * group's name as well. A non-unique index runs CustomerUserID, UserDocumentID,
 * UserCustomGroupsID, so the same pairing can be stored more than once.
 */
namespace EvveDor.Mobile.Models.Database
{
	using SQLite;

	public class DocumentCustomGroups
	{
		[NotNull]
		[Indexed(Name = "IDXDocumentCustomGroupsCustUserIDUserDocIDUserCustGroupID", Unique = false, Order = 0)]
		public int CustomerUserID { get; set; }

		[NotNull]
		public string CustomGroupName { get; set; }

		[PrimaryKey]
		[AutoIncrement]
		public int RowID { get; set; }

		[NotNull]
		[Indexed(Name = "IDXDocumentCustomGroupsCustUserIDUserDocIDUserCustGroupID", Unique = false, Order = 1)]
		public int UserDocumentID { get; set; }

		[NotNull]
		[Indexed(Name = "IDXDocumentCustomGroupsCustUserIDUserDocIDUserCustGroupID", Unique = false, Order = 2)]
		public int UserCustomGroupsID { get; set; }
	}
}
