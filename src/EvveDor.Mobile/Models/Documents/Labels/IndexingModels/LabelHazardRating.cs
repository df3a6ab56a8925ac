/*
 * Extends the shared indexing fields with HMIS and NFPA ratings, a personal protection code, a
 * specific hazard code and special precaution text.
 */
using EvveDor.Mobile.Interfaces.Documents.Labels.IndexingModels;
using Newtonsoft.Json;

namespace EvveDor.Mobile.Models.Documents.Labels.IndexingModels
{
    [JsonObject]
    public class LabelHazardRating : LabelIndexingModel, ILabelHazardRating
    {
        /// <summary>
        /// The ratings are nullable, so a rating that is absent or null in the JSON stays null
        /// rather than turning into 0; this keeps "no rating" apart from a rating of zero.
        /// </summary>
        [JsonProperty]
        public short? hmis_flammability_rating { get; set; }
        [JsonProperty]
        public bool? hmis_health_chronic_hazard { get; set; }
        [JsonProperty]
        public short? hmis_health_rating { get; set; }
        [JsonProperty]
        public string hmis_personal_protection_rating { get; set; }
        [JsonProperty]
        public short? hmis_physical_hazard_rating { get; set; }
        [JsonProperty]
        public short? nfpa_fire_hazard_rating { get; set; }
        [JsonProperty]
        public short? nfpa_health_hazard_rating { get; set; }
        [JsonProperty]
        public short? nfpa_reactivity_hazard_rating { get; set; }
        [JsonProperty]
        public string nfpa_specific_hazard_rating { get; set; }
        [JsonProperty]
        public string special_precautions { get; set; }
    }
}
