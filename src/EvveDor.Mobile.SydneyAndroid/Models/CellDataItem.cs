/*
 * Holds one title and value pair as two settable strings, both set by the constructor.
 */
using AndroidX.RecyclerView.Widget;

namespace EvveDor.Mobile.SydneyAndroid.Models
{
    public class CellDataItem
    {
		public string Title { get; set; }
		public string Value { get; set; }

		public CellDataItem(string title, string value)
		{
			Title = title;
			Value = value;
		}
	}
}
