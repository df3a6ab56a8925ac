using System.Linq;
using Android.App;
using Android.Content.PM;

namespace EvveDor.Mobile.SydneyAndroid.Helpers
{
    /// <summary>
    /// Run-time permission requests.
    /// </summary>
    public static class PlatformChecks
    {
        /// <summary>
        /// Asks for the permissions not granted yet; the answer comes to the activity's OnRequestPermissionsResult.
        /// Returns true when a request was made (the caller waits for the answer).
        /// </summary>
        public static bool RequestPermissions(Activity activity, string[] permissions, int requestCode)
        {
            var missing = permissions.Where(p => activity.CheckSelfPermission(p) != Permission.Granted).ToArray();
            if (missing.Length == 0)
                return false;

            activity.RequestPermissions(missing, requestCode);
            return true;
        }
    }
}
