/*
 * Declares showing a short text message to the user as a toast.
 */
namespace EvveDor.Mobile.Interfaces
{
    public interface IToast
    {
        void DisplayToast(string message);
    }
}
