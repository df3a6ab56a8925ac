/*
 * Shows the settings screen: user and company details, app version, storage usage, download and
 * notification switches, legal and website links, and buttons that open logout and clear-data
 * dialogs. OnCreateView inflates the layout, looks up views through GetViewElement, fills them and
 * attaches click handlers. EbinderStorageBar recomputes the storage bar on creation, on every
 * resume, and after DeleteSavedContent clears saved files and documents. OnStart and OnStop
 * register and unregister a network monitor whose callback shows or hides an offline banner, and
 * ResetLogoutButtonMargin moves the logout button to make room for it. The view properties are
 * filled in GetViewElement, so it must run before anything else touches them.
 */
using Android.App;
using Android.Content;
using Android.Net;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using AndroidX.Fragment.App;
using EvveDor.Mobile.Models;
using EvveDor.Mobile.Repositories;
using EvveDor.Mobile.SydneyAndroid.Activities;
using EvveDor.Mobile.SydneyAndroid.Activities.Settings.Copyright;
using EvveDor.Mobile.SydneyAndroid.Activities.Login;
using EvveDor.Mobile.SydneyAndroid.Helpers;
using System;
using System.Threading.Tasks;
using Xamarin.Essentials;

using System.Reflection;
using Plugin.Media;
using Android.Content.PM;
using System.Net.Http;
using System.Timers;
using Java.Util;
using Android.Graphics.Drawables;

using Timer = System.Timers.Timer;
using EvveDor.Mobile.SydneyAndroid.Models;
using Android.Database.Sqlite;

namespace EvveDor.Mobile.SydneyAndroid.Fragments
{
    public class SettingsFragment : BaseFragment
    {

        public SettingsFragment()
        {
        }

        /// <summary>
        /// Most members read MyContext, so a working instance needs this constructor; NewInstance
        /// uses it.
        /// </summary>
        public SettingsFragment(NavigationDrawerActivity context) 
        {
            // The activity that opens this fragment must use NavigationDrawerActivity 
            MyContext = context;
        }

        /// <summary>
        /// Has the signature of a dialog button click handler. It deletes the saved PDF files and
        /// the current user's stored documents, then redraws the storage bar so the freed space
        /// shows at once. Being async void, it catches every failure here and reports it with a
        /// toast, since no caller can observe it.
        /// </summary>
        public async void DeleteSavedContent(object sender, DialogClickEventArgs e)
        {
            try
            {
                var PDF = new PDF(this.MyContext, "");
                PDF.DeleteAllFiles();

                // The repository is created on demand so the deletion still works if it was not
                // set up yet.
                if (App.DocumentsRepository is null)
                {
                    App.DocumentsRepository = new DocumentsRepository();
                }


                await App.DocumentsRepository.DeleteUserDocumentsAsync(MyContext.CUID);

                this.EbinderStorageBar();

                Toast.MakeText(this.MyContext, "Your saved content has been deleted.", ToastLength.Short).Show();


            }
            catch (Exception)
            {
                Toast.MakeText(this.MyContext, "Something went wrong. Please try again.", ToastLength.Long).Show();
            }

        }

       
        /// <summary>
        /// Hides (stops display) of the connection toolbar
        /// </summary>
        /// <param name="source"></param>
        /// <param name="e"></param>
        private void HideConnectionToolbar(object source, ElapsedEventArgs e)
        {
            // A System.Timers.Timer raises Elapsed off the UI thread by default, so the view
            // change is posted to the UI thread. The shared timer on MyContext is stopped and
            // disposed so the banner is hidden only once.
            base.Activity.RunOnUiThread(() =>
            {
                ConnectionToolbar.Visibility = ViewStates.Gone;
                MyContext.timer.Stop();
                MyContext.timer.Dispose();

                ResetLogoutButtonMargin();
            });

        }

        /// <summary>
        /// Factory used in place of the constructor; it just passes the activity through.
        /// </summary>
        public static AndroidX.Fragment.App.Fragment NewInstance(NavigationDrawerActivity context)
        {
            var frag = new SettingsFragment(context);
            return frag;
        }


