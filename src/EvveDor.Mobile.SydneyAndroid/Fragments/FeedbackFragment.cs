/*
 * Shows a feedback form where the user picks a category from a spinner, types a message and sends
 * it through FeedbackService along with the app version, device model and OS release. OnCreateView
 * finds the views, wires the spinner and submit handlers, and logs a page-view event. OnStart
 * registers OnNetworkStatusChanged with the host activity and OnStop unregisters it, so
 * connectivity callbacks arrive only while the fragment is started. Those callbacks show or hide
 * the connection toolbar through the activity, and ResetSubmitButtonMargin moves the submit button
 * to match. Submitting is refused while offline or when the message is empty.
 */
using System;
using System.Net;
using Android.OS;
using AndroidX.Fragment.App;
using Android.Views;
using Android.Widget;
using Toolbar = AndroidX.AppCompat.Widget.Toolbar;
using EvveDor.Mobile.Models;
using EvveDor.Mobile.WebServices;
using EvveDor.Mobile.SydneyAndroid.Activities;
using EvveDor.Mobile.SydneyAndroid.Helpers;
using System.Reflection;
using System.Threading.Tasks;
using System.Timers;

namespace EvveDor.Mobile.SydneyAndroid.Fragments
{
    public class FeedbackFragment : BaseFragment
    {
        /// <summary>
        /// Set by Spinner_ItemSelected to the selected item's text and sent unchanged as the
        /// feedback category; it stays null until the spinner reports a selection.
        /// </summary>
        string Category { get; set; }
        EditText FeedbackMessage { get; set; }
        Button Submit { get; set; }

        /// <summary>
        /// Leaves MyContext unassigned, and the methods below read MyContext, so it must be set
        /// before they run.
        /// </summary>
        public FeedbackFragment() { }

        public FeedbackFragment(NavigationDrawerActivity context)
        {
            MyContext = context;
        }

        /// <summary>
        /// Callback handed to ShowConnectionToolbar when the connection returns; a System.Timers
        /// elapsed event runs off the UI thread, so the view changes are posted to it. Stopping and
        /// disposing the activity's shared timer makes it fire once, and the margin then drops to
        /// 180 because the toolbar is now gone.
        /// </summary>
        void HideConnectionToolbar(object source, ElapsedEventArgs e)
        {
            MyContext.RunOnUiThread(() =>
            {
                ConnectionToolbar.Visibility = ViewStates.Gone;
                MyContext.timer.Stop();
                MyContext.timer.Dispose();
                ResetSubmitButtonMargin();
            });
        }

        public static AndroidX.Fragment.App.Fragment NewInstance(NavigationDrawerActivity context)
        {
            return new FeedbackFragment(context);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // attachToRoot is false because the fragment manager attaches the returned view to the
            // container itself.
            var view = inflater.Inflate(Resource.Layout.Feedback, container, false);

            try
            {
                var spinner            = view.FindViewById<Spinner>(Resource.Id.selectCategory);
                FeedbackMessage        = view.FindViewById<EditText>(Resource.Id.message);
                ConnectionToolbar      = view.FindViewById<Toolbar>(Resource.Id.connectionToolbar);
                Submit                 = view.FindViewById<Button>(Resource.Id.btnSubmit);

                // The menu is inflated into the toolbar first because connectionText is looked up
                // inside the toolbar on the next line.
                ConnectionToolbar.InflateMenu(Resource.Menu.menu_account);
                ConnectionText         = ConnectionToolbar.FindViewById<TextView>(Resource.Id.connectionText);
                // Hidden when online and visible when offline, so a fresh screen reflects the
                // current connection before any change event arrives.
                ConnectionToolbar.Visibility = MyContext.CheckNetworkConnectivity() == true ? ViewStates.Gone : ViewStates.Visible;

                if (ConnectionToolbar.Visibility == ViewStates.Visible && !MyContext.CheckNetworkConnectivity())
                    ConnectionText.Text = "Connection Offline";

                spinner.ItemSelected += Spinner_ItemSelected;
                // Items come from the category_array resource; Category is filled only through
                // ItemSelected, never read from the adapter directly.
                var adapter = ArrayAdapter.CreateFromResource(MyContext, Resource.Array.category_array, Android.Resource.Layout.SimpleSpinnerItem);
                adapter.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);
                spinner.Adapter = adapter;

                // The progress bar is shown before the await and hidden after it, and because
                // SubmitFeedback returns early instead of throwing for offline or empty input, the
                // hide call is still reached on those paths.
                Submit.Click += async (object sender, EventArgs e) => {
                    MyContext.ShowProgressbar(true, "", "Saving");
                    await SubmitFeedback();  
                    MyContext.ShowProgressbar(false, "", "Loading...");
                };

                // track page view
                App.EventRepository.SaveEventAsync(
                    new EventTracker()
                    {
                        datetime = DateTime.UtcNow,
                        Online = MyContext.CheckNetworkConnectivity(),
                        PageId = 4, // Feedback
                        TrackingEventId = 30 // View
                    }
                );
            }
            catch (Exception ex)
            {
            }

