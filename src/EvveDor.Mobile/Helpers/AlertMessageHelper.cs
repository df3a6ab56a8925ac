/*
 * Fetches an in-app alert message once, two minutes after StartTimer is called, and lets that
 * message be dismissed later. StartTimer builds the shared static timer and hooks Get to its
 * Elapsed event. Get asks the alert manager for a message using the stored product version, keeps
 * it in the static MessageAlert, shows the in-app alert and stops the timer. Dismiss reads the
 * same static MessageAlert, so it only acts once a fetch has stored a message.
 */
using System;
using System.Timers;
using EvveDor.Mobile.Models.AlertMessage;
using EvveDor.Mobile.SydneyAndroid;
using EvveDor.Mobile.SydneyAndroid.Activities;

namespace EvveDor.Mobile.Helpers
{
    public class AlertMessageHelper
    {
        public static MobileAlertMessage MessageAlert { get; set; }

        private string ProductVersion { get; set; }

        public static System.Timers.Timer timer;
        /// <summary>
        /// 120000 ms, so Get first runs two minutes after StartTimer.
        /// </summary>
        private const int timerInterval = 120000;

        public AlertMessageHelper(string productVersion)
        {
            ProductVersion = productVersion;
        }



        /// <summary>
        /// Async void, so callers can't await it; any exception from the manager is caught and
        /// discarded.
        /// </summary>
        public static async void Dismiss()
        {
            try
            {
                if (MessageAlert != null)
                {
                    await ApplicationStart.AlertMessageManager.Dismiss(MessageAlert.mobile_message_alert_id);
                }
            }
			catch (Exception) { }
        }

        private async void Get(object source, ElapsedEventArgs e)
        {
            try
            {
                // Ignores a fire that arrives after StopTimer has set the shared timer to null.
                if (timer != null)
                {
                    // Dots become spaces before the version goes to the manager, e.g. "2.1.0"
                    // becomes "2 1 0"; the result is written back, so later passes see no dots.
                    ProductVersion = ProductVersion.Replace(".", " ");
                    if (NavigationDrawerActivity.navigationDrawerActivity.CheckNetworkConnectivity())
                    {
                        MessageAlert = await ApplicationStart.AlertMessageManager.Get(ProductVersion);
                    }
                    // Runs whether or not the network check allowed a fetch, passing null each
                    // time.
                    App.DisplayInAppAlert(null);
                    // Stopping here makes the fetch one-shot; if an earlier step throws, the catch
                    // skips this call and the timer keeps firing every interval.
                    StopTimer();
                }
            }
			catch (Exception) { }
        }

        public void StartTimer()
        {
            timer = new System.Timers.Timer();
            timer.Interval = timerInterval;
            timer.Enabled = true;
            timer.Elapsed += Get;
            timer.Start();

        }

        public static void StopTimer()
        {
            if (timer != null)
            {
                timer.Enabled = false;
                timer.Stop();
                timer.Dispose();
                timer = null;
            }
        }



    }

}
