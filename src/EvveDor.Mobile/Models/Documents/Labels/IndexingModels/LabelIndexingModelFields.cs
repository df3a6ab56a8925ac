/*
 * Defines label indexing record types for Json.NET, each extending LabelIndexingModel and
 * implementing its matching interface; three add fields whose property names serve as the JSON
 * keys.
 */
using EvveDor.Mobile.Interfaces.Documents.Labels.IndexingModels;
using Newtonsoft.Json;

namespace EvveDor.Mobile.Models.Documents.Labels.IndexingModels
{
    [JsonObject]
    public class LabelPhysicalHazard : LabelIndexingModel, ILabelPhysicalHazard
    {
    }

    [JsonObject]
    public class LabelPpe : LabelIndexingModel, ILabelPpe
    {
        /// <summary>
        /// With no name given, the JSON key is the property name exactly as written,
        /// library_ppe_id.
        /// </summary>
        [JsonProperty]
        public int library_ppe_id { get; set; }
    }

    [JsonObject]
    public class LabelPrecautionaryStatement : LabelIndexingModel, ILabelPrecautionaryStatement
    {
        [JsonProperty]
        public string code { get; set; }

        /// <summary>
        /// Declared short, so it can only hold ids from -32768 to 32767.
        /// </summary>
        [JsonProperty]
        public short library_statement_id { get; set; }
    }

    [JsonObject]
    public class LabelProductGroup : LabelIndexingModel, ILabelProductGroup
    {
        [JsonProperty]
        public string optional_description { get; set; }
    }

    [JsonObject]
    public class LabelRiskPhrase : LabelIndexingModel, ILabelRiskPhrase
    {
    }

    [JsonObject]
    public class LabelSafetyPhrase : LabelIndexingModel, ILabelSafetyPhrase
    {
    }

    [JsonObject]
    public class LabelTargetOrgan : LabelIndexingModel, ILabelTargetOrgan
    {
    }
}
