/*
 * App event recording one binder search: the term and date, the location, custom-group and
 * archived filters, the sort, the paging, the total result count, and whether it was a manual
 * search.
 */
namespace EvveDor.Mobile.Models.Database.Events
{
	using SQLite;

	public class EbinderSearchEvent : AppEvents
	{
		[NotNull]
		public string ArchivedStatus { get; set; }

		public int EbinderSortID { get; set; }

		[NotNull]
		public int LocationStatus { get; set; }

		[NotNull]
		public bool ManualSearch { get; set; }

		[NotNull]
		public int PageSize { get; set; }

		[NotNull]
		public int PageNumber { get; set; }

		[NotNull]
		public string SearchTerm { get; set; }

		[NotNull]
		public string SearchDate { get; set; }

		[NotNull]
		public int TotalResultCount { get; set; }

		[NotNull]
		public int UserCustomGroupID { get; set; }

		[NotNull]
		public int UserLocationID { get; set; }
	}
}
