/*
 * JSON parameters for a GHS container label PDF. It extends the generic PdfParameters over
 * LabelGhs with a quantity string and a no_assignment_status flag.
 */
namespace EvveDor.Mobile.Models.Documents.Labels.Ghs
{
	using EvveDor.Mobile.Interfaces.Documents.Labels;
    using EvveDor.Mobile.Interfaces.Documents.Labels.Ghs;
	using Newtonsoft.Json;

	[JsonObject]
	public class GhsContainerLabelPdfParameters : PdfParameters<LabelGhs>, IGhsContainerLabelPdfParameters
	{
		[JsonProperty]
		public string quantity { get; set; }

		[JsonProperty]
		public bool no_assignment_status { get; set; }
	}
}
