/*
 * SQLite table of search terms keyed by the term itself, so each term is stored once regardless of
 * CUID.
 */
using SQLite;

namespace EvveDor.Mobile.Models
{
	public class SearchTermTable
	{
		public int CUID { get; set; }

		[PrimaryKey]
		public string SearchTerm { get; set; }
	}
}
