/*
 * Holds app-wide static state: the local repositories, shared helpers, and counters of started and
 * resumed activities that the internal lifecycle methods keep up to date. ActivityResumed also
 * records the latest resumed activity. DisplayInAppAlert reads that activity and uses GetPageId to
 * check whether the alert's page matches what is on screen. Once the alert is shown,
 * DialogFragmentHelper is set, and later calls return early until that field is set back to null.
 */
using System;
using Android.App;
using Android.Widget;
using EvveDor.Mobile.Factories.Helpers.Containers;
using EvveDor.Mobile.Helpers;
using EvveDor.Mobile.Managers;
using EvveDor.Mobile.Models.AlertMessage;
using EvveDor.Mobile.Repositories;
using EvveDor.Mobile.Repositories.Container;
using EvveDor.Mobile.Repositories.Documents;
using EvveDor.Mobile.Repositories.Events;
using EvveDor.Mobile.SydneyAndroid.Activities;
using EvveDor.Mobile.SydneyAndroid.Helpers;
using Fragment = AndroidX.Fragment.App.Fragment;

namespace EvveDor.Mobile.SydneyAndroid
{
    /// <summary>
    /// What the whole app shares: the local repositories, the barcode manager, the open dialog,
    /// the current activity and the in-app alert.
    /// </summary>
    public static class App
    {
        public enum ActivityCallers
        {
            Inventory,
            Ebinder,
            ContainerManagement
        }

        #region Repositories

        /// <summary>
        /// Each repository is created once, when App is first touched, and is shared by every
        /// screen; the setter lets a caller put another instance in its place.
        /// </summary>
        public static EventRepository EventRepository { get; set; } = new EventRepository();
        public static DocumentsRepository DocumentsRepository { get; set; } = new DocumentsRepository();
        public static DocumentLocationRepository DocumentLocationRepository { get; set; } = new DocumentLocationRepository();
        public static DownloadOptionsRepository DownloadOptionsRepository { get; set; } = new DownloadOptionsRepository();
        public static LocalNotificationSettingRepository LocalNotificationSettingRepository { get; set; } = new LocalNotificationSettingRepository();
        public static LocationsRepository LocationsRepository { get; set; } = new LocationsRepository();
        public static DocumentBannedIngredientCountRepository DocumentBannedIngredientCountRepository { get; set; } = new DocumentBannedIngredientCountRepository();
        public static DocumentContainerRepository DocumentContainerRepository { get; set; } = new DocumentContainerRepository();
        public static DocumentCustomGroupsRepository DocumentCustomGroupsRepository { get; set; } = new DocumentCustomGroupsRepository();
        public static CustomGroupsRepository CustomGroupsRepository { get; set; } = new CustomGroupsRepository();
        public static DocumentHistoryRepository DocumentHistoryRepository { get; set; } = new DocumentHistoryRepository();
        public static PDFOpenEventRepository PDFOpenEventRepository { get; set; } = new PDFOpenEventRepository();

        #endregion

        #region Shared state

        public static ProcessBarcode BarcodeManager { get; set; }
        public static SearchFilterHelperFactory SearchFilterHelperFactory { get; set; }
        public static DialogFragmentHelper DialogFragmentHelper { get; set; }
        /// <summary>
        /// Once true, DisplayInAppAlert shows nothing more, whatever the alert's dates or page.
        /// </summary>
        public static bool inAppAlertDismissed;
        /// <summary>
        /// ExceptionHandler.ChooseDialog returns no dialog (a toast) for status 426 while this is
        /// true.
        /// </summary>
        public static bool upgradeRequiredVisible;
        public static Activity MyCurrentActivity { get; set; }

        /// <summary>
        /// startedActivities counts activities between start and stop, resumedActivities between
        /// resume and pause. An activity that is started but covered raises only the first count.
        /// </summary>
        private static int startedActivities;
        private static int resumedActivities;

        #endregion

        #region Activity state

        internal static void ActivityStarted() => startedActivities++;

        /// <summary>
        /// Clamped at zero, so a stop without a matching start leaves the count at 0 rather than
        /// -1. The foreground check then stays false instead of being thrown off for later starts.
        /// </summary>
        internal static void ActivityStopped() => startedActivities = Math.Max(0, startedActivities - 1);

        internal static void ActivityResumed(Activity activity)
        {
            // Not cleared on pause, so after the last pause this still refers to the activity that
            // was resumed last.
            MyCurrentActivity = activity;
            resumedActivities++;
        }

        /// <summary>
        /// Clamped at zero like ActivityStopped.
        /// </summary>
        internal static void ActivityPaused() => resumedActivities = Math.Max(0, resumedActivities - 1);

