using Android.App;
using Android.Content;
using Android.OS;
using EvveDor.Mobile.SydneyAndroid.Activities;

namespace EvveDor.Mobile.SydneyAndroid.Helpers
{
    /// <summary>
    /// Started by the 2-hourly alarm: brings the documents saved on the device up to date.
    /// </summary>
    [Service]
    public class AutoUpdateService : Service
    {
        public override IBinder OnBind(Intent intent)
        {
            return new AutoUpdateServiceBinder(this);
        }

        public override StartCommandResult OnStartCommand(Intent intent, StartCommandFlags flags, int startId)
        {
            var activity = NavigationDrawerActivity.navigationDrawerActivity;
            if (activity != null)
            {
                new AutoUpdate(activity).DoAutoUpdate(this);
            }

            return StartCommandResult.NotSticky;
        }
    }
}