        private void EbinderStorageBar()
        {

            // Files saved for the current user live in a folder named after CUID under the app's
            // internal files directory.
            var publicfolderpath = MyContext.FilesDir.AbsolutePath + "/" + MyContext.CUID.ToString();

            var dbsize = App.DownloadOptionsRepository.DBSize();


            //public folders size
            Java.IO.File pDir = new Java.IO.File(publicfolderpath);
            var foldersize = FolderSize(pDir);


            //get device width
            var metrics = this.Resources.Configuration.ScreenWidthDp;
            var value = Convert.ToInt32(metrics);
            // The screen width, converted from dp to pixels, is the full length the bar can take.
            var ppixels = MyContext.DpToPx(value);

            var totalstorage = MyContext.GetTotalInternalMemorySize();
            var usedstorage = foldersize + dbsize;

            // The bar width is the used share of total storage times the screen width. For
            // example, with total 64,000, used 640 and 1,080 px, factor is 100, then (100 / 100) /
            // 100 × 1080 = 10.8, which is cast to 10 px.
            var factor = (decimal)totalstorage / usedstorage;

            decimal ebinderwidth = (100 / factor) / (decimal)100 * ppixels;

            // A width that truncates to zero or less is raised to 5 px so the bar stays visible
            // when usage is tiny.
            StorageBarView.LayoutParameters.Width = (int)ebinderwidth <= 0 ? 5 : (int)ebinderwidth;

            var totalsavedsaize = foldersize + dbsize;
            // The label shows the same total of folder and database sizes, formatted by
            // MyContext.FormatSize.
            var totalebindersize = MyContext.FormatSize(totalsavedsaize);
            EbinderStorageSize.Text = totalebindersize + " eBinder";

        }


        /// <summary>
        /// Sums file lengths across the directory tree, recursing into every entry that is not a
        /// file. ListFiles returns null for a missing or unreadable directory, which counts as 0.
        /// If an exception is thrown, the total gathered up to that point is returned.
        /// </summary>
        private long FolderSize(Java.IO.File directory)
        {
            long length = 0;
            try
            {
                var files = directory.ListFiles();

                if (files != null)
                {
                    foreach (var file in files)
                    {
                        if (file.IsFile)
                            length += file.Length();
                        else
                            length += FolderSize(file);
                    }
                }
                return length;
            }
            catch (Exception) { }
            return length;
        }

        /// <summary>
        /// Get all the main view elements used in this fragment
        /// </summary>
        /// <param name="settingsView"></param>
        private void GetViewElement(View settingsView)
        {
            AppVersionView = settingsView.FindViewById<TextView>(Resource.Id.text_app_version);

            NameView = settingsView.FindViewById<TextView>(Resource.Id.userName);

            CompanyNameView = settingsView.FindViewById<TextView>(Resource.Id.companyName);

            LogoutBtn = settingsView.FindViewById<Button>(Resource.Id.logout_button);

            WebSite = settingsView.FindViewById<RelativeLayout>(Resource.Id.website);
            PrivacyPolicy = settingsView.FindViewById<RelativeLayout>(Resource.Id.privacypolicy);
            TermsOfUse = settingsView.FindViewById<RelativeLayout>(Resource.Id.termsofuse);
            DownloadOnWifi = settingsView.FindViewById<SwitchCompat>(Resource.Id.DownloadOnWifi);
            CompanyLinkLayout = settingsView.FindViewById<RelativeLayout>(Resource.Id.CompanyLinkLayout);
            NameViewLayout = settingsView.FindViewById<RelativeLayout>(Resource.Id.nameViewLayout);
            DeleteMyContent = settingsView.FindViewById<Button>(Resource.Id.deleteMyContent);

            StorageBarView = settingsView.FindViewById<View>(Resource.Id.storageBar);
            AvailableStorage = settingsView.FindViewById<TextView>(Resource.Id.availablestoragetextview);
            EbinderStorageSize = settingsView.FindViewById<TextView>(Resource.Id.ebinderstoragetextview);

            // This toolbar serves as the offline banner and starts visible only when there is no
            // network connection.
            ConnectionToolbar = settingsView.FindViewById<AndroidX.AppCompat.Widget.Toolbar>(Resource.Id.connectionToolbar);
            ConnectionToolbar.InflateMenu(Resource.Menu.main);
            ConnectionText = ConnectionToolbar.FindViewById<TextView>(Resource.Id.connectiontext);
            ConnectionToolbar.Visibility = MyContext.CheckNetworkConnectivity() ? ViewStates.Gone : ViewStates.Visible;

            NotificationOption = settingsView.FindViewById<SwitchCompat>(Resource.Id.notificationSwitch);
            CopyrightLayout = settingsView.FindViewById<RelativeLayout>(Resource.Id.Copyright);

            // Sets the banner text when it starts visible because the device is offline.
            if (ConnectionToolbar.Visibility == ViewStates.Visible && !MyContext.CheckNetworkConnectivity())
            {
                ConnectionText.Text = "Connection Offline";
            }
        }

