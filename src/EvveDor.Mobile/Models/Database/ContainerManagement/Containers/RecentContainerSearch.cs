/*
 * SQLite row for one recent container search, keyed by the term itself, so each term is stored
 * once.
 */
namespace EvveDor.Mobile.Models.Database.ContainerManagement.Containers
{
	using SQLite;

	public class RecentContainerSearch
	{
		public int CUID { get; set; }

		[PrimaryKey]
		public string SearchTerm { get; set; }
	}
}
