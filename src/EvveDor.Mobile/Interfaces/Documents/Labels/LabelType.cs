/*
 * Label kinds with explicit IDs 0 to 7. Custom is 0, so it is also the value of an unset
 * LabelType.
 */
namespace EvveDor.Mobile.Interfaces.Documents.Labels
{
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
}
