/*
 * Combined label type and size IDs numbered 1 to 23, with no member for 0, so a default value
 * matches no named entry. OSHA, WHMIS and GHS each take five consecutive IDs in the same size
 * order, so for example Osha2x4 is 1, Whmis2x4 is 6 and Ghs2x4 is 11.
 */
namespace EvveDor.Mobile.Interfaces.Documents.Labels
{
    public enum LibraryLabelTypeSizeID
    {
        Osha2x4 = 1,
        Osha35x5 = 2,
        Osha5x8 = 3,
        Osha85x11 = 4,
        Osha125x2375 = 5,
        Whmis2x4 = 6,
        Whmis35x5 = 7,
        Whmis5x8 = 8,
        Whmis85x11 = 9,
        Whmis125x2375 = 10,
        Ghs2x4 = 11,
        Ghs35x5 = 12,
        Ghs5x8 = 13,
        Ghs85x11 = 14,
        Ghs125x2375 = 15,
        Dot5x8 = 16,
        Dot85x11 = 17,
        Brady2x3 = 18,
        Brady295x433 = 19,
        Brady4x6 = 20,
        DuraLabel4x6 = 21,
        DuraLabel3x45 = 22,
        AveryDesignPrint = 23
    }
}
