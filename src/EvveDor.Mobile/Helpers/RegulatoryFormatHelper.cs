/*
 * Turns a document's regulatory format flags into one display string, built from the format name
 * constants of the EvveDor search parameters.
 */
using System.Collections.Generic;
using EvveDor.Mobile.Models.Documents;
using Formats = EvveDor.Mobile.Models.EvveDorSearch.SearchParameters;

namespace EvveDor.Mobile.Helpers
{
    public class RegulatoryFormatHelper
    {
        /// <summary>
        /// The names of the regulatory formats set on a document, comma separated.
        /// </summary>
        public string SetRegualtoryFormat(RegulatoryFormat regulatoryFormat)
        {
            var formats = new List<string>();

            if (regulatoryFormat.is_canadian_whmis)
                formats.Add(Formats.CanadianWHMIS);
            if (regulatoryFormat.is_eu_msds)
                formats.Add(Formats.EUMSDS);
            if (regulatoryFormat.is_ghs_sds)
                formats.Add(Formats.GHSMSDS);
            if (regulatoryFormat.is_us_ansi)
                formats.Add(Formats.USANSI);
            if (regulatoryFormat.is_other)
                formats.Add(Formats.Other);

            // Flags are checked in a fixed order: with WHMIS and GHS set, the result is the
            // CanadianWHMIS and GHSMSDS constants joined by ", ". With no flag set, the
            // NotDetermined constant is returned rather than an empty string.
            return formats.Count > 0 ? string.Join(", ", formats) : Formats.NotDetermined;
        }
    }
}
