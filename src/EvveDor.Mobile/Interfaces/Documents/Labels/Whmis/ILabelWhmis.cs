/*
 * Declares an empty interface; implementers gain no required members.
 */
namespace EvveDor.Mobile.Interfaces.Documents.Labels.Whmis
{
    public interface ILabelWhmis
    {
    }
}
