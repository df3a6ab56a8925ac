/*
 * Printer kinds numbered implicitly from 0, so GenericPrinter is 0 and DuraLabelToro is 4.
 */
namespace EvveDor.Mobile.Interfaces.Documents.Labels
{
    public enum PrinterType
    {
        GenericPrinter = 0,
        Bbp31,
        Bpb33,
        DuralabelPro300,
        DuraLabelToro
    }
}
