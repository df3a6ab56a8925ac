/*
 * Aborts each broadcast it receives, so an ordered broadcast stops before reaching lower-priority
 * receivers; it does nothing else.
 */
using Android.Content;

namespace EvveDor.Mobile.SydneyAndroid.Receivers
{
    [BroadcastReceiver(Enabled = true)]
    public class AutoUpdateReceiver : BroadcastReceiver
    {
        public override void OnReceive(Context context, Intent intent)
        {
            InvokeAbortBroadcast();
        }
    }
}
