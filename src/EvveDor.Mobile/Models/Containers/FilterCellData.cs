/*
 * Plain view data for one row of a sort-and-filter list; it is never serialized.
 */
using Android.Graphics;

namespace EvveDor.Mobile.Models.Containers
{
	public class FiltersCellData
	{
		public Section CellSection { get; set; }
		public string Title { get; set; }
		public string Value { get; set; }
		public string SubValue { get; set; }

		/// <summary>
		/// Leaves SubValue null; the four-argument overload sets it.
		/// </summary>
		public FiltersCellData(Section section, string title, string value)
		{
			CellSection = section;
			Title = title;
			Value = value;
		}
		public FiltersCellData(Section section, string title, string value, string subValue)
		{
			CellSection = section;
			Title = title;
			Value = value;
			SubValue = subValue;
		}

		/// <summary>
		/// The members have no explicit values, so Sort is 0 and Filters is 1.
		/// </summary>
		public enum Section
		{
			Sort,
			Filters,
		}
	}
}
