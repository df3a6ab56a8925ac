/*
 * Wraps an AutoUpdateService in an Android Binder so that a bound client gets that same service
 * object back.
 */
using Android.OS;

namespace EvveDor.Mobile.SydneyAndroid.Helpers
{
    public class AutoUpdateServiceBinder : Binder
    {
        private AutoUpdateService service;

        public AutoUpdateServiceBinder(AutoUpdateService service)
        {
            this.service = service;
        }

        public AutoUpdateService GetAutoUpdateService()
        {
            return service;
        }
    }
}
