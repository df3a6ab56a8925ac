using System.Collections.Generic;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using AndroidX.Core.App;
using EvveDor.Mobile.SydneyAndroid.Activities;

namespace EvveDor.Mobile.SydneyAndroid.Helpers
{
    /// <summary>
    /// Local notifications about saving and removing eBinder documents, shown when the user has
    /// not turned them off (LocalNotificationSettingRepository). A tap opens the eBinder screen.
    /// </summary>
    public class MyLocalNotification
    {
        /// <summary>
        /// Each notification gets its own id from 1000 upward (1000, 1001, …); the counter is
        /// static, so it is shared by every instance.
        /// </summary>
        const int NotificationId = 1000;
        static int notificationCount;

        BaseActivity MyContext { get; set; }

        public MyLocalNotification(BaseActivity context)
        {
            MyContext = context;
        }

        public void ShowNotification(string title, string text)
        {
            ShowNotification(title, text, null, false, false);
        }

        /// <summary>
        /// The failure notification carries the names of the documents not saved; NavigationDrawerActivity
        /// lists them (dialog 25) when it is opened from the notification.
        /// </summary>
        public async void ShowNotification(string title, string text, List<string> products, bool noConnectivity, bool noStorageSpace)
        {
            // async void, so callers cannot await this, and notifications the user has turned off
            // are dropped silently.
            if (!await NotificationsEnabled())
                return;

            var intent = new Intent(MyContext, typeof(NavigationDrawerActivity));
            intent.SetFlags(ActivityFlags.ClearTop);

            // Only a failure notification with at least one document name carries the list extras;
            // a plain one just opens the screen.
            if (products != null && products.Count > 0)
            {
                intent.PutStringArrayListExtra("incompletedownloads", products);
                intent.PutExtra("IsLocationNotificationActive", true);
                intent.PutExtra("noconnectivity", noConnectivity);
                intent.PutExtra("nostorageSpace", noStorageSpace);
            }

            // The id is also the PendingIntent request code. A shared code would make
            // CancelCurrent cancel the intent of an earlier notification still on screen.
            var id = NotificationId + notificationCount++;
            var pendingIntent = PendingIntent.GetActivity(MyContext, id, intent, PendingIntentFlags.CancelCurrent);

            var builder = new NotificationCompat.Builder(MyContext)
                .SetAutoCancel(true)
                .SetContentIntent(pendingIntent)
                .SetContentTitle(title)
                .SetContentText(text)
                .SetSmallIcon(Resource.Drawable.ic_notification);

            NotificationManagerCompat.From(MyContext).Notify(id, builder.Build());
        }

        async Task<bool> NotificationsEnabled()
        {
            // With no settings repository, notifications are shown.
            if (App.LocalNotificationSettingRepository == null)
                return true;

            return await App.LocalNotificationSettingRepository.GetNotificationSettingAsync(MyContext.CUID);
        }
    }
}