        /// <summary>
        /// Opens a default browser with the given uri
        /// </summary>
        /// <param name="uri"></param>
        /// <returns></returns>
        private async Task OpenBrowserWithUri(System.Uri uri)
        {
            try
            {
                await Xamarin.Essentials.Browser.OpenAsync(uri, BrowserLaunchMode.SystemPreferred);
            }
            catch (Exception)
            {
                Toast.MakeText(MyContext, "Please install a browser", ToastLength.Long).Show();
            }
        }

        /// <summary>
        /// Fired when the user navigates to this fragment
        /// </summary>
        /// <param name="inflater"></param>
        /// <param name="container"></param>
        /// <param name="savedInstanceState"></param>
        /// <returns></returns>
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // Starts as an empty view so that, if inflation or setup throws, the catch still
            // returns a non-null view.
            View settings_view = new View(MyContext);
            try
            {
                // This is a workaround to resolve an issue introduced with version 2.7.09 that causes the App crash with Samsung device(s) running Android 4.x OS
                if ((int)Build.VERSION.SdkInt <= 19)
                {
                    // API level 19 and below get the legacy layout. Both layouts must define the
                    // same view ids, since GetViewElement looks them up in either.
                    settings_view = inflater.Inflate(Resource.Layout.tabSettingsLegacy, container, false);
                }
                else
                {
                    settings_view = inflater.Inflate(Resource.Layout.tabSettings, container, false);
                }

                GetViewElement(settings_view);
                // Company-link logins see the company link row instead of the name row; the result
                // is also stored on MyContext.
                MyContext.CompanyLinkLogin = MyContext.IsCompanyLinkLogin();
                NameViewLayout.Visibility = MyContext.CompanyLinkLogin ? ViewStates.Gone : ViewStates.Visible;
                CompanyLinkLayout.Visibility = MyContext.CompanyLinkLogin ? ViewStates.Visible : ViewStates.Gone;

                CompanyLinkLayout.Click += (a, b) => 
                {
                    StartActivity(new Intent(Activity, typeof(CompanyLinkActivity)));
                };
                // The terms and privacy links open through Xamarin.Essentials, and
                // OpenBrowserWithUri shows a toast if that throws. Neither link checks
                // connectivity first.
                TermsOfUse.Click += async (a, b) =>
                {
                    System.Uri uri = new System.Uri("https://legal.vendor.example/");
                    await OpenBrowserWithUri(uri);
                };

                
                CopyrightLayout.Click += (a, b) =>
                {
                    var intent = new Intent(Activity, typeof(CopyrightActivity));
                    StartActivity(intent);
                };

                PrivacyPolicy.Click += async (a, b) =>
                {
                    System.Uri uri = new System.Uri("https://www.vendor.example/privacy/");
                    await OpenBrowserWithUri(uri);
                };

                // Open a browser for the website
                WebSite.Click += (a, b) =>
                {
                    try
                    {
                        // Unlike the terms and privacy links, the website refuses to open while
                        // offline.
                        if (!MyContext.CheckNetworkConnectivity())
                        {
                            Toast.MakeText(MyContext, "This option is not available while you are offline.", ToastLength.Short).Show();
                            return;
                        }
                        var uri = Android.Net.Uri.Parse(@"https://www.vendor.example");
                        var intent = new Intent(Intent.ActionView, uri);
                        intent.SetFlags(ActivityFlags.ClearTop);

                        // Verify that the intent will resolve to an activity
                        if (intent.ResolveActivity(MyContext.PackageManager) != null)
                        {
                            // The activity starts only when ResolveActivity found an app for the
                            // view intent; otherwise the tap does nothing.
                            MyContext.StartActivity(intent);
                        }

                    }
                    catch (ActivityNotFoundException)
                    {
                        Toast.MakeText(MyContext, "Please install a browser", ToastLength.Long).Show();
                    }
                };

                LogoutBtn.Click += (a, b) =>
                {
                    // A new dialog helper is made on every tap, and DialogID chooses which dialog
                    // it shows.
                    DialogFragmentHelper = new DialogFragmentHelper(MyContext);
                    DialogFragmentHelper.DialogID = (int)DialogFragmentHelper.DialogIDs.LOGOUT;
                    DialogFragmentHelper.Show(FragmentManager, null);
                };

                DeleteMyContent.Click += (a, b) =>
                {
                    DialogFragmentHelper = new DialogFragmentHelper(MyContext);
                    DialogFragmentHelper.DialogID = (int)DialogFragmentHelper.DialogIDs.CLEAR_DATA;
                    // Only the clear-data dialog is given a reference to this fragment.
                    DialogFragmentHelper.SettingsFragment = this;
                    DialogFragmentHelper.Show(FragmentManager, null);
                };


                // Available Storage
                var freestorage = MyContext.GetAvailableInternalMemorySize();



                // Fills the storage bar and the eBinder size label before the free-space label
                // below is set.
                this.EbinderStorageBar();


                var AvailableSpace = MyContext.FormatSize(freestorage);

                AvailableStorage.Text = AvailableSpace + " Free";

                // The version shown is the running assembly's version number.
                AppVersionView.Text = Assembly.GetExecutingAssembly().GetName().Version.ToString();


                if (MyContext.CurrentUser is null)
                {
                    // The user is loaded on demand; Me must be present for the name and company
                    // fields below.
                    MyContext.CurrentUser = MyContext.GetCurrentUser();
                }

                Name = MyContext.CurrentUser.Me.full_name;
                CompanyName = MyContext.CurrentUser.Me.company_name;
                NameView.Text = Name;
                CompanyNameView.Text = CompanyName;

                // SetSwitchProps is async void and not awaited, so the switches may get their
                // stored values after this method has returned the view.
                SetSwitchProps();

                // Change download on wifi only toggle
                DownloadOnWifi.SetOnCheckedChangeListener(this);
                // The fragment itself receives checked changes for both switches, so it must
                // implement the checked-change listener.
                NotificationOption.SetOnCheckedChangeListener(this);

                // The view event is recorded without awaiting the save.
                App.EventRepository.SaveEventAsync(new EventTracker
                {
                    datetime = DateTime.UtcNow,
                    Online = MyContext.CheckNetworkConnectivity(),
                    PageId = (int)Helpers.PageIDHelper.Page.Settings,
                    TrackingEventId = (int)EventTrackerHelper.TrackingID.Settings_ViewDetailsPage
                });

            }
            catch (Exception e)
            {
                // On any failure, whatever view was made so far is returned, which may be the
                // empty placeholder.
                return settings_view;
            }

