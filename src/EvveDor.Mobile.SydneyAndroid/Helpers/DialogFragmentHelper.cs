/*
 * Builds and handles the app's alert dialogs. A caller sets DialogID, plus whichever owner
 * properties that id needs (activities, fragments, adapters, messages), and then shows the
 * fragment; OnCreateDialog switches on DialogID and assembles an AlertDialog through the shared
 * Builder. Button callbacks do one of three things: close the dialog, forward to a method on the
 * owning screen, or run local handlers for logout, account lock, password reset, filter selection
 * and store navigation. The logout paths clear static managers held on ApplicationStart and App,
 * stop the auto-update service and receiver, and restart HomeActivity in a cleared task. OnStart
 * recolours the buttons of the three delete/remove confirmations once the dialog has been shown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Text;
using Android.Views;
using Android.Widget;
using AndroidX.Fragment.App;
using AndroidX.RecyclerView.Widget;
using EvveDor.Mobile.Helpers;
using EvveDor.Mobile.Models;
using EvveDor.Mobile.Models.AlertMessage;
using EvveDor.Mobile.Models.ApprovalWorkFlow;
using EvveDor.Mobile.Models.Containers;
using EvveDor.Mobile.Models.Documents;
using EvveDor.Mobile.Models.Scan;
using EvveDor.Mobile.Resources;
using EvveDor.Mobile.SydneyAndroid.Activities;
using EvveDor.Mobile.SydneyAndroid.Activities.ApprovalWorkFlow;
using EvveDor.Mobile.SydneyAndroid.Activities.ContainerManagement.Collections;
using EvveDor.Mobile.SydneyAndroid.Activities.ContainerManagement.Containers;
using EvveDor.Mobile.SydneyAndroid.Activities.Ebinder;
using EvveDor.Mobile.SydneyAndroid.Activities.Ebinder.Summary.Inventory.Container;
using EvveDor.Mobile.SydneyAndroid.Activities.Scan;
using EvveDor.Mobile.SydneyAndroid.Adapters;
using EvveDor.Mobile.SydneyAndroid.Adapters.ApprovalWorkflow;
using EvveDor.Mobile.SydneyAndroid.Adapters.DraraNiaSearch;
using EvveDor.Mobile.SydneyAndroid.Fragments;
using EvveDor.Mobile.SydneyAndroid.Fragments.ContainerManagement;
using EvveDor.Mobile.WebServices;

namespace EvveDor.Mobile.SydneyAndroid.Helpers
{
    /// <summary>
    /// The content is chosen entirely by DialogID when the dialog is created. Only the BaseActivity
    /// constructor sets MyContext, which most cases and handlers dereference, so dialogs built
    /// through the other two constructors have no context to work with.
    /// </summary>
    public class DialogFragmentHelper : AndroidX.Fragment.App.DialogFragment
    {
        /// <summary>Dialog ids SettingsFragment names.</summary>
        public enum DialogIDs
        {
            /// <summary>
            /// Must equal the case label in OnCreateDialog. 15 builds the delete-saved-content
            /// confirmation, whose Yes button calls SettingsFragment.DeleteSavedContent, so
            /// SettingsFragment has to be set before the dialog is shown.
            /// </summary>
            CLEAR_DATA = 15,
            /// <summary>
            /// 16 builds the log-out confirmation, whose positive button runs Logout.
            /// </summary>
            LOGOUT = 16
        }

        /// <summary>Dialog ids the EvveDor Search screens name.</summary>
        public enum DialogEnum
        {
            /// <summary>
            /// Values select OnCreateDialog cases. 33 is the search sort-by list built from
            /// EvveDorSearchSortByItem. Cases 33, 34 and 35 all read
            /// EvveDorSearchFilterAdapter.EvveDorSearchCardFragment, so that adapter must be
            /// assigned first.
            /// </summary>
            EvveDorSearchSortBy = 33,
            /// <summary>
            /// 34 builds the revision-date filter list from RevisionDateItems and retitles the
            /// shared sort layout.
            /// </summary>
            EvveDorSearchRevisionDateFilter = 34,
            /// <summary>
            /// 35 builds the regulatory-format filter list from RegulatoryFormatItems in the same
            /// shared layout.
            /// </summary>
            EvveDorSearchRegulatoryFormatFilter = 35,
            /// <summary>
            /// 42 builds a single-button notice that the document sits in a location the user
            /// cannot access.
            /// </summary>
            AccessToTrainedDocumentRevoked = 42
        }

        /// <summary>
        /// Assigned only while case 17 builds its view, and read by GetSelectedStatus. In any other
        /// dialog these fields stay unassigned.
        /// </summary>
        private RadioButton all;
        private RadioButton active;
        private RadioButton inActive;

        /// <summary>
        /// Owner for case 30. It is checked before ModifyContainerActivity, so when both are set,
        /// this one receives the new container type.
        /// </summary>
        public ModifyContainerActivity AddEditContainerActivity { get; set; }
        /// <summary>
        /// Created anew on each OnCreateDialog call. The return after the switch also calls Create
        /// on it, so if a case throws part-way, the dialog carries whatever was set before the
        /// exception.
        /// </summary>
        public AlertDialog.Builder Builder { get; set; }
        /// <summary>
        /// Owner for case 29, whose Delete button calls its DeleteContainer.
        /// </summary>
        public EditViewContainerActivity ContainerDetailsActivity { get; set; }
        /// <summary>
        /// Owner for case 45. Without it, the collection dialog shows only a Cancel button and no
        /// message.
        /// </summary>
        public CollectionsActivity CollectionsActivity { get; set; }
        /// <summary>
        /// Used by case 30 as the second choice after AddEditContainerActivity, and by case 47 for
        /// both its Create and Cancel buttons.
        /// </summary>
        public ModifyContainerActivity ModifyContainerActivity { get; set; }
        /// <summary>
        /// First owner checked by case 44. When set, the multi-container wording is used only if
        /// its adapter is in checkbox mode.
        /// </summary>
        public ContainerManagementFragment ContainerManagementFragment { get; set; }
        /// <summary>
        /// Second owner checked by case 44. Its selected scan results decide between the singular
        /// and plural delete messages.
        /// </summary>
        public ScanResultsHistoryActivity ScanResultsHistoryActivity { get; set; }
        /// <summary>
        /// Third owner checked by case 44, and the only owner case 46 uses for removing containers
        /// from a collection.
        /// </summary>
        public CollectionActivity CollectionActivity { get; set; }
        /// <summary>
        /// Last owner checked by case 44. It always gets the single-container message.
        /// </summary>
        public EditViewContainerActivity EditViewContainerActivity { get; set; }
        /// <summary>
        /// Text shown as the body of case 36.
        /// </summary>
        public string ChangePasswordErrorMessage { get; set; }
        /// <summary>
        /// Read by case 37 to decide which password rule lines are visible.
        /// </summary>
        public List<PasswordHelper.PasswordErrorCode> ChangePasswordErrorCodes { get; set; }
        /// <summary>
        /// Selects the switch branch in OnCreateDialog, and in OnStart picks the confirmations
        /// whose buttons are recoloured.
        /// </summary>
        public int DialogID { get; set; }
        /// <summary>
        /// Body for case 4, which falls back to a generic message when this is null or empty. Case
        /// 5 calls Contains on it, so it must be non-null for that id.
        /// </summary>
        public string DialogMessage { get; set; }
        /// <summary>
        /// Passed to the group, location and sort-by adapters in cases 18, 19 and 31. Its
        /// EbinderFragment runs the searches in the filter handlers.
        /// </summary>
        public EbinderCardsFragment EbinderCardsFragment { get; set; }
        /// <summary>
        /// Provides the button handlers for cases 21 to 24.
        /// </summary>
        public EbinderFragment EbinderFragment { get; set; }
        /// <summary>
        /// Shared with the adapters in cases 17, 18, 19 and 31. GetSelectedStatus writes the chosen
        /// status label through its view holder.
        /// </summary>
        public EbinderFilterAdapter EbinderFilterAdapter { get; set; }
        /// <summary>
        /// Used by case 20 when ProductSummary is false.
        /// </summary>
        public EbinderAdapter EbinderAdapter { get; set; }
        /// <summary>
        /// Replaced with a new instance in the error paths. UpdatePassword passes web failures to
        /// it.
        /// </summary>
        private ExceptionHandler ExceptionHandler { get; set; }
        /// <summary>
        /// Filter row that GetSelectedGroup makes visible after a selection.
        /// </summary>
        public RelativeLayout GroupsFilter { get; set; }
        /// <summary>
        /// Filter row that GetSelectedStatus makes visible.
        /// </summary>
        public RelativeLayout LocationStatusFilter { get; set; }
        /// <summary>
        /// Filter row that GetSelectedLocation makes visible.
        /// </summary>
        public RelativeLayout LocationFilter { get; set; }

        /// <summary>
        /// Activity used for inflating layouts, building the AlertDialog, toasts, intents and
        /// session data.
        /// </summary>
        private BaseActivity MyContext { get; set; }
        /// <summary>
        /// Created anew for each Logout call so that the session-end request can be made.
        /// </summary>
        private UserService MyUserService { get; set; }
        /// <summary>
        /// Stops endless recursion between ForceLogout and StopAutoUpdateService. If stopping the
        /// service throws during ForceLogout, the nested StopAutoUpdateService sees the flag
        /// already set, skips a second ForceLogout and only finishes the activity.
        /// </summary>
        private bool forcingLogoutAfterStopFailure;

        /// <summary>
        /// Starts as an empty list, so case 25 hands the list adapter an empty collection rather
        /// than null when the caller sets nothing.
        /// </summary>
        public List<string> InCompleteDownloadProducts { get; set; } = new List<string>();
        /// <summary>
        /// Source of the card fragment and filter state for cases 33 to 35 and for the
        /// revision-date and regulatory-format item builders.
        /// </summary>
        public EvveDorSearchFilterAdapter EvveDorSearchFilterAdapter { get; set; }
        /// <summary>
        /// Created inside UpdatePassword just before the reset request.
        /// </summary>
        private PasswordService PasswordService { get; set; }
        /// <summary>
        /// In case 20, true routes the OK button to the static ProductSummaryActivity instance, and
        /// false routes it to EbinderAdapter.
        /// </summary>
        public bool ProductSummary { get; set; }
        /// <summary>
        /// Supplies the delete handler for case 15.
        /// </summary>
        public SettingsFragment SettingsFragment { get; set; }
        /// <summary>
        /// Passed to the multiple-choice adapter in case 40.
        /// </summary>
        public SubmissionQuestionsActivity SubmissionQuestionsActivity { get; set; }
        /// <summary>
        /// Options listed by case 40. At most one may have selected set, because SingleOrDefault
        /// throws when more than one matches.
        /// </summary>
        public List<QuestionOption> MultipleChoiceOptions { get; set; }
        // Username
        private EditText UpdatePasswordUsername { get; set; }

        /// <summary>
        /// Leaves MyContext unset.
        /// </summary>
        public DialogFragmentHelper()
        {
        }

        /// <summary>
        /// Constructor the Xamarin.Android runtime uses when it wraps an existing Java-side
        /// instance, for example after the fragment is recreated. MyContext is not restored.
        /// </summary>
        public DialogFragmentHelper(IntPtr h, Android.Runtime.JniHandleOwnership jho) : base(h, jho)
        {
        }

        /// <summary>
        /// The constructor callers should use, because the context it stores is needed to build
        /// every dialog.
        /// </summary>
        public DialogFragmentHelper(BaseActivity context)
        {
            MyContext = context;
        }

        /// <summary>
        /// Positive handler for case 5, and for case 39 when credentials exist. It tears the
        /// session down only when both the API id and key are present; with either missing, it just
        /// closes the dialog.
        /// </summary>
        private void AccountLocked(object sender, DialogClickEventArgs e)
        {
            // The order matters: auth properties are deleted and the auto-update service stopped
            // before the shared managers are cleared and the home screen starts.
            if (!String.IsNullOrEmpty(MyContext.APIID) && !String.IsNullOrEmpty(MyContext.APIKEY))
            {
                MyContext.DeleteAuthProperties();
                StopAutoUpdateService();
                ApplicationStart.ScanHistoryManager = null;
                ApplicationStart.BarcodePropertiesManager = null;
                App.BarcodeManager = null;

                // Uses the fragment's own StartActivity rather than MyContext's, and finishes the
                // current activity so the user cannot go back into the locked session.
                Intent intent = new Intent(MyContext, typeof(HomeActivity));
                StartActivity(intent);
                MyContext.Finish();
            }

            // Runs whether or not the teardown happened.
            CloseMyDialog();
        }

        /// <summary>
        /// Shared negative handler for most dialogs. It only closes this fragment.
        /// </summary>
        public void CancelClicked(object sender, DialogClickEventArgs e)
        {
            CloseMyDialog();
        }

        /// <summary>
        /// Closes the fragment and clears the global App.DialogFragmentHelper reference so the next
        /// dialog can be registered there. Any exception during dismissal is ignored.
        /// </summary>
        public void CloseMyDialog()
        {
            try
            {
                if (this != null)
                {
                    // Dismiss and Dispose run only while the fragment is not hidden. The global
                    // reference is cleared either way.
                    if (!IsHidden)
                    {
                        Dismiss();
                        Dispose();
                    }
                }
                // Reset regardless of whether this instance is the one stored there.
                if (App.DialogFragmentHelper != null)
                {
                    App.DialogFragmentHelper = null;
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Positive handler for case 26. Users without the container Access permission are sent to
        /// the scan history screen, and users with it open EditViewContainerActivity.
        /// </summary>
        private async void CheckContainerAccess(object sender, DialogClickEventArgs e)
        {
            // The permission check is built from the current user's role permissions, so
            // CurrentUser and its UserRole must be loaded.
            Permissions.Indexing.Container userPermissions = new Permissions.Indexing.Container(MyContext.CurrentUser.UserRole.permissions);
            if (!userPermissions.Access)
            {
                try
                {
                    List<ScanResult> scanResults = new List<ScanResult>();
                    // The dialog is closed only after this await completes. If ScanHistoryManager
                    // has been cleared by a logout path, the null access throws inside the try and
                    // ends in the toast.
                    scanResults = await ApplicationStart.ScanHistoryManager.GetHistory(MyContext.CUID);

                    MyContext.OpenScanHistoryScreen(scanResults, ScanResultsHistoryActivity.Caller.ScanHistory, false, false, null, null, 0, false);
                }
                catch (Exception)
                {
                    // The toast is posted to the UI thread because the continuation after the
                    // await may not resume there.
                    MyContext.RunOnUiThread(() =>
                    {
                        Toast.MakeText(MyContext, "Something went wrong. Please try again.", ToastLength.Long).Show();
                    });
                }
            }
            else
            {
                Intent intent = new Intent(MyContext, typeof(EditViewContainerActivity));
                StartActivity(intent);
            }
            // Runs after either branch, including after a failed history load.
            CloseMyDialog();
        }

        /// <summary>
        /// Generic OK handler. It clears the flag that case 11 sets when it builds the upgrade
        /// notice, then closes the dialog.
        /// </summary>
        private void OkClicked(object sender, DialogClickEventArgs e)
        {
            if (App.upgradeRequiredVisible)
            {
                App.upgradeRequiredVisible = false;
            }

            CloseMyDialog();
        }

        private void DeleteSavedContent(object sender, DialogClickEventArgs e)
        {
        }

        /// <summary>
        /// Local-only logout with no server call. It is used when the session-end request fails
        /// with a WebException and when stopping the auto-update service throws. It resets every
        /// shared manager, including ContainerManager, and static activity state.
        /// </summary>
        public void ForceLogout(BaseActivity activity)
        {
            ApplicationStart.ScanHistoryManager = null;
            ApplicationStart.BarcodePropertiesManager = null;
            App.BarcodeManager = null;
            ApplicationStart.ContainerManager = null;
            // Stopping the service may re-enter ForceLogout through StopAutoUpdateService's error
            // path; forcingLogoutAfterStopFailure limits that to one nested call.
            this.StopAutoUpdateService();
            MyContext.SetStaticToNull();
            AlertMessageHelper.StopTimer();

            // The home screen is started before the current activity finishes, so the app is never
            // left without a foreground activity.
            Intent intent = new Intent(MyContext, typeof(HomeActivity));

            // Clear all activitys on the back stack
            intent.SetFlags(ActivityFlags.ClearTask | ActivityFlags.NewTask);
            MyContext.StartActivity(intent);

            // The dialog is closed before the progress bar is hidden and the activity finished, so
            // the fragment is dismissed while its host still exists.
            CloseMyDialog();
            MyContext.ShowProgressbar(false);
            MyContext.Finish();
        }

        /// <summary>
        /// Positive handler for cases 16 and 38. A missing connection stops it with a toast before
        /// anything is cleared. Otherwise local auth is deleted and the server session ended; a
        /// WebException switches to ForceLogout, and success runs the same teardown inline.
        /// </summary>
        private async void Logout(object sender, DialogClickEventArgs e)
        {
            if (!MyContext.CheckNetworkConnectivity())
            {
                Toast.MakeText(MyContext, "No Internet Connection", ToastLength.Short).Show();
                return;
            }

            MyContext.ShowProgressbar(true, "", "");
            MyUserService = new UserService();

            try
            {
                MyContext.DeleteAuthProperties();
                // Resets the saved eBinder sort to product name ascending, so the next login
                // starts from the default ordering.
                MyContext.SaveEbinderSortBy(SearchParameters.SortField.ProductDisplayNameAsc);
                // The API id and key are read from MyContext after DeleteAuthProperties has run.
                await MyUserService.EndUserSession(MyContext.APIID, MyContext.APIKEY);
            }
            catch (System.Net.WebException)
            {
                ExceptionHandler = new ExceptionHandler();
                // ForceLogout already closes the dialog and finishes the activity, so the method
                // returns without repeating the teardown below.
                ForceLogout(MyContext);
                MyContext.ShowProgressbar(false);

                return;
            }

            // Same teardown as ForceLogout, except that here the dialog is closed last.
            this.StopAutoUpdateService();
            MyContext.SetStaticToNull();
            ApplicationStart.ScanHistoryManager = null;
            ApplicationStart.BarcodePropertiesManager = null;
            App.BarcodeManager = null;
            ApplicationStart.ContainerManager = null;
            AlertMessageHelper.StopTimer();

            Intent intent = new Intent(MyContext, typeof(HomeActivity));

            // Clear all activitys on the back stack
            intent.SetFlags(ActivityFlags.ClearTask | ActivityFlags.NewTask);
            MyContext.StartActivity(intent);

            MyContext.ShowProgressbar(false);
            MyContext.Finish();

            // The tracking event is started without awaiting it, so a slow or failing save does
            // not hold up the navigation that has already begun.
            App.EventRepository.SaveEventAsync(new EventTracker() { datetime = DateTime.UtcNow, Online = MyContext.CheckNetworkConnectivity(), PageId = 2, TrackingEventId = 26 });

            CloseMyDialog();
        }

        /// <summary>
        /// Positive handler for case 17. The checked radio button decides the label shown in the
        /// location-status filter row: " All" for the first, " In Use" for the second and " Not in
        /// Use" for the third. If none is checked, the label is left as it was.
        /// </summary>
        private async void GetSelectedStatus(object sender, DialogClickEventArgs e)
        {
            LocationStatusFilter.Visibility = ViewStates.Visible;

            if (all.Checked)
            {
                EbinderFilterAdapter.EbinderFilterViewHolder.SelectedLocationStatus.Text = " All";
            }

            if (active.Checked)
            {
                EbinderFilterAdapter.EbinderFilterViewHolder.SelectedLocationStatus.Text = " In Use";
            }

            if (inActive.Checked)
            {
                EbinderFilterAdapter.EbinderFilterViewHolder.SelectedLocationStatus.Text = " Not in Use";
            }

            // The dialog closes before the search starts, so it disappears while the search runs.
            CloseMyDialog();
            
            // Re-runs the search with the current search-bar text, so the updated filter state
            // applies to it.
            await EbinderCardsFragment.EbinderFragment.Search(
                EbinderCardsFragment.EbinderFragment.SearchBar.Text,
                false
            );
        }

        /// <summary>
        /// Positive handler for case 19. It reads no selection itself; it shows the group filter
        /// row and re-runs the search with the current search-bar text.
        /// </summary>
        private async void GetSelectedGroup(object sender, DialogClickEventArgs e)
        {
            GroupsFilter.Visibility = ViewStates.Visible;
            
            await EbinderCardsFragment.EbinderFragment.Search(
                EbinderCardsFragment.EbinderFragment.SearchBar.Text, 
                false);

            // Closed only after the search completes, unlike GetSelectedStatus, so the dialog
            // stays on screen during the search.
            CloseMyDialog();
        }

        /// <summary>
        /// Positive handler for case 18. It follows the same pattern as GetSelectedGroup, using the
        /// location filter row.
        /// </summary>
        private async void GetSelectedLocation(object sender, DialogClickEventArgs e)
        {
            LocationFilter.Visibility = ViewStates.Visible;

            await EbinderCardsFragment.EbinderFragment.Search(
                EbinderCardsFragment.EbinderFragment.SearchBar.Text,
                false);

            CloseMyDialog();
        }

        /// <summary>
        /// Negative handler for the upgrade notice (case 11). It opens this app's store listing by
        /// package name.
        /// </summary>
        private void OpenGooglePlay(object sender, DialogClickEventArgs e)
        {
            string appPackageName = MyContext.PackageName; // getPackageName() from Context or Activity object

            Android.Content.PM.PackageManager packageManager = MyContext.PackageManager;
            Intent launchIntent = packageManager.GetLaunchIntentForPackage(appPackageName);

            try
            {
                // The market: scheme needs a store app to handle it. Without one, StartActivity
                // throws ActivityNotFoundException and the web listing is opened instead.
                MyContext.StartActivity((new Intent(Intent.ActionView, Android.Net.Uri.Parse("market://details?id=" + appPackageName))));
            }
            catch (ActivityNotFoundException)
            {
                MyContext.StartActivity((new Intent(Intent.ActionView, Android.Net.Uri.Parse("https://play.google.com/store/apps/details?id=" + appPackageName))));
            }

            // Runs after either launch. The upgradeRequiredVisible flag set by case 11 is not
            // cleared on this path.
            CloseMyDialog();
        }

        /// <summary>
        /// Stops the periodic update work. The service and its alarm are stopped only when a
        /// service intent is recorded, and the receiver is unregistered only when one is held.
        /// </summary>
        private void StopAutoUpdateService()
        {
            try
            {
                if (MyContext.AutoUpdateServiceIntent != null)
                {
                    MyContext.StopService(MyContext.AutoUpdateServiceIntent);
                    MyContext.StopAutoUpdateAlarm();
                }

                if (MyContext.AutoUpdateReceiver != null)
                {
                    // Android throws when unregistering a receiver that is not registered; that
                    // lands in the catch below.
                    MyContext.UnregisterReceiver(MyContext.AutoUpdateReceiver);
                }
            }
            catch (Exception)
            {
                ExceptionHandler = new ExceptionHandler();
                // The first failure forces a local logout. A failure raised again during that
                // logout skips the nested ForceLogout and only finishes the activity.
                if (!forcingLogoutAfterStopFailure)
                {
                    forcingLogoutAfterStopFailure = true;
                    ForceLogout(MyContext);
                    forcingLogoutAfterStopFailure = false;
                }
                MyContext.Finish();
            }
        }

        /// <summary>
        /// Positive handler for case 1. It needs a connection and a non-empty username field;
        /// either failure shows a toast and returns with the dialog still open.
        /// </summary>
        public async void UpdatePassword(object sender, DialogClickEventArgs e)
        {
            if (!MyContext.CheckNetworkConnectivity())
            {
                Toast.MakeText(MyContext, "No Internet Connection", ToastLength.Long).Show();
                return;
            }

            // The length is checked before trimming, so a username made only of spaces passes and
            // is sent as an empty string.
            if (UpdatePasswordUsername.Text.Length == 0)
            {
                Toast.MakeText(MyContext, "Username Field cannot be empty.", ToastLength.Long).Show();
                return;
            }

            MyContext.ShowProgressbar(true);

            try
            {
                PasswordService = new PasswordService();

                // Only the trimmed username is sent. The service receives no password.
                await PasswordService.RequestPasswordReset(UpdatePasswordUsername.Text.Trim());

                Toast.MakeText(MyContext, "Update Password request sent.", ToastLength.Long).Show();
            }
            catch (System.Net.WebException ex)
            {
                ExceptionHandler = new ExceptionHandler();
                ExceptionHandler.HandleException(MyContext, ex);
            }
            catch (Exception)
            {
                Toast.MakeText(MyContext, "Something went wrong. Please try again.", ToastLength.Long).Show();
            }
            // Runs after success and after a handled failure, closing the dialog and then hiding
            // the progress bar.
            CloseMyDialog();
            MyContext.ShowProgressbar(false);
        }

        /// <summary>
        /// Positive handler for case 13. It clears the scan and barcode managers and opens the
        /// login screen. The current activity is not finished, so it stays on the back stack.
        /// </summary>
        private void UsernamePasswordRequired(object sender, DialogClickEventArgs e)
        {
            ApplicationStart.ScanHistoryManager = null;
            ApplicationStart.BarcodePropertiesManager = null;
            App.BarcodeManager = null;

            Intent intent = new Intent(MyContext, typeof(LoginActivity));
            StartActivity(intent);
            CloseMyDialog();
        }

        /// <summary>
        /// Builds the dialog for the current DialogID. Each case reads only the owner properties it
        /// needs, and those must be set before the fragment is shown. An id with no case, or a case
        /// that throws, falls through to creating whatever the builder holds, which is an empty
        /// dialog when nothing was set.
        /// </summary>
        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            try
            {
                if ((int)global::Android.OS.Build.VERSION.SdkInt >= 23)
                {
                    // Both paths use the same custom style with MyContext as the theme context.
                    Builder = new AlertDialog.Builder(MyContext, Resource.Style.SnackbarStyle);
                }
                else
                {
                    Builder = new AlertDialog.Builder(MyContext, Resource.Style.SnackbarStyle);
                }

                // Inflating from MyContext means the layouts get that activity's theme.
                LayoutInflater inflater = LayoutInflater.From(MyContext);

                switch (DialogID)
                {
                    // Username prompt for a password reset. The positive button reads
                    // UpdatePasswordUsername when it is clicked.
                    case 1: // Update Password
                        {
                            View view = inflater.Inflate(Resource.Layout.dialog_update_password, null);
                            // Stores the field so that UpdatePassword can read it after the dialog
                            // closes.
                            UpdatePasswordUsername = view.FindViewById<EditText>(Resource.Id.UpdatePasswordUsernameTextView);

                            Builder.SetTitle(Resource.String.update_password_dialog_title);
                            Builder.SetMessage(Resource.String.update_password_dialog_message);
                            Builder.SetView(view);
                            Builder.SetPositiveButton("Submit", UpdatePassword);
                            Builder.SetNegativeButton("Cancel", CancelClicked);

                            return Builder.Create();
                        }

                    // Static help text with an OK button.
                    case 14: // Company Link Dialog
                        {
                            Builder.SetTitle("Company Link");
                            Builder.SetMessage(
                                "The Company Link is a URL that grants access to your company's SDSs, typically found on your company's intranet or as a shortcut on a computer. If you do not have a Company Link, contact your Administrator or visit the Help Center in your company's EvveDor account.");

                            Builder.SetPositiveButton(Resource.String.dialogDefaultPositiveButton, OkClicked);

                            return Builder.Create();
                        }

                    // Shows ChangePasswordErrorMessage with a single Close button.
                    case 36: // Password Error Dialog
                        {
                            Builder.SetTitle("Password Error");
                            Builder.SetMessage(ChangePasswordErrorMessage);
                            Builder.SetPositiveButton("CLOSE", CancelClicked);

                            return Builder.Create();
                        }
                    // Lists the password rules that failed. With a null or empty code list, the
                    // layout keeps its own text and visibility. Otherwise each line is shown only
                    // when its code is present; for example, codes {OneUpperCase, OneNumber} leave
                    // only the uppercase line and the number line visible.
                    case 37: // Create Password Error Dialog
                        {
                            View view = inflater.Inflate(Resource.Layout.password_format_error_message, null);
                            TextView tvEightCharacters = view.FindViewById<TextView>(Resource.Id.tvEightCharacter);
                            TextView tvOneLowerCase = view.FindViewById<TextView>(Resource.Id.tvOneLowerCase);
                            TextView tvOneUpperCase = view.FindViewById<TextView>(Resource.Id.tvOneUpperCase);
                            TextView tvReasonEightCharacters = view.FindViewById<TextView>(Resource.Id.tvReasonEightCharacter);
                            TextView tvReasonSpecialOrNumeric = view.FindViewById<TextView>(Resource.Id.tvReasonSpecialOrNumeric);

                            if (ChangePasswordErrorCodes != null && ChangePasswordErrorCodes.Count > 0)
                            {
                                tvEightCharacters.Text = "- Between 8-32 characters.";
                                tvOneLowerCase.Text = "- One lowercase character.";
                                tvOneUpperCase.Text = "- One uppercase character.";
                                // The view called tvReasonEightCharacters carries the number rule,
                                // and tvReasonSpecialOrNumeric carries the special-character rule.
                                tvReasonEightCharacters.Text = "- One number.";
                                tvReasonSpecialOrNumeric.Text = "- One special character.";

                                tvEightCharacters.Visibility = ChangePasswordErrorCodes.Contains(PasswordHelper.PasswordErrorCode.Between832) ? ViewStates.Visible : ViewStates.Gone;
                                tvOneLowerCase.Visibility = ChangePasswordErrorCodes.Contains(PasswordHelper.PasswordErrorCode.OneLowerCase) ? ViewStates.Visible : ViewStates.Gone;
                                tvOneUpperCase.Visibility = ChangePasswordErrorCodes.Contains(PasswordHelper.PasswordErrorCode.OneUpperCase) ? ViewStates.Visible : ViewStates.Gone;
                                tvReasonEightCharacters.Visibility = ChangePasswordErrorCodes.Contains(PasswordHelper.PasswordErrorCode.OneNumber) ? ViewStates.Visible : ViewStates.Gone;
                                tvReasonSpecialOrNumeric.Visibility = ChangePasswordErrorCodes.Contains(PasswordHelper.PasswordErrorCode.OneSpecialCharacter) ? ViewStates.Visible : ViewStates.Gone;
                            }

                            Builder.SetView(view);
                            Builder.SetPositiveButton("CLOSE", CancelClicked);

                            return Builder.Create();
                        }

                    // Help text for the QR-code form of the company link, with an OK button.
                    case 27: // Info
                        {
                            Builder.SetTitle("Company Link");
                            Builder.SetMessage(
                                "The Company Link QR code is a barcode that stores your Company Link. You can use a mobile device to scan the QR code and gain access to your company's safety data sheets and chemical inventory information. The Company Link QR code is typically printed on a label by your account administrator and displayed for employees. If you do not have a Company Link QR code, please contact your Administrator or visit the Help Center in your company's EvveDor account. ");

                            Builder.SetPositiveButton(Resource.String.dialogDefaultPositiveButton, OkClicked);

                            return Builder.Create();
                        }

                    // Confirming sends the user to the username and password login.
                    case 13: // Username and Password required
                        {
                            Builder.SetTitle("Username and Password Required");
                            Builder.SetMessage(
                                "The account you are trying to access requires logging in with a username and password.");
                            Builder.SetPositiveButton(Resource.String.dialogDefaultPositiveButton,
                                UsernamePasswordRequired);

                            return Builder.Create();
                        }

                    // The message and action depend on stored credentials. Without an API id or
                    // key, the button only closes the dialog; with both present, it runs
                    // AccountLocked, which ends the local session.
                    case 39: // Logout Notice Dialog
                        {
                            string dialogMessage = string.Empty;
                            EventHandler<DialogClickEventArgs> clickHandler = OkClicked;
                            if (string.IsNullOrEmpty(MyContext.GetAPIID()) || string.IsNullOrEmpty(MyContext.GetAPIKEY()))
                            {
                                dialogMessage = "Your EvveDor HQ Administrator has disabled login access through this link. Please contact your Administrator for more information.";
                            }
                            else
                            {
                                dialogMessage = "You do not have access to this feature. Please contact your administrator for assistance.";
                                clickHandler = AccountLocked;
                            }

                            Builder.SetMessage(dialogMessage);
                            Builder.SetPositiveButton(Resource.String.dialogDefaultPositiveButton, clickHandler);

                            return Builder.Create();
                        }

                    // No-connection notice built from string resources.
                    case 2:
                        {
                            Builder.SetTitle(Resource.String.internetNotDetectedtitle);
                            Builder.SetMessage(Resource.String.internetNotDetectedMessage);
                            Builder.SetPositiveButton(Resource.String.dialogDefaultPositiveButton, OkClicked);

                            return Builder.Create();
                        }

                    // Failed company link lookup. It clears CompanyLinkLogin while the dialog is
                    // being built, before the user responds.
                    case 3:
                        {
                            Builder.SetMessage(
                                "The Company Link does not match an account in the system. Please try again. You can also contact your Account Administrator for assistance.");
                            Builder.SetPositiveButton(Resource.String.dialogDefaultPositiveButton, OkClicked);

                            MyContext.CompanyLinkLogin = false;

                            return Builder.Create();
                        }

                    // Generic error dialog. DialogMessage overrides the default text when it is
                    // non-empty.
                    case 4:
                        {
                            Builder.SetMessage(!string.IsNullOrEmpty(DialogMessage)
                                ? DialogMessage
                                : "Something went wrong. Please try again.");
                            Builder.SetPositiveButton(Resource.String.dialogDefaultPositiveButton, OkClicked);

                            return Builder.Create();
                        }

                    // Suspension notice. Confirming logs out, unless the current activity maps to
                    // one of the three login pages, where there is no session to end and the
                    // button just closes the dialog.
                    case 38: // Permissions - Logged out
                        {
                            Builder.SetMessage(
                                "Access to your account has been temporarily suspended. Please contact our Customer Care Team immediately to resolve this matter. Customer care can be reached toll-free 1.800.555.0100(U.S and Canada). Outside the U.S and Canada, dial 1.555.555.0100. Hours of operation are from 7am to 7pm U.S CST");

                            EventHandler<DialogClickEventArgs> clickHandler = Logout;
                            // When no current activity is recorded, the default Logout handler is
                            // kept.
                            if (App.MyCurrentActivity != null)
                            {
                                MobileAlertMessage.MobilePageId id = App.GetPageId(App.MyCurrentActivity);
                                if (id == MobileAlertMessage.MobilePageId.LoginCompanyLink || id == MobileAlertMessage.MobilePageId.LoginCompanyLinkQRCode ||
                                    id == MobileAlertMessage.MobilePageId.LoginUsernamePassword)
                                {
                                    clickHandler = CancelClicked;
                                }
                            }

                            Builder.SetPositiveButton(Resource.String.dialogDefaultPositiveButton, clickHandler);

                            return Builder.Create();
                        }

                    // Deactivated-user notice. Confirming runs AccountLocked in both variants.
                    case 5: // Permissions - User Deactivated Requirement
                        {
                            string message = string.Empty;
                            // A case-sensitive substring test. Any DialogMessage containing
                            // "Viewer" selects the administrator wording, and anything else gets
                            // the customer-care wording.
                            if (DialogMessage.Contains("Viewer"))
                            {
                                message =
                                    "Access to your account has been temporarily suspended. Please contact your account administrator immediately to resolve this matter.";
                            }
                            else
                            {
                                message =
                                    "Access to your account has been temporarily suspended. Please contact our Customer Care Team immediately to resolve this matter. Customer care can be reached toll-free 1.800.555.0100(U.S and Canada). Outside the U.S and Canada, dial 1.555.555.0100. Hours of operation are from 7am to 7pm U.S CST";
                            }

                            Builder.SetMessage(message);
                            Builder.SetPositiveButton(Resource.String.dialogDefaultPositiveButton, AccountLocked);

                            return Builder.Create();
                        }

                    // Missing general permission notice with an OK button.
                    case 9: // Permissions - General Permissions Requirement
                        {
                            Builder.SetMessage(
                                "You do not have the required permissions to complete this action. Please contact EvveDor Customer Support for further information.");
                            Builder.SetPositiveButton(Resource.String.dialogDefaultPositiveButton, OkClicked);

                            return Builder.Create();
                        }

                    // Missing indexing subscription notice with an OK button.
                    case 10: // Permissions - Indexing Permissions Requirement
                        {
                            Builder.SetMessage(
                                "An SDS Management or Chemical Management with EvveDor is required to use this application. Please contact EvveDor Customer Support for further information.");
                            Builder.SetPositiveButton(Resource.String.dialogDefaultPositiveButton, OkClicked);

                            return Builder.Create();
                        }

                    // Marks the upgrade notice as visible while the dialog is being built.
                    // OkClicked clears the flag; the Google Play button does not.
                    case 11: // Upgrade Required
                        {
                            App.upgradeRequiredVisible = true;
                            Builder.SetMessage(
                                "An update is available for this application. Please download and install the most recent version of the application to ensure security and functionality.");
                            Builder.SetPositiveButton(Resource.String.dialogDefaultPositiveButton, OkClicked);
                            Builder.SetNegativeButton("Google Play", OpenGooglePlay);

                            return Builder.Create();
                        }

                    // Unaccepted subscription agreement notice with an OK button.
                    case 12: // Not Accepted
                        {
                            Builder.SetMessage(
                                "Our records indicate that the Subscription Agreement for this service has not been accepted. Please contact your Account Administrator for assistance.");
                            Builder.SetPositiveButton(Resource.String.dialogDefaultPositiveButton, OkClicked);

                            return Builder.Create();
                        }

                    // Confirmation whose delete action lives on SettingsFragment; Cancel only
                    // closes.
                    case 15:
                        {
                            Builder.SetMessage(
                                "Are you sure you want to delete the contents of your eBinder?");
                            Builder.SetPositiveButton("Yes, Delete", SettingsFragment.DeleteSavedContent);
                            Builder.SetNegativeButton("Cancel", CancelClicked);

                            return Builder.Create();
                        }
                    // Log-out confirmation. Log Out runs the full server logout in Logout.
                    case 16:
                        {
                            Builder.SetMessage(
                                "Are you sure you want to log out of the app? If you log out, you will not be able to use the offline features of the app.");
                            Builder.SetPositiveButton("Log Out", Logout);
                            Builder.SetNegativeButton("Cancel", CancelClicked);

                            return Builder.Create();
                        }
                    // Location-status picker. MyContext.SelectedLocationStatus 0, 1 or 2
                    // pre-checks All, In Use or Not in Use. Any other value leaves all three
                    // unchecked, and GetSelectedStatus then keeps the previous label.
                    case 17:
                        {
                            // View that will replace Builder.Message
                            View locationStatus = inflater.Inflate(Resource.Layout.dialog_location_status, null);

                            all = locationStatus.FindViewById<RadioButton>(Resource.Id.allRadioButton);
                            active = locationStatus.FindViewById<RadioButton>(Resource.Id.activeRadioButton);
                            inActive = locationStatus.FindViewById<RadioButton>(Resource.Id.inActiveRadioButton);
                            all.Checked = MyContext.SelectedLocationStatus == 0;
                            active.Checked = MyContext.SelectedLocationStatus == 1;
                            inActive.Checked = MyContext.SelectedLocationStatus == 2;
                            // Each radio click is also reported to the filter adapter, separately
                            // from the Select button handled by GetSelectedStatus.
                            all.Click += EbinderFilterAdapter.OnStatusListItemClick;
                            active.Click += EbinderFilterAdapter.OnStatusListItemClick;
                            inActive.Click += EbinderFilterAdapter.OnStatusListItemClick;

                            Builder.SetView(locationStatus);
                            Builder.SetPositiveButton("Select", GetSelectedStatus);
                            Builder.SetNegativeButton("Cancel", CancelClicked);

                            return Builder.Create();
                        }

                    // Lists InCompleteDownloadProducts by name with a Close button.
                    case 25:
                        {
                            View view = inflater.Inflate(Resource.Layout.incompletedownloadprod, null);
                            var list = view.FindViewById<ListView>(Resource.Id.IncompleteProductList);
                            list.Adapter = new SingleItemListAdapter(MyContext, InCompleteDownloadProducts, SingleItemListAdapter.Caller.Ebinder);
                            Builder.SetView(view);
                            Builder.SetPositiveButton("CLOSE", CancelClicked);

                            return Builder.Create();
                        }
                    // Group picker. The adapter receives the user's custom groups and the
                    // currently selected group id; Select then runs GetSelectedGroup.
                    case 19:
                        {
                            // View that will replace Builder.Message
                            View groups_modal = inflater.Inflate(Resource.Layout.ebinder_groups_modal_dialog, null);

                            ((ListView)groups_modal.FindViewById(Resource.Id.groups_listview)).Adapter =
                                new GroupsModalAdapter(EbinderCardsFragment, MyContext.UserCustomGroups,
                                    MyContext.SelectedGroupID, EbinderFilterAdapter);

                            Builder.SetView(groups_modal);
                            Builder.SetPositiveButton("Select", GetSelectedGroup);
                            Builder.SetNegativeButton("Cancel", CancelClicked);

                            return Builder.Create();
                        }

                    // Location picker. The adapter receives the user's locations and the current
                    // location id; Select then runs GetSelectedLocation.
                    case 18:
                        {
                            // View that will replace Builder.Message
                            View locations_modal = inflater.Inflate(Resource.Layout.ebinder_locations_modal_dialog, null);

                            ((ListView)locations_modal.FindViewById(Resource.Id.location_listview)).Adapter =
                                new LocationsModalAdapter(EbinderCardsFragment, MyContext.UserLocations,
                                    MyContext.SelectedLocationID, EbinderFilterAdapter);

                            Builder.SetView(locations_modal);
                            Builder.SetPositiveButton("Select", GetSelectedLocation);
                            Builder.SetNegativeButton("Cancel", CancelClicked);

                            return Builder.Create();
                        }
                    // Single-product removal. ProductSummary decides whether the static
                    // ProductSummaryActivity instance or EbinderAdapter performs the removal.
                    case 20:
                        {
                            Builder.SetMessage(
                                "The product will be removed from your device and all summary data will be lost. Are you sure you want to remove this product?");
                            var action = ProductSummary
                                ? new EventHandler<DialogClickEventArgs>(
                                    SydneyAndroid.Activities.Ebinder.ProductSummaryActivity.productSummaryActivity
                                        .RemoveFromDevice )
                                : EbinderAdapter.RemoveFromDevice;
                            Builder.SetPositiveButton("OK", action);
                            Builder.SetNegativeButton("Cancel", CancelClicked);

                            return Builder.Create();
                        }

                    // Multi-product removal handled by EbinderFragment.RemoveFromDevice.
                    case 21:
                        {
                            Builder.SetMessage(
                                "The products will be removed from your device and all summary data will be lost. Are you sure you want to remove these products?");
                            Builder.SetPositiveButton("OK", EbinderFragment.RemoveFromDevice);
                            Builder.SetNegativeButton("Cancel", CancelClicked);

                            return Builder.Create();
                        }

                    // Offline notice with only one button, which runs
                    // EbinderFragment.DisplayOfflineDocuments to refresh the list.
                    case 22:
                        {
                            Builder.SetMessage(
                                "You are offline. You can only view and search for saved eBinder documents. The eBinder list will be refreshed.");
                            Builder.SetPositiveButton("Close", EbinderFragment.DisplayOfflineDocuments);

                            return Builder.Create();
                        }

                    // Online notice. Its single OK button calls
                    // EbinderFragment.DoNotRefreshDocument.
                    case 23:
                        {
                            Builder.SetMessage(
                                "You are online. You can view and search for both saved and unsaved eBinder documents by removing the Show Only Saved filter.");
                            Builder.SetPositiveButton("OK", EbinderFragment.DoNotRefreshDocument);

                            return Builder.Create();
                        }

                    // Low-space warning. Continue hands off to
                    // EbinderFragment.CheckUserDownloadPRef, and Go Back only closes.
                    case 24:
                        {
                            Builder.SetTitle("Insufficient Space");
                            Builder.SetMessage(
                                "You do not have sufficient disk space to complete this request. Some documents may not be saved to the device");
                            Builder.SetPositiveButton("CONTINUE", EbinderFragment.CheckUserDownloadPRef);
                            Builder.SetNegativeButton("GO BACK", CancelClicked);

                            return Builder.Create();
                        }

                    // No-access notice whose OK button runs CheckContainerAccess to route the user
                    // by permission.
                    case 26:
                        {
                            Builder.SetMessage("You do not have access to this feature.  Please contact your administrator for assistance.");
                            Builder.SetPositiveButton(Resource.String.dialogDefaultPositiveButton, CheckContainerAccess);

                            return Builder.Create();
                        }

                    // A failed company link QR scan. The title is set to an empty string and the
                    // message suggests entering the link by hand.
                    case 28:
                        {
                            Builder.SetTitle("");
                            Builder.SetMessage(
                                "Your scan could not be completed. Please try again. You can also manually enter the Company Link URL to log in.");
                            Builder.SetPositiveButton(Resource.String.dialogDefaultPositiveButton, OkClicked);

                            return Builder.Create();
                        }

                    // Delete confirmation for the container shown in ContainerDetailsActivity.
                    case 29:
                        {
                            Builder.SetMessage(
                                "Are you sure you want to delete this container?");
                            Builder.SetPositiveButton("Delete", ContainerDetailsActivity.DeleteContainer);
                            Builder.SetNegativeButton("Cancel", CancelClicked);

                            return Builder.Create();
                        }

                    // Reuses the password layout as a single-field prompt for a new container
                    // type, relabelling it and reading a different EditText id. If neither
                    // container activity is set, the dialog has no buttons.
                    case 30:
                        {
                            View view = inflater.Inflate(Resource.Layout.dialog_update_password, null);
                            UpdatePasswordUsername = view.FindViewById<EditText>(Resource.Id.UsernameTextView);
                            ((TextView)view.FindViewById(Resource.Id.UsernameLabelTextView)).Text = "* New Container Type:";

                            Builder.SetView(view);

                            if (AddEditContainerActivity != null)
                            {
                                Builder.SetPositiveButton("Add", AddEditContainerActivity.modifyContainerForm.AddNewContainerType);
                                Builder.SetNegativeButton("Cancel", CancelClicked);

                                // Copies the text into the form on every change, so that
                                // AddNewContainerType finds the latest value in NewContainerType
                                // when Add is clicked.
                                UpdatePasswordUsername.AfterTextChanged += (sender, e) =>
                                {
                                    AddEditContainerActivity.modifyContainerForm.NewContainerType = UpdatePasswordUsername.Text;
                                };
                            }
                            else if (ModifyContainerActivity != null)
                            {
                                Builder.SetPositiveButton("Add", ModifyContainerActivity.modifyContainerForm.AddNewContainerType);
                                Builder.SetNegativeButton("Cancel", CancelClicked);

                                UpdatePasswordUsername.AfterTextChanged += (sender, e) =>
                                {
                                    ModifyContainerActivity.modifyContainerForm.NewContainerType = UpdatePasswordUsername.Text;
                                };
                            }

                            return Builder.Create();
                        }

                    // Sort-by list for the eBinder. It has no positive button: the adapter handles
                    // item taps and is given this helper and the filter adapter.
                    case 31: // Sort By Filter For Eb
                        {
                            View sortByView = inflater.Inflate(Resource.Layout.ebinder_sort_by_filter, null);

                            var actionResourceListView = sortByView.FindViewById<ListView>(Resource.Id.sort_by_filter_listview);
                            ICollection<SingleItemModal> modals = GetEbinderSortByItem();
                            SingleItemModalAdapter adapter = new SingleItemModalAdapter(EbinderCardsFragment, modals, EbinderFilterAdapter,
                                this, SingleItemModal.SingleItemModalOwner.Ebinder, SingleItemModal.SingleItemModalType.SortBy);

                            actionResourceListView.Adapter = adapter;
                            actionResourceListView.ItemClick += adapter.OnListItemClick;

                            Builder.SetView(sortByView);
                            Builder.SetNegativeButton("Cancel", CancelClicked);

                            return Builder.Create();
                        }

                    // In-app alert text from AlertMessageHelper. When no alert is loaded, the
                    // message is empty, and OK runs DismissInAppAlert.
                    case 32:
                        {
                            string message = "";

                            if (AlertMessageHelper.MessageAlert != null)
                            {
                                message = AlertMessageHelper.MessageAlert.message_alert;
                            }


                            Builder.SetMessage(message);
                            Builder.SetPositiveButton(Resource.String.dialogDefaultPositiveButton,
                                DismissInAppAlert);
                            return Builder.Create();
                        }

                    // Search sort-by list, built from the same layout as case 31 but with the
                    // search fragment and filter adapter as owners.
                    case 33: // EvveDorSearch Sort By Filter
                        {
                            View sortByView = inflater.Inflate(Resource.Layout.ebinder_sort_by_filter, null);

                            var actionResourceListView =
                                sortByView.FindViewById<ListView>(Resource.Id.sort_by_filter_listview);
                            ICollection<SingleItemModal> modals = EvveDorSearchSortByItem();
                            SingleItemModalAdapter adapter =
                                new SingleItemModalAdapter(EvveDorSearchFilterAdapter.EvveDorSearchCardFragment, modals, EvveDorSearchFilterAdapter, this,
                                    SingleItemModal.SingleItemModalOwner.EvveDorSearch, SingleItemModal.SingleItemModalType.SortBy);

                            actionResourceListView.Adapter = adapter;
                            actionResourceListView.ItemClick += adapter.OnListItemClick;

                            Builder.SetView(sortByView);
                            Builder.SetNegativeButton("Cancel", CancelClicked);

                            return Builder.Create();
                        }

                    // The revision-date filter reuses the sort layout with a new title; the
                    // adapter type RevisionDate tells it which filter the tap sets.
                    case 34: // EvveDorSearch Revision Date
                        {
                            View sortByView = inflater.Inflate(Resource.Layout.ebinder_sort_by_filter, null);

                            var actionResourceListView =
                                sortByView.FindViewById<ListView>(Resource.Id.sort_by_filter_listview);

                            TextView title = sortByView.FindViewById<TextView>(Resource.Id.sort_by_filter_bar_text);
                            title.Text = "Revision Date";
                            ICollection<SingleItemModal> modals = RevisionDateItems();
                            SingleItemModalAdapter adapter =
                                new SingleItemModalAdapter(EvveDorSearchFilterAdapter.EvveDorSearchCardFragment, modals, EvveDorSearchFilterAdapter, this,
                                    SingleItemModal.SingleItemModalOwner.EvveDorSearch, SingleItemModal.SingleItemModalType.RevisionDate);

                            actionResourceListView.Adapter = adapter;
                            actionResourceListView.ItemClick += adapter.OnListItemClick;

                            Builder.SetView(sortByView);
                            Builder.SetNegativeButton("Cancel", CancelClicked);

                            return Builder.Create();
                        }

                    // Regulatory-format filter, built on the same pattern as case 34.
                    case 35: // EvveDorSearch Regulatory Format
                        {
                            View sortByView = inflater.Inflate(Resource.Layout.ebinder_sort_by_filter, null);

                            var actionResourceListView =
                                sortByView.FindViewById<ListView>(Resource.Id.sort_by_filter_listview);

                            TextView title = sortByView.FindViewById<TextView>(Resource.Id.sort_by_filter_bar_text);
                            title.Text = "Regulatory Format";
                            ICollection<SingleItemModal> modals = RegulatoryFormatItems();
                            var adapter =
                                new SingleItemModalAdapter(EvveDorSearchFilterAdapter.EvveDorSearchCardFragment, modals, EvveDorSearchFilterAdapter, this,
                                    SingleItemModal.SingleItemModalOwner.EvveDorSearch, SingleItemModal.SingleItemModalType.RegulatoryFormat);

                            actionResourceListView.Adapter = adapter;
                            actionResourceListView.ItemClick += adapter.OnListItemClick;

                            Builder.SetView(sortByView);
                            Builder.SetNegativeButton("Cancel", CancelClicked);

                            return Builder.Create();
                        }

                    // Multiple-choice answer picker. The id of the option currently marked
                    // selected is passed to the adapter as the preselection, and 0 is passed when
                    // none is marked.
                    case 40:
                        {
                            View view = inflater.Inflate(Resource.Layout.dialog_multiplechoice, null, true);
                            var actionResourceListView = view.FindViewById<ListView>(Resource.Id.multiple_choice_options_listview);
                            // If more than one option is marked selected, SingleOrDefault throws.
                            // The switch is then abandoned and the builder, which has no view yet,
                            // produces an empty dialog.
                            QuestionOption selectedChoice = (from x in MultipleChoiceOptions where x.selected == true select x).SingleOrDefault<QuestionOption>();
                            int id = selectedChoice == null ? 0 : selectedChoice.approval_question_option_id;
                            actionResourceListView.Adapter = new MultipleChoiceOptionsAdapter(SubmissionQuestionsActivity, MultipleChoiceOptions, id);

                            Builder.SetView(view);
                            Builder.SetNegativeButton("Cancel", CancelClicked);

                            return Builder.Create();
                        }

                    // Lists the accepted upload extensions with an OK button.
                    case 41: // Invalid file Format
                        {
                            Builder.SetMessage("File formats allowed: .BMP, .DOC, .DOCX, .GIF, .JPG, .PDF, .PNG, .PPT, .PPTX, .TXT, .XLS, .XLSX");
                            Builder.SetPositiveButton(Resource.String.dialogDefaultPositiveButton, OkClicked);
                            return Builder.Create();
                        }
                    case 42: // Product is not accessible
                        {
                            Builder.SetMessage(
                                "This document is in the eBinder in a location you do not have access to. Please contact your administrator for assistance.");
                            Builder.SetPositiveButton(Resource.String.dialogDefaultPositiveButton, OkClicked);

                            return Builder.Create();
                        }
                    // Upload size limit notice with an OK button.
                    case 43: // Upload File exceeds max size
                        {
                            Builder.SetMessage("Files must be smaller than 10.0 MB.");
                            Builder.SetPositiveButton(Resource.String.dialogDefaultPositiveButton, OkClicked);

                            return Builder.Create();
                        }

                    // Container delete confirmation. The owners are checked in a fixed order
                    // (ContainerManagementFragment, ScanResultsHistoryActivity,
                    // CollectionActivity, EditViewContainerActivity) and the first one set gets
                    // the Delete button. With none set, only Cancel is shown and there is no
                    // message.
                    case 44: // Delete Container
                        {
                            string message = "Are you sure you want to delete this container? This action cannot be undone.";
                            if (ContainerManagementFragment != null)
                            {
                                if (ContainerManagementFragment.ContainerManagementAdapter.LoadCheckboxView)
                                {
                                    List<Container> selected = ContainerManagementFragment.ContainerManagementAdapter.GetSelected();

                                    if (selected != null && selected.Count > 1)
                                    {
                                        // Replace swaps the single capital N for the count; for
                                        // example, 3 selected containers gives "delete these 3
                                        // containers". With 0 or 1 selected, the singular text
                                        // stays.
                                        message = "Are you sure you want to delete these N containers? This action cannot be undone.".Replace("N", selected.Count().ToString());
                                    }
                                }
                                Builder.SetMessage(message);

                                Builder.SetPositiveButton("Delete", ContainerManagementFragment.DeleteContainer);
                            }
                            else if (ScanResultsHistoryActivity != null)
                            {
                                // Unlike the other owners, the scan history path picks the plural
                                // wording without checking for checkbox mode.
                                List<ScanResult> selected = ScanResultsHistoryActivity.ScanResultsHistoryAdapter.GetSelectedContainers();

                                if (selected != null && selected.Count > 1)
                                {
                                    message = "Are you sure you want to delete these N containers? This action cannot be undone.".Replace("N", selected.Count().ToString());
                                }

                                Builder.SetMessage(message);
                                Builder.SetPositiveButton("Delete", ScanResultsHistoryActivity.DeleteContainer);

                            }
                            else if (CollectionActivity != null)
                            {
                                List<Container> selected = CollectionActivity.ContainerManagementAdapter.GetSelected();

                                if (selected != null && selected.Count > 1)
                                {
                                    message = "Are you sure you want to delete these N containers? This action cannot be undone.".Replace("N", selected.Count().ToString());
                                }

                                Builder.SetMessage(message);
                                Builder.SetPositiveButton("Delete", CollectionActivity.DeleteContainer);
                            }
                            else if (EditViewContainerActivity != null)
                            {
                                Builder.SetMessage(message);
                                Builder.SetPositiveButton("Delete", EditViewContainerActivity.DeleteContainer);
                            }

                            Builder.SetNegativeButton("Cancel", CancelClicked);
                            return Builder.Create();
                        }

                    // Collection delete confirmation. The message and Delete button appear only
                    // when CollectionsActivity is set.
                    case 45: // Delete Collection
                        {
                            if (CollectionsActivity != null)
                            {
                                Builder.SetMessage("Are you sure you want to delete this collection of containers? This will only delete the collection, and not the containers within it. This action cannot be undone.");
                                Builder.SetPositiveButton("Delete", CollectionsActivity.DeleteCollection);
                            }
                            Builder.SetNegativeButton("Cancel", CancelClicked);
                            return Builder.Create();
                        }

                    // Removes containers from a collection without deleting them. The plural
                    // wording needs checkbox mode and more than one selected container.
                    case 46: // Remove Containers from collection
                        {

                            string message = "Are you sure you want to remove this container? This will only remove the container from the collection. It will not delete the container from your inventory. This action cannot be undone.";

                            if (CollectionActivity != null)
                            {
                                if (CollectionActivity.ContainerManagementAdapter.LoadCheckboxView)
                                {
                                    List<Container> selected = CollectionActivity.ContainerManagementAdapter.GetSelected();

                                    if (selected != null && selected.Count > 1)
                                    {
                                        message =
                                            "Are you sure you want to remove these containers? This will only remove the containers from the collection. It will not delete the containers from your inventory. This action cannot be undone.";
                                    }
                                }
                                Builder.SetMessage(message);

                                Builder.SetPositiveButton("Remove", CollectionActivity.RemoveContainerFromCollection);
                            }

                            Builder.SetNegativeButton("Cancel", CancelClicked);
                            return Builder.Create();
                        }

                    // Confirms adding documents when a container is saved. Create calls
                    // ModifyContainerActivity.Save, and Cancel calls that activity's Dismiss
                    // rather than CancelClicked.
                    case 47: // Add documents when editing a container
                        {
                            if (ModifyContainerActivity != null)
                            {
                                Builder.SetMessage("If the document is not already assigned to the selected location, it will be added and marked In Use. If the document is already assigned to the selected location, but marked Not in Use, then it will be marked In Use. ");
                                Builder.SetPositiveButton("Create", ModifyContainerActivity.Save);
                            }

                            Builder.SetNegativeButton("Cancel", ModifyContainerActivity.Dismiss);
                            return Builder.Create();
                        }

                    // Date-order notice with a single OK button placed on the negative slot, so it
                    // only closes the dialog.
                    case 48: // Container End Date must follow Container Start Date
                        {
                            Builder.SetMessage("One or more of the selected containers will not be updated because their end date must be the same as or later than the start date.");
                            Builder.SetNegativeButton("OK", CancelClicked);
                            return Builder.Create();
                        }

                    // Same notice, but OK continues with MyContext.UpdateStatus so the remaining
                    // containers can still be updated.
                    case 49: // Container End Date must follow Container Start Date - Update Status (overwrite)
                        {
                            Builder.SetMessage("One or more of the selected containers will not be updated because their end date must be the same as or later than the start date.");
                            Builder.SetPositiveButton("OK", MyContext.UpdateStatus);
                            Builder.SetNegativeButton("Cancel", CancelClicked);
                            return Builder.Create();
                        }
                }
            }
            catch (Exception)
            {
            }
            // Reached only when no case returned, either because the id is unknown or because an
            // exception was raised inside a case.
            return Builder.Create();
        }

        /// <summary>
        /// This Method will be called when if ever this dialog dismisses and comes back 
        /// </summary>
        public override void OnStart()
        {
            // base.OnStart must run first: DialogFragment shows the dialog there, and the
            // AlertDialog buttons read below exist only once it is shown.
            base.OnStart();

            try
            {
                AlertDialog d = (AlertDialog)Dialog;

                if (d != null)
                {
                    // Only the three destructive confirmations, 44, 45 and 46, get the recoloured
                    // Delete or Remove button and Cancel button.
                    if (this.DialogID == 45 || this.DialogID == 44 || this.DialogID == 46)
                    {
                        Button negativeButton = d.GetButton((int)DialogButtonType.Negative);
                        Button positiveButton = d.GetButton((int)DialogButtonType.Positive);
                        positiveButton.SetTextColor((Android.Graphics.Color)Color.Reddish);
                        negativeButton.SetTextColor((Android.Graphics.Color)Color.LightPurple);
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// OK handler for case 32. It records that the alert was dismissed in every case, but tells
        /// AlertMessageHelper to dismiss it only when online. It does not call CloseMyDialog; the
        /// button click itself closes the dialog.
        /// </summary>
        private void DismissInAppAlert(object sender, DialogClickEventArgs e)
        {
            App.inAppAlertDismissed = true;
            if (MyContext.CheckNetworkConnectivity())
            {
                AlertMessageHelper.Dismiss();
            }
        }

        /// <summary>
        /// Sort options for the eBinder list. Each option's flag is true when the stored sort field
        /// matches, so the current choice appears selected. The list order, not the first argument,
        /// sets the display order.
        /// </summary>
        private ICollection<SingleItemModal> GetEbinderSortByItem()
        {
            var sortBy = MyContext.GetEbinderSortBy();
            return new List<SingleItemModal>() {
                new SingleItemModal(2, "Product Name A - Z", sortBy == SearchParameters.SortField.ProductDisplayNameAsc),
                new SingleItemModal(3, "Product Name Z - A", sortBy == SearchParameters.SortField.ProductDisplayNameDesc),
                new SingleItemModal(8, "Revision Date Ascending", sortBy == SearchParameters.SortField.RevisionDateAsc),
                new SingleItemModal(9, "Revision Date Descending", sortBy == SearchParameters.SortField.RevisionDateDesc),
                new SingleItemModal(4, "Manufacturer A - Z", sortBy == SearchParameters.SortField.CompanyNameAsc),
                new SingleItemModal(5, "Manufacturer Z - A", sortBy == SearchParameters.SortField.CompanyNameDesc),
            };
        }

        /// <summary>
        /// Sort options for search. The flag marks the sort field MyContext currently holds; each
        /// id is passed on to the adapter with its entry.
        /// </summary>
        private ICollection<SingleItemModal> EvveDorSearchSortByItem()
        {
            var sortBy = MyContext.GetEvveDorSearchSortBy();
            return new List<SingleItemModal>() {
                new SingleItemModal(0, "Relevancy", sortBy == EvveDor.Mobile.Models.EvveDorSearch.SearchParameters.SortField.Relevancy),
                new SingleItemModal(1, "Product Name A - Z", sortBy == EvveDor.Mobile.Models.EvveDorSearch.SearchParameters.SortField.ProductNameAsc),
                new SingleItemModal(2, "Product Name Z - A", sortBy == EvveDor.Mobile.Models.EvveDorSearch.SearchParameters.SortField.ProductNameDesc),
                new SingleItemModal(3, "Manufacturer A - Z", sortBy == EvveDor.Mobile.Models.EvveDorSearch.SearchParameters.SortField.ManufacturerNameAsc),
                new SingleItemModal(4, "Manufacturer Z - A", sortBy == EvveDor.Mobile.Models.EvveDorSearch.SearchParameters.SortField.ManufacturerNameDesc),
                new SingleItemModal(7, "Revision Date Ascending", sortBy == EvveDor.Mobile.Models.EvveDorSearch.SearchParameters.SortField.RevisionDateAsc),
                new SingleItemModal(8, "Revision Date Descending", sortBy == EvveDor.Mobile.Models.EvveDorSearch.SearchParameters.SortField.RevisionDateDesc)
            };
        }

        /// <summary>
        /// Revision-date filters. The stored "date" filter id marks its entry; an id outside 1 to 5
        /// leaves every entry unmarked.
        /// </summary>
        private ICollection<SingleItemModal> RevisionDateItems()
        {
            int selectedRevisionDateId =
                EvveDorSearchFilterAdapter.EvveDorSearchCardFragment.EvveDorSearchFragment.GetSelectedFilter("date");
            return new List<SingleItemModal>() {
                new SingleItemModal(1, "Less Than 1 Year", selectedRevisionDateId == 1),
                new SingleItemModal(2, "Less Than 2 Years", selectedRevisionDateId == 2),
                new SingleItemModal(3, "Less Than 3 Years", selectedRevisionDateId == 3),
                new SingleItemModal(4, "Less Than 4 Years", selectedRevisionDateId == 4),
                new SingleItemModal(5, "Less Than 5 Years", selectedRevisionDateId == 5)
            };
        }

        /// <summary>
        /// Regulatory-format filters, marked from the stored "regulatoryformats" id. The entry with
        /// id 5 is listed before the one with id 4, so ids and positions differ.
        /// </summary>
        private ICollection<SingleItemModal> RegulatoryFormatItems()
        {
            int selectedRegulatoryFormatId =
                EvveDorSearchFilterAdapter.EvveDorSearchCardFragment.EvveDorSearchFragment.GetSelectedFilter(
                    "regulatoryformats");
            return new List<SingleItemModal>() {
                new SingleItemModal(0, "Not Determined", selectedRegulatoryFormatId == 0),
                new SingleItemModal(1, "Canadian WHMIS", selectedRegulatoryFormatId == 1),
                new SingleItemModal(2, "EU MSDS", selectedRegulatoryFormatId == 2),
                new SingleItemModal(3, "GHS SDS", selectedRegulatoryFormatId == 3),
                new SingleItemModal(5, "US ANSI", selectedRegulatoryFormatId == 5),
                new SingleItemModal(4, "Other", selectedRegulatoryFormatId == 4)
            };
        }
    }
}
