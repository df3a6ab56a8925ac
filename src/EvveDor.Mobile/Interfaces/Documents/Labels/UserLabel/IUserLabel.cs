/*
 * Declares an empty interface with no members for user labels.
 */
namespace EvveDor.Mobile.Interfaces.Documents.Labels.UserLabel
{
    public interface IUserLabel
    {
    }
}
