/*
 * Declares an empty interface; implementers take on no members at all.
 */
namespace EvveDor.Mobile.Interfaces.Documents.Labels.Ghs
{
    public interface ILabelGhs
    {
    }
}
