/*
 * Label stock sizes with explicit IDs 0 to 11. Custom is 0, so it is also the value of an unset
 * LabelSize.
 */
namespace EvveDor.Mobile.Interfaces.Documents.Labels
{
    public enum LabelSize
    {
        Custom = 0,
        Avery5168 = 1,
        Avery6579 = 2,
        Avery5165 = 3,
        Avery6871 = 4,
        Brady2x3 = 5,
        Brady295x433 = 6,
        BradyLabel4x6 = 7,
        Label4x6 = 8,
        DuraLabel3x45 = 9,
        DuraLabel4x6 = 10,
        Avery5163 = 11
    }
}