            return settings_view;
        }

        /// <summary>
        /// Initialized the switch used for download on Wifi, not Wifi or Notification options
        /// </summary>
        private async void SetSwitchProps() 
        {
            try
            {
                // Both values are read for the current user by CUID. If either read fails, the
                // remaining switch keeps its layout default.
                DownloadOnWifi.Checked = await App.DownloadOptionsRepository.DownloadWifiOnlyAsync(MyContext.CUID);
                NotificationOption.Checked = await App.LocalNotificationSettingRepository.GetNotificationSettingAsync(MyContext.CUID);
            }
            catch (Exception)
            {
                return;
            }
        }



        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // Without this flag the framework does not call OnPrepareOptionsMenu on this fragment.
            HasOptionsMenu = true;
        }

        public override void OnPrepareOptionsMenu(IMenu menu)
        {
            // The offline mode item of the shared menu is hidden on the settings screen.
            menu.FindItem(Resource.Id.menu_offline_mode).SetVisible(false);
        }



        /// <summary>
        /// This handles showing and hiding the No connection banner in Settings
        /// If the user goes on and off, the connection toolbar will also go away and stop timer
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnNetworkStatusChanged(object sender, EventArgs e)
        {
            // If there is no connectivity and the offline dialog is not set to close, show the no connection banner
            if (!MyContext.CheckNetworkConnectivity() && !MyContext.offlineDialogClosed)
            {
                // Going offline shows the banner only while offlineDialogClosed is false, then
                // adjusts the logout button for it.
                MyContext.ShowConnectionToolbar(MyContext, ConnectionToolbar, ConnectionText, true);
                ResetLogoutButtonMargin();
                
            }

            // If there is connectivity and the offlineDialog is set to close, hide the no connection banner
            if (MyContext.CheckNetworkConnectivity() && MyContext.offlineDialogClosed)
            {
                // Going back online hides the banner only when offlineDialogClosed is set.
                // HideConnectionToolbar is passed as the callback that later hides it and disposes
                // the timer. When neither condition holds, the banner is left as it is.
                MyContext.ShowConnectionToolbar(MyContext, ConnectionToolbar, ConnectionText, false, HideConnectionToolbar);
            }
        }


        /// <summary>
        /// This method registers the app to listen for network connectivity changing when the app comes into view and uses OnNetworkStatusChanged
        /// which contains the logic for showing the banner
        /// </summary>
        public override void OnStart()
        {
            try
            {
                base.OnStart();
                // Registering here and unregistering in OnStop keeps the callback active only
                // while the fragment is started.
                MyContext.RegisterNetworkMonitor(new System.EventHandler(OnNetworkStatusChanged));
            }
            catch (Exception) { }
        }

        /// <summary>
        /// This method unregisters the app to listen for network connectivity changing when the app goes out of view and uses OnNetworkStatusChanged
        /// which contains the logic for showing hiding the banner
        /// </summary>
        public override void OnStop()
        {
            try
            {
                base.OnStop();
                MyContext.UnRegisterNetworkMonitor(new System.EventHandler(OnNetworkStatusChanged));
                // Resets the flag so the next visit starts with the offline banner allowed to
                // show.
                MyContext.offlineDialogClosed = false;

            }
            catch (Exception) { }

        }


        public override void OnResume()
        {
            try
            {

                base.OnResume();
                // The action bar title belongs to the activity, so it is set back each time this
                // fragment resumes.
                if (MyContext.SupportActionBar.Title != "Settings")
                {
                    MyContext.SupportActionBar.Title = "Settings";
                }

                MyContext.ShowProgressbar(false, "", "Loading...");
                // Recomputed on every resume so that size changes made elsewhere are reflected.
                this.EbinderStorageBar();
            }
            catch (Exception) { }
        }


         /// <summary>
         /// When the user has a connection toolbar visible, the logout button is given more space at the bottom
         /// otherwise the space is set to normal.
         /// </summary>
        private void ResetLogoutButtonMargin()
        {

            // This is called from the timer callback as well as from the network handler, so the
            // layout change is posted to the UI thread.
            base.Activity.RunOnUiThread(() =>
            {
                bool connectionToolbar = ConnectionToolbar.Visibility == ViewStates.Visible;

                // The cast requires the logout button's parent to be a LinearLayout. The margin is
                // in pixels: 400 with the banner showing, 180 otherwise.
                LinearLayout.LayoutParams btnParams = (LinearLayout.LayoutParams)LogoutBtn.LayoutParameters;
                btnParams.BottomMargin = connectionToolbar ? 400 : 180;
                // Assigning the parameters back makes the view apply the new margin.
                LogoutBtn.LayoutParameters = btnParams;
            });
        }


        /********** Properties **********/
        private string AppVersion
        {
            get;
            set;
        }
        private TextView AppVersionView
        {
            get;
            set;
        }

        private TextView AvailableStorage
        {
            get;
            set;
        }
        private string CompanyName
        {
            get;
            set;
        }

        private TextView CompanyNameView
        {
            get;
            set;
        }
        private RelativeLayout CompanyLinkLayout
        {
            get;
            set;
        }
        private RelativeLayout CopyrightLayout
        {
            get;
            set;
        }
        private Button DeleteMyContent
        {
            get;
            set;
        }
        private SwitchCompat DownloadOnWifi
        {
            get;
            set;
        }
        private TextView EbinderStorageSize
        {
            get;
            set;
        }
        private Button LogoutBtn
        {
            get;
            set;
        }
        private string Name
        {
            get;
            set;
        }
        private TextView NameView
        {
            get;
            set;
        }
        private RelativeLayout NameViewLayout
        {
            get;
            set;
        }
        private SwitchCompat NotificationOption
        {
            get;
            set;
        }
        private RelativeLayout PrivacyPolicy
        {
            get;
            set;
        }
        private RelativeLayout TermsOfUse
        {
            get;
            set;
        }

        /// <summary>
        /// Its width is set in pixels by EbinderStorageBar.
        /// </summary>
        private View StorageBarView
        {
            get;
            set;
        }
        private RelativeLayout WebSite
        {
            get;
            set;
        }

    }



}
