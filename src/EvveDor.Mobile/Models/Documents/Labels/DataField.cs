using System.Collections.Generic;
using EvveDor.Mobile.Interfaces.Documents.Labels;
using EvveDor.Mobile.Models.Documents.Labels.IndexingModels;
using Newtonsoft.Json;

namespace EvveDor.Mobile.Models.Documents.Labels
{
    [JsonObject]
    public class DataField : IDataField
    {
        [JsonProperty]
        public IList<LabelIndexingModel> document_index_fields { get; set; }
        /// <summary>
        /// Defaults to PrecautionaryStatements, so a DataField built without setting type carries
        /// that kind instead of an unset value.
        /// </summary>
        [JsonProperty]
        public DataFieldType type { get; set; } = DataFieldType.PrecautionaryStatements;

        /// <summary>
        /// The Json Serializer doesn't like the enums.  so we ignore that, and start using plain text.
        /// </summary>
        [JsonIgnore]
        public string type_text { get; set; }
    }
}
