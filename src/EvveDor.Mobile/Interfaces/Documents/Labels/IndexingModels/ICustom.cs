/*
 * Declares an empty interface with no members to implement.
 */
namespace EvveDor.Mobile.Interfaces.Documents.Labels.IndexingModels
{
    public interface ICustom
    {
    }
}
