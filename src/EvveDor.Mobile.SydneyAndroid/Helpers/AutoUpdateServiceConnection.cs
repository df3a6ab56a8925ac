/*
 * Handles the bind callbacks for the auto-update service and records the outcome on the given
 * NavigationDrawerActivity by setting its Binder and isBound.
 */
using Android.Content;
using Android.OS;
using EvveDor.Mobile.SydneyAndroid.Activities;

namespace EvveDor.Mobile.SydneyAndroid.Helpers
{
    public class AutoUpdateServiceConnection : Java.Lang.Object, IServiceConnection
    {
        private NavigationDrawerActivity MyContext { get; set; }

        public AutoUpdateServiceConnection(NavigationDrawerActivity activity)
        {
            MyContext = activity;
        }

        public void OnServiceConnected(ComponentName name, IBinder service)
        {
            // A binder of any other type is ignored, so isBound and Binder keep their previous
            // values.
            if (service is AutoUpdateServiceBinder binder)
            {
                MyContext.Binder = binder;
                MyContext.isBound = true;
            }
        }

        public void OnServiceDisconnected(ComponentName name)
        {
            // Only the flag is cleared; the old Binder reference stays on the activity.
            MyContext.isBound = false;
        }
    }
}
