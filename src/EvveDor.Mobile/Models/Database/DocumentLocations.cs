/*
 * SQLite row linking a user document to a location for one customer user. It carries the
 * location's name, its Level and ParentID in the location tree, and flags for active, assigned and
 * container status. A non-unique index runs CustomerUserID, UserDocumentID, UserLocationID.
 */
namespace EvveDor.Mobile.Models.Database
{
	using SQLite;

	public class DocumentLocations
	{
		[NotNull]
		public bool Active { get; set; }

		[NotNull]
		[Indexed(Name = "IDXDocumentLoactionsCustUserIDUserDocIDUserLocID", Unique = false, Order = 0)]
		public int CustomerUserID { get; set; }

		[NotNull]
		public string LocationName { get; set; }

		public bool HasContainer { get; set; }

		[NotNull]
		public int Level { get; set; }

		[NotNull]
		public int ParentID { get; set; }

		[PrimaryKey]
		[AutoIncrement]
		public int RowID { get; set; }

		[NotNull]
		[Indexed(Name = "IDXDocumentLoactionsCustUserIDUserDocIDUserLocID", Unique = false, Order = 1)]
		public int UserDocumentID { get; set; }

		[NotNull]
		[Indexed(Name = "IDXDocumentLoactionsCustUserIDUserDocIDUserLocID", Unique = false, Order = 2)]
		public int UserLocationID { get; set; }

		[NotNull]
		public bool UserAssigned { get; set; }
	}
}
