/*
 * Declares an empty interface with no members for custom label settings.
 */
namespace EvveDor.Mobile.Interfaces.Documents.Labels.CustomSettings
{
    public interface ILabelCustomSettings
    {
    }
}
