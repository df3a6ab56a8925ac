/*
 * View item describing one label size and its display texts. A new item defaults to Avery5163 with
 * Id 11 until those values are set.
 */
namespace EvveDor.Mobile.Models.Documents.Labels.Ghs
{
	using EvveDor.Mobile.Interfaces.Documents.Labels;

	public class LabelSizeItem
	{
		public int Id { get; set; } = 11;

		public LabelSize Size { get; set; } = LabelSize.Avery5163;

		public string AveryStandardText { get; set; }

		public string DataFieldText { get; set; }

		public string GhsPictogramText { get; set; }

		public string SizeText { get; set; }

		public string SizePerSheetText { get; set; }
	}
}
