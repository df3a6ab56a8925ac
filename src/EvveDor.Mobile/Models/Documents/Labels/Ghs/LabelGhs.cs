/*
 * JSON model for one GHS classification entry on a label. It extends LabelIndexingModel with
 * classification, hazard category and code, signal word and its id, and a secondary icon class.
 */
namespace EvveDor.Mobile.Models.Documents.Labels.Ghs
{
	using EvveDor.Mobile.Interfaces.Documents.Labels;
    using EvveDor.Mobile.Interfaces.Documents.Labels.Ghs;
    using EvveDor.Mobile.Models.Documents.Labels.IndexingModels;
	using Newtonsoft.Json;

	[JsonObject]
	public class LabelGhs : LabelIndexingModel, ILabelGhs
	{
		[JsonProperty]
		public string classification { get; set; }

		[JsonProperty]
		public string hazard_category { get; set; }

		[JsonProperty]
		public string hazard_code { get; set; }

		/// <summary>
		/// hidden and selected lack JsonProperty, but as public properties of an opt-out JsonObject
		/// they are still serialized and read like the rest.
		/// </summary>
		public bool hidden { get; set; }

		[JsonProperty]
		public int library_ghs_categoryID { get; set; }

		[JsonProperty]
		public string secondary_icon_class { get; set; }

		public bool selected { get; set; }

		[JsonProperty]
		public SignalWordID signal_word_id { get; set; }

		[JsonProperty]
		public string signal_word { get; set; }
	}
}
