/*
 * Groups the enums that pick a label's cell kind, hazard symbol, size, type and printer.
 */
namespace EvveDor.Mobile.Models.Documents.Labels
{
    public class LabelEnums
    {
        public enum CellLabelType
        {
            UserLabel = 1,
            GHSContainer = 2
        }

        /// <summary>
        /// With no string enum converter in sight, Newtonsoft writes these enums as their numbers,
        /// so NFPA goes out as 1 and renumbering a member changes what is sent.
        /// </summary>
        public enum HazardSymbolID
        {
            NoHazardSymbol = 0,
            NFPA = 1,
            HMIS = 2,
            GHS = 3
        }

        /// <summary>
        /// Custom is 0, which is what an unset LabelSize field holds.
        /// </summary>
        public enum LabelSize
        {
            Custom = 0,
            Avery5168 = 1,
            Avery6579 = 2,
            Avery5165 = 3,
            Avery6871 = 4,
            Brady2x3 = 5,
            Brady295x433 = 6,
            Brady4x6 = 7,
            Label4x6 = 8,
            DuraLabel3x45 = 9,
            DuraLabel4x6 = 10,
            Avery5163 = 11,
            Avery5960 = 12

        }
        public enum LabelType
        {
            Custom = 0,
            Osha = 1,
            Whmis = 2,
            Ghs = 3,
            Dot = 4,
            Brady = 5,
            Avery = 6,
            DuraLabel = 7
        }

        public enum PrinterType
        {
            GenericPrinter = 0,
            Bbp31 = 1,
            Bpb33 = 2,
            DuralabelPro300 = 3,
            DuraLabelToro = 4
        }
    }
}
