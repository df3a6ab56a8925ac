/*
 * Holds one print-option choice: an index, a font size and a PrintOption code. The constants
 * beside it give the codes 0 and 1 and their display texts.
 */
namespace EvveDor.Mobile.Models.Documents.Labels.Ghs
{
	public class PrintOptionsDiagramItem
	{
		public const int PrintOneLabel = 0;
		public const int PrintFullPageLabel = 1;

		public const string OneLableText = "One Label";
		public const string FullPageLabelText = "Full Page of the Same Label";

		public int Index { get; set; }

		public string FontSize { get; set; }

		public int PrintOption { get; set; }
	}
}
