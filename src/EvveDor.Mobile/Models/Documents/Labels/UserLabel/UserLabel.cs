/*
 * A saved label setup: which data fields and hazard symbols it shows, its printer, size and type,
 * plus its id, name, description and display status.
 */
using System.Collections.Generic;
using EvveDor.Mobile.Interfaces.Documents.Labels;
using EvveDor.Mobile.Interfaces.Documents.Labels.UserLabel;
using Newtonsoft.Json;

namespace EvveDor.Mobile.Models.Documents.Labels.UserLabel
{
    [JsonObject]
    public class UserLabel : IUserLabel
    {
        [JsonProperty]
        public IList<DataFieldType> data_field_ids { get; set; }
        [JsonProperty]
        public IList<HazardSymbolID> hazard_symbol_ids { get; set; }
        [JsonProperty]
        public PrinterType printer { get; set; }
        [JsonProperty]
        public LabelSize size { get; set; }
        [JsonProperty]
        public LabelType type { get; set; }
        /// <summary>
        /// displayStatus keeps its camel-case spelling as the JSON key, unlike the snake_case names
        /// around it.
        /// </summary>
        [JsonProperty]
        public bool displayStatus { get; set; }
        [JsonProperty]
        public string description { get; set; }
        [JsonProperty]
        public int id { get; set; }
        [JsonProperty]
        public string name { get; set; }

        /// <summary>
        /// Hidden labels are predefined labels that the server does not allow the user to select for labels.
        /// </summary>
        [JsonIgnore]
        public bool hidden { get; set; }
    }
}