            return view;
        }

        /// <summary>
        /// Offline with offlineDialogClosed false shows the toolbar and widens the button margin to
        /// 300; online with offlineDialogClosed true asks the activity to show the toolbar with
        /// false and HideConnectionToolbar as the callback. Offline with the flag true, or online
        /// with it false, changes nothing.
        /// </summary>
        void OnNetworkStatusChanged(object sender, EventArgs e)
        {
            if (!MyContext.CheckNetworkConnectivity() && !MyContext.offlineDialogClosed)
            {
                MyContext.ShowConnectionToolbar(MyContext, ConnectionToolbar, ConnectionText, true);
                ResetSubmitButtonMargin();
            }

            if (MyContext.CheckNetworkConnectivity() && MyContext.offlineDialogClosed)
                MyContext.ShowConnectionToolbar(MyContext, ConnectionToolbar, ConnectionText, false, HideConnectionToolbar);
        }

        public override void OnStart()
        {
            base.OnStart();

            if (MyContext.SupportActionBar.Title != "Feedback")
                MyContext.SupportActionBar.Title = "Feedback";

            MyContext.RegisterNetworkMonitor(OnNetworkStatusChanged);
        }

        public override void OnStop()
        {
            base.OnStop();

            MyContext.UnRegisterNetworkMonitor(OnNetworkStatusChanged);
            // Resetting the shared flag here means the next screen starts with offlineDialogClosed
            // false.
            MyContext.offlineDialogClosed = false;
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // Needed so the framework calls OnPrepareOptionsMenu for this fragment.
            HasOptionsMenu = true;
        }

        public override void OnPrepareOptionsMenu(IMenu menu)
        {
            // Expects the activity's menu to contain menu_sort; FindItem returns null otherwise
            // and SetVisible would throw.
            menu.FindItem(Resource.Id.menu_sort).SetVisible(false);
        }

        /// <summary>
        /// The cast requires Submit to sit in a LinearLayout; reassigning LayoutParameters makes
        /// the view lay itself out again with the new bottom margin, 300 when the toolbar shows and
        /// 180 when it is gone.
        /// </summary>
        void ResetSubmitButtonMargin()
        {
            Activity.RunOnUiThread(() =>
            {
                bool connectionTextIsDisplaying = ConnectionToolbar.Visibility == ViewStates.Visible ? true : false;
                var layoutParams = (LinearLayout.LayoutParams)Submit.LayoutParameters;
                layoutParams.BottomMargin = connectionTextIsDisplaying ? 300 : 180;
                Submit.LayoutParameters = layoutParams;
            });
        }

        /// <summary>
        /// Checks connectivity, then the message, and only then builds the Feedback and calls the
        /// service, so nothing is sent for either rejected case.
        /// </summary>
        async Task SubmitFeedback()
        {
            if (!MyContext.CheckNetworkConnectivity())
            {
                Toast.MakeText(MyContext, "This option is not available while you are offline.", ToastLength.Short).Show();

                return;
            }

            if (string.IsNullOrEmpty(FeedbackMessage.Text))
            {
                Toast.MakeText(MyContext, "The Feedback message cannot be blank. Please enter a message.", ToastLength.Short).Show();

                return;
            }

            var service                    = new FeedbackService();
            var feedback                   = new Feedback();
            feedback.application_id        = 4;
            // Version.ToString gives the four-part form, for example 1.2.0.0.
            feedback.application_version   = Assembly.GetExecutingAssembly().GetName().Version.ToString();
            feedback.category              = Category;
            // Any screen type other than exactly "Phone" is reported as "Tablet".
            var screenType                 = MyContext.DeviceScreenType.ScreenType == "Phone" ? "Phone" : "Tablet";
            // Model name, two spaces, then Phone or Tablet.
            feedback.device_type           = Build.Model + "  " + screenType;
            feedback.feedback              = FeedbackMessage.Text.Trim();
            feedback.os                    = Build.VERSION.Release.ToString();

            try
            {
                // Only after a successful submit is the message cleared; on a WebException the
                // text stays in place and ExceptionHandler reports the error.
                await service.Submit(MyContext.APIID, MyContext.APIKEY, feedback);
                FeedbackMessage.Text       = "";
                Toast.MakeText(MyContext, "Thank you for your message. Your feedback has been sent.", ToastLength.Short).Show();
            }
            catch (WebException webEx)
            {
                ExceptionHandler ex = new ExceptionHandler();
                ex.HandleException(MyContext, webEx, null);
            }
        }

        void Spinner_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            Spinner spinner = (Spinner)sender;
            // Maps the selected position back to the adapter's item and stores its text.
            Category        = spinner.GetItemAtPosition(e.Position).ToString();
        }
    }
}
