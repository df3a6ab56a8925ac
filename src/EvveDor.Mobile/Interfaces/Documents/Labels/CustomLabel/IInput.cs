/*
 * Declares an empty interface; it imposes no members on implementers.
 */
namespace EvveDor.Mobile.Interfaces.Documents.Labels.CustomLabel
{
    public interface IInput
    {
    }
}
