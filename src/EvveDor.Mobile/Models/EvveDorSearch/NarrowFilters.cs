/*
 * Describes one narrowing filter for a search by a type and an id, with optional description,
 * level and hazard text. Each constructor fills only the fields it takes and leaves the rest null.
 * No constructor sets Hazard.
 */
using Newtonsoft.Json;

namespace EvveDor.Mobile.Models.EvveDorSearch
{
    [JsonObject]
    public class NarrowFilters
    {
        /// <summary>
        /// Known values for Type.
        /// </summary>
        public const string RevisionDateFilter = "date";
        public const string RegulatoryFormatsFilter = "regulatoryformats";

        [JsonProperty]
        public string Description { get; set; }

        [JsonProperty]
        public string Hazard { get; set; }

        [JsonProperty]
        public string ID { get; set; }

        [JsonProperty]
        public string Level { get; set; }

        [JsonProperty]
        public string Type { get; set; }
        
        /// <summary>
        /// Parameterless constructor lets Json.NET create instances when deserializing.
        /// </summary>
        public NarrowFilters()
        {
        }

        public NarrowFilters(string type, string id)
        {
            Type = type;
            ID = id;
        }

        public NarrowFilters(string type, string id, string desciption)
        {
            Type = type;
            ID = id;
            Description = desciption;
        }

        public NarrowFilters(string type, string id, string desciption, string level)
        {
            Type = type;
            ID = id;
            Description = desciption;
            Level = level;
        }
    }
}
