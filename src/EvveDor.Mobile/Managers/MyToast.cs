/*
 * Passes a toast message to the IToast given to the constructor, unchanged and unchecked.
 */
using EvveDor.Mobile.Interfaces;

namespace EvveDor.Mobile.Managers
{
    public class MyToast
    {
        private readonly IToast _Toast;

        public MyToast(IToast toast)
        {
            _Toast = toast;
        }

        public void DisplayToast(string message)
        {
            _Toast.DisplayToast(message);
        }
    }
}