        /// <summary>An activity of the app is started (it may be covered).</summary>
        public static bool IsApplicationInforeground() => startedActivities > 0;

        /// <summary>An activity of the app is in front of the user.</summary>
        public static bool IsApplicationVisible() => resumedActivities > 0;

        #endregion

        /// <summary>
        /// The page of the in-app alert the activity shows (for the drawer: the page in its content frame).
        /// </summary>
        public static MobileAlertMessage.MobilePageId GetPageId(Activity activity)
        {
            // The drawer shows its pages as fragments, so the page is the fragment in
            // content_frame, not the activity itself. An empty frame gives a null name and falls
            // to None.
            if (activity is NavigationDrawerActivity drawer)
            {
                Fragment page = drawer.SupportFragmentManager.FindFragmentById(Resource.Id.content_frame);
                // Matched by the class's simple name, so a renamed fragment class maps to None.
                switch (page?.GetType().Name)
                {
                    case "EbinderFragment": return MobileAlertMessage.MobilePageId.Ebinder;
                    case "SettingsFragment": return MobileAlertMessage.MobilePageId.Settings;
                    case "HelpFragment": return MobileAlertMessage.MobilePageId.Help;
                    case "FeedbackFragment": return MobileAlertMessage.MobilePageId.Feedback;
                    case "ContainerManagementFragment": return MobileAlertMessage.MobilePageId.Containers;
                    default: return MobileAlertMessage.MobilePageId.None;
                }
            }

            // A null activity gives a null name and falls through to None.
            switch (activity?.GetType().Name)
            {
                case "HomeActivity": return MobileAlertMessage.MobilePageId.Home;
                case "LoginActivity": return MobileAlertMessage.MobilePageId.LoginUsernamePassword;
                case "CompanyLinkActivity": return MobileAlertMessage.MobilePageId.LoginCompanyLink;
                case "TermsOfUseActivity": return MobileAlertMessage.MobilePageId.TermsOfUse;
                case "PrivacyPolicyActivity": return MobileAlertMessage.MobilePageId.PrivacyPolicy;
                case "TutorialActivity": return MobileAlertMessage.MobilePageId.Tutorials;
                case "ProductSummaryActivity": return MobileAlertMessage.MobilePageId.Productsummary;
                case "ScanResultsHistoryActivity": return MobileAlertMessage.MobilePageId.ScanHistory;
                case "BarcodeSearchActivity": return MobileAlertMessage.MobilePageId.Manualbarcodesearch;
                case "ContainerDetailsActivity": return MobileAlertMessage.MobilePageId.ContainerDetails;
                case "EditViewContainerActivity": return MobileAlertMessage.MobilePageId.EditContainer;
                case "ModifyContainerActivity": return MobileAlertMessage.MobilePageId.AddContainer;
                case "ContainerMoveActivity": return MobileAlertMessage.MobilePageId.MoveContainer;
                default: return MobileAlertMessage.MobilePageId.None;
            }
        }

        /// <summary>
        /// Shows the in-app alert (dialog 32) on the current activity when there is one for its page,
        /// it is active and dated for today, and the user has not dismissed it.
        /// </summary>
        public static void DisplayInAppAlert(object sender)
        {
            var alert = AlertMessageHelper.MessageAlert;
            // Returns when there is no alert, it is inactive, the user dismissed it, or a dialog
            // helper is already set.
            if (alert == null || !alert.status || inAppAlertDismissed || DialogFragmentHelper != null)
                return;

            var now = DateTime.UtcNow;
            // Both bounds are compared with UtcNow, and a missing bound leaves that side open. For
            // example, with no start and an end one day ago, the second test is true and nothing
            // is shown.
            if ((alert.start_date.HasValue && alert.start_date.Value > now) || (alert.end_date.HasValue && alert.end_date.Value < now))
                return;

            // Only a BaseActivity gets the alert; SupportFragmentManager is taken from it below.
            if (!(MyCurrentActivity is BaseActivity activity))
                return;

            // An alert whose page is None shows on any page; otherwise only where GetPageId
            // matches.
            if (alert.page_id != MobileAlertMessage.MobilePageId.None && alert.page_id != GetPageId(activity))
                return;

            // The dialog is built and shown on the UI thread of the current activity.
            activity.RunOnUiThread(() =>
            {
                DialogFragmentHelper = new DialogFragmentHelper(activity) { DialogID = 32 };
                DialogFragmentHelper.Show(activity.SupportFragmentManager, null);
            });
        }

        /// <summary>
        /// Search boxes show their hint in the app's hint colour.
        /// </summary>
        public static void SetColorFilter(EditText editText)
        {
            // A null field is ignored.
            editText?.SetHintTextColor(EvveDor.Mobile.Resources.Color.SearchHintColor);
        }
    }
}
