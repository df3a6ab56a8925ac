/*
 * SQLite row naming one custom group for a customer user. It has a non-unique index on
 * CustomerUserID then UserCustomGroupsID, and SQLite assigns RowID on insert.
 */
namespace EvveDor.Mobile.Models.Database
{
	using SQLite;

	public class CustomGroups
	{
		[NotNull]
		[Indexed(Name = "IDXCustomGroupsCustUserIDUserCustGroupID", Unique = false, Order = 0)]
		public int CustomerUserID { get; set; }

		[NotNull]
		[MaxLength(255)]
		public string CustomGroup { get; set; }

		[PrimaryKey]
		[AutoIncrement]
		public int RowID { get; set; }

		[NotNull]
		[Indexed(Name = "IDXCustomGroupsCustUserIDUserCustGroupID", Unique = false, Order = 1)]
		public int UserCustomGroupsID { get; set; }
	}
}
