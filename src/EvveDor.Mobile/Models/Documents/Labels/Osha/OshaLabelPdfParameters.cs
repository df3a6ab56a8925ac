/*
 * Label PDF request that carries GHS indexing data through PdfParameters<LabelGhs> and adds a list
 * of hazard ratings and a list of hazard symbol kinds.
 */
using System.Collections.Generic;
using EvveDor.Mobile.Interfaces.Documents.Labels;
using EvveDor.Mobile.Interfaces.Documents.Labels.Osha;
using EvveDor.Mobile.Models.Documents.Labels.Ghs;
using EvveDor.Mobile.Models.Documents.Labels.IndexingModels;
using Newtonsoft.Json;

namespace EvveDor.Mobile.Models.Documents.Labels.Osha
{
    [JsonObject]
    public class OshaLabelPdfParameters : PdfParameters<LabelGhs>, IOshaLabelPdfParameters
    {
        [JsonProperty]
        public IList<LabelHazardRating> hazard_ratings { get; set; }
        /// <summary>
        /// Neither list has an initializer, so each stays null and is written as JSON null until a
        /// caller assigns it.
        /// </summary>
        [JsonProperty]
        public IList<HazardSymbolID> hazard_symbol_types { get; set; }
    }
}
