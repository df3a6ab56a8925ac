/*
 * Declares an enum with no named members, so values come only from casts.
 */
namespace EvveDor.Mobile.Interfaces.Documents.Labels.Ghs
{
    public enum SignalWordID
    {
    }
}
