/*
 * SQLite row for one location in a customer user's location tree. It holds its LocationLevel, its
 * ParentLocationID and whether it is assigned. A non-unique index runs on CustomerUserID then
 * UserLocationID.
 */
namespace EvveDor.Mobile.Models.Database
{
	using SQLite;

	public class Locations
	{
		[NotNull]
		[Indexed(Name = "IDXLocationsCustUserIDUserLocID", Unique = false, Order = 0)]
		public int CustomerUserID { get; set; }

		[NotNull]
		[MaxLength(255)]
		public string LocationName { get; set; }

		[NotNull]
		public int LocationLevel { get; set; }

		[NotNull]
		public int ParentLocationID { get; set; }

		[PrimaryKey]
		[AutoIncrement]
		public int RowID { get; set; }

		[NotNull]
		[Indexed(Name = "IDXLocationsCustUserIDUserLocID", Unique = false, Order = 1)]
		public int UserLocationID { get; set; }

		[NotNull]
		public bool Assigned { get; set; }
	}
}
