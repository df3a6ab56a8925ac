/*
 * Hosts the app's main screen: a side drawer whose entries depend on the signed-in user's role,
 * with each chosen entry swapped in as a fragment in content_frame. OnCreate runs the start-up
 * sequence. It loads API credentials, refreshes the user role, builds the menu and opens the first
 * page. Once the role is known it also requests runtime permissions and, when online, refreshes
 * saved documents and starts a background auto-update. The action-bar scan item opens a continuous
 * barcode scanner with a custom overlay. Permission results come back through waitingForPermission
 * and PermissionRequestCaller, which either start the scan or resume the storage action that asked
 * for them.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using AndroidX.AppCompat.Widget;
using AndroidX.DrawerLayout.Widget;
using Android.Telephony;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using Autofac;
using Java.Lang;
using Microsoft.AppCenter;
using EvveDor.Mobile;
using EvveDor.Mobile.Helpers;
using EvveDor.Mobile.Models;
using EvveDor.Mobile.Models.Documents;
using EvveDor.Mobile.Models.Users;
using EvveDor.Mobile.Permissions;
using EvveDor.Mobile.Permissions.Indexing;
using EvveDor.Mobile.Permissions.EvveDorSearch;
using EvveDor.Mobile.Repositories;
using EvveDor.Mobile.Resources;
using EvveDor.Mobile.SydneyAndroid;
using EvveDor.Mobile.SydneyAndroid.Activities;
using EvveDor.Mobile.SydneyAndroid.Adapters;
using EvveDor.Mobile.SydneyAndroid.Adapters.DraraNiaSearch;
using EvveDor.Mobile.SydneyAndroid.Fragments;
using EvveDor.Mobile.SydneyAndroid.Fragments.ContainerManagement;
using EvveDor.Mobile.SydneyAndroid.Fragments.EvveDorSearch;
using EvveDor.Mobile.SydneyAndroid.Helpers;
using EvveDor.Mobile.SydneyAndroid.Helpers.Scanner;
using EvveDor.Mobile.SydneyAndroid.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Threading.Tasks;
using Fragment = AndroidX.Fragment.App.Fragment;
using ZXing.Mobile;
using Environment = System.Environment;

namespace EvveDor.Mobile.SydneyAndroid.Activities
{
    /// <summary>
    /// Because rotation, screen size and keyboard changes are listed here, the activity is not
    /// recreated for them; OnConfigurationChanged receives them instead and passes them to the
    /// drawer toggle.
    /// </summary>
    [Activity(Label = "eBinder", Theme = "@style/CustomActionBarTheme", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize | ConfigChanges.Keyboard)]
    public class NavigationDrawerActivity : BaseActivity, CompoundButton.IOnCheckedChangeListener
    {
        protected DrawerLayout DrawerLayout { get; set; }

        protected ListView DrawerList { get; set; }

        /// <summary>
        /// Replaced with a new empty list whenever the incomplete-downloads dialog is shown in
        /// ShowNotificationExtras.
        /// </summary>
        public List<SelectedItemData> documentToAdd = new List<SelectedItemData>();
        public List<int> documentToRemove = new List<int>();

        /// <summary>
        /// The order here is the order DetermineMenuItems adds entries; the drawer adapter is built
        /// from this same list, so a clicked position is used directly as an index into it.
        /// </summary>
        private List<NavDrawerMenu> NavDrawerMenu = new List<NavDrawerMenu>();

        /// <summary>
        /// Set in LoadPage from the connectivity check at the time the page was loaded.
        /// </summary>
        public bool appLoadedOnline;

        protected MyActionBarDrawerToggle DrawerToggle { get; set; }

        public string DrawerTitle { get; set; }

        protected string[] MenuTitles { get; set; }

        public bool manualSearch = false;

        Button DoneScanning { get; set; }
        TextView ScanCount { get; set; }
        SwitchCompat ScanMode { get; set; }

        /// <summary>
        /// Static handle to the running instance; OnStart and LoadPage both set it.
        /// </summary>
        public static NavigationDrawerActivity navigationDrawerActivity = null;

        /// <summary>
        /// Background auto-update started by RunAutoUpdate; OnCreate starts another only when this
        /// is null or the previous one has completed or been cancelled.
        /// </summary>
        private Task task;
        /// <summary>
        /// Created at the very end of OnCreate; StartScan uses it, so until then it is null.
        /// </summary>
        private MobileBarcodeScanner scanner;

        /// <summary>
        /// Records whether the caller wants to open rather than save (openPDF) and which caller
        /// asked. DoStoragePermissionRequest reads both to resume that action once storage access
        /// is granted. Request code 101 is shared with the other requests in this class.
        /// </summary>
        public void MakePermissionRequest(bool isOpenRequest, StoragePermissionRequest fileDownloadCaller, List<string> requestedPermissions)
        {
            openPDF = isOpenRequest;
            PermissionRequestCaller = fileDownloadCaller;
            waitingForPermission = PlatformChecks.RequestPermissions(this, requestedPermissions.ToArray(), 101);
        }

        /// <summary>
        /// Hands every touch to ContainerManagementFragment first when it is the visible page, then
        /// still lets normal dispatch run, so both see the event.
        /// </summary>
        public override bool DispatchTouchEvent(MotionEvent ev)
        {
            Fragment page = SupportFragmentManager.FindFragmentById(Resource.Id.content_frame);
            if ((page != null) && (page is ContainerManagementFragment))
                ((ContainerManagementFragment)page).DispatchTouch(ev);
            return base.DispatchTouchEvent(ev);
        }

        /// <summary>
        /// Only the scan-mode switch is handled: checking it turns on continuous scanning and shows
        /// the Done button and counter, unchecking hides them again.
        /// </summary>
        public void OnCheckedChanged(CompoundButton buttonView, bool isChecked)
        {
            switch (buttonView.Id)
            {
                case Resource.Id.swScanMode:
                    ZxingActivity.ScanContinuously = isChecked;
                    DoneScanning.Visibility = isChecked ? ViewStates.Visible : ViewStates.Gone;
                    ScanCount.Visibility = isChecked ? ViewStates.Visible : ViewStates.Gone;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// The drawer toggle gets the first chance at every item, so the home icon opens and closes
        /// the drawer instead of reaching the switch below.
        /// </summary>
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if (DrawerToggle.OnOptionsItemSelected(item))
                return true;
            switch (item.ItemId)
            {
                case Resource.Id.action_scan:
                    try
                    {
                        // On API 23 and up the camera permission is checked at run time; when it
                        // is still listed in permissionsToRequest, the scan is deferred. The
                        // caller is marked as Scanner so OnRequestPermissionsResult starts it
                        // after the grant.
                        if ((int)Build.VERSION.SdkInt >= 23) CheckCameraPermission(true);

                        if (permissionsToRequest.Contains(Android.Manifest.Permission.Camera))
                        {
                            PermissionRequestCaller = StoragePermissionRequest.Scanner;
                            waitingForPermission = PlatformChecks.RequestPermissions(this, permissionsToRequest.ToArray(), 101);
                        }
                        else
                        {
                            StartScan();
                        }
                    }
                    catch (System.Exception exception)
                    {
                    }
                    return true;
                default:
                    return base.OnOptionsItemSelected(item);
            }
        }

        /// <summary>
        /// Builds the scanner overlay with a top toolbar (cancel, search, history) and a bottom
        /// toolbar (flash, scan-mode switch, counter, Done). It wires each button to the scanner or
        /// to a ScanHelper, then starts scanning with ScanHelper.ProcessScanResult as the result
        /// callback. Any exception is swallowed, so a failure leaves no scanner on screen.
        /// </summary>
        public void StartScan()
        {
            try
            {
                ScanHelper scanHelper = new ScanHelper(this, scanner, ScanHelper.Caller.Ebinder);

                scanner.UseCustomOverlay = true;

                View customOverlay = LayoutInflater.FromContext(this).Inflate(Resource.Layout.ScanningLayout, null);

                AndroidX.AppCompat.Widget.Toolbar toolbar = customOverlay.FindViewById<AndroidX.AppCompat.Widget.Toolbar>(Resource.Id.scan_actionbar);
                toolbar.SetBackgroundResource(Resource.Color.black);
                toolbar.InflateMenu(Resource.Menu.scan_menu);
                AndroidX.AppCompat.Widget.Toolbar bottomToolbar = customOverlay.FindViewById<AndroidX.AppCompat.Widget.Toolbar>(Resource.Id.bottomToolbar);
                bottomToolbar.SetBackgroundResource(Resource.Color.black);
                bottomToolbar.InflateMenu(Resource.Menu.scan_menu_bottom);
                ImageButton flashButton = bottomToolbar.FindViewById<ImageButton>(Resource.Id.FlashButton);

                // Invisible rather than Gone, so the button keeps its place in the bottom toolbar
                // when the device has no flash.
                var hasFlash = PackageManager.HasSystemFeature(PackageManager.FeatureCameraFlash);
                flashButton.Visibility = hasFlash ? ViewStates.Visible : ViewStates.Invisible;
                flashButton.Click += (a, b) =>
                {
                    scanner.ToggleTorch();
                    // The icon shows the next action: with the torch on it shows the flash-off
                    // icon.
                    var resId = scanner.IsTorchOn ? Resource.Drawable.ic_flash_off : Resource.Drawable.ic_flash;
                    flashButton.SetImageResource(resId);
                };

                TextView cancel_Action = toolbar.FindViewById<TextView>(Resource.Id.cancel_action);
                cancel_Action.Click += (sender, e) =>
                {
                    scanner.Cancel();
                };
                ImageButton open_Search = toolbar.FindViewById<ImageButton>(Resource.Id.open_search);
                open_Search.Click += (sender, e) =>
                {
                    scanHelper.OpenBarcodeSearch();
                };
                ImageButton open_History = toolbar.FindViewById<ImageButton>(Resource.Id.open_history);
                open_History.Click += (sender, e) =>
                {
                    scanHelper.OpenScanHistory();
                };
                // The switch reports to this activity's OnCheckedChanged, which toggles continuous
                // mode and the visibility of the counter and Done button.
                ScanMode = bottomToolbar.FindViewById<SwitchCompat>(Resource.Id.swScanMode);
                ScanMode.SetOnCheckedChangeListener(this);
                ScanCount = bottomToolbar.FindViewById<TextView>(Resource.Id.tvScanCount);
                ScanCount.Visibility = ViewStates.Gone;

                // ScanHelper keeps these views so its result handling can read the mode and update
                // the count.
                scanHelper.ScanMode = ScanMode;
                scanHelper.ScanCount = ScanCount;

                DoneScanning = bottomToolbar.FindViewById<Button>(Resource.Id.btnDoneScanning);
                DoneScanning.Visibility = ViewStates.Gone;
                // In continuous mode the collected scans are processed only when Done is pressed.
                DoneScanning.Click += async (sender, e) =>
                {
                    await scanHelper.ProcessMultiScan();
                };
                scanner.CustomOverlay = customOverlay;

                MobileBarcodeScanningOptions options = new MobileBarcodeScanningOptions
                {
                    PossibleFormats = ScanningOption.GetBarcodeFormat,
                    DelayBetweenContinuousScans = ScanningOption.GetDelayBetweenContinuousScan
                };

                // The library always runs in continuous mode; whether results are handled one at a
                // time or collected is left to the ZxingActivity flag.
                scanner.ScanContinuously(options, scanHelper.ProcessScanResult);

                // Clears the flag that OnCheckedChanged sets, so a new session does not carry over
                // continuous mode from the previous one.
                ZxingActivity.ScanContinuously = false;

                // Not awaited: the event is saved in the background, and its failures are not
                // caught here.
                App.EventRepository.SaveEventAsync(new EventTracker
                {
                    action = "Scan",
                    category = "Scan",
                    datetime = DateTime.UtcNow,
                    label = "",
                    value = 1
                });
            }
            catch (System.Exception ex)
            {
            }
        }

        /// <summary>
        /// Shows title changes on the support action bar; the colour argument is ignored.
        /// </summary>
        protected override void OnTitleChanged(Java.Lang.ICharSequence title, Android.Graphics.Color color)
        {
            SupportActionBar.Title = title.ToString();
        }

        protected override void OnPostCreate(Bundle savedInstanceState)
        {
            try
            {
                base.OnPostCreate(savedInstanceState);
                // Brings the drawer indicator in line with the drawer's open or closed state after
                // the state is restored.
                DrawerToggle.SyncState();
            }
            catch (System.Exception exception)
            {
            }
        }

        public override void OnConfigurationChanged(Configuration newConfig)
        {
            base.OnConfigurationChanged(newConfig);
            DrawerToggle.OnConfigurationChanged(newConfig);
        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            MenuInflater.Inflate(Resource.Menu.ab_search_menu, menu);

            return base.OnPrepareOptionsMenu(menu);
        }

        /// <summary>
        /// Builds the drawer entries. eBinder, Settings and Help are always added. Search and
        /// Containers need their permissions, and Feedback needs an account administrator,
        /// administrator or manager role. Example: a user with neither permission and another role
        /// gets Titles[0], [3] and [4] at positions 0, 1 and 2. LoadFragment switches on the title
        /// text, so an entry opens a page only if its Titles string equals one of those case
        /// labels. The list is only ever appended to, so a second call would duplicate entries.
        /// </summary>
        private void DetermineMenuItems()
        {
            NavDrawerMenu.Add(new Resources.NavDrawerMenu()
            {
                Title = EvveDor.Mobile.Resources.NavDrawerMenu.Titles[0],
                UnSelectedTitleImage = "icon_ebinder",
                SelectedTitleImage = "icon_ebinder_selected"
            });

            EvveDorSearchPermission evvedorSearchPermission = new EvveDorSearchPermission(CurrentUser.UserRole.permissions);
            if (evvedorSearchPermission.Access())
            {
                NavDrawerMenu.Add(new Resources.NavDrawerMenu()
                {
                    Title = EvveDor.Mobile.Resources.NavDrawerMenu.Titles[1],
                    UnSelectedTitleImage = "ic_nav_search",
                    SelectedTitleImage = "ic_nav_search_selected"
                });
            }

            Container permission = new Container(CurrentUser.UserRole.permissions);
            if ( permission.Access )
            {
                NavDrawerMenu.Add(new Resources.NavDrawerMenu()
                {
                    Title = EvveDor.Mobile.Resources.NavDrawerMenu.Titles[2],
                    UnSelectedTitleImage = "ic_containers_nav",
                    SelectedTitleImage = "ic_containers_nav_selected"
                });
            }

            NavDrawerMenu.Add(new Resources.NavDrawerMenu
            {
                Title = EvveDor.Mobile.Resources.NavDrawerMenu.Titles[3],
                UnSelectedTitleImage = "icon_settings",
                SelectedTitleImage = "icon_settings_selected"
            });
            NavDrawerMenu.Add(new Resources.NavDrawerMenu
            {
                Title = EvveDor.Mobile.Resources.NavDrawerMenu.Titles[4],
                UnSelectedTitleImage = "icon_help",
                SelectedTitleImage = "icon_help_selected"
            });

            // Feedback is the last entry when present, so adding it never shifts the positions of
            // the others.
            if(CurrentUser.UserRole.type == EvveDor.Mobile.Models.Role.RoleType.AccountAdministrator || CurrentUser.UserRole.type == EvveDor.Mobile.Models.Role.RoleType.Administrator || CurrentUser.UserRole.type == EvveDor.Mobile.Models.Role.RoleType.Manager)
            {
                NavDrawerMenu.Add(new Resources.NavDrawerMenu
                {
                    Title = EvveDor.Mobile.Resources.NavDrawerMenu.Titles[5],
                    UnSelectedTitleImage = "icon_feedback",
                    SelectedTitleImage = "icon_feedback_selected"
                });
            }
        }

        /// <summary>
        /// async void: Android regains control at the first await and moves on to OnStart and
        /// OnResume while the rest of this method is still pending. On any exception the catch
        /// still tries to show a page and hides the progress bar.
        /// </summary>
        protected override async void OnCreate(Bundle bundle)
        {
            try
            {
                base.OnCreate(bundle);
                ShowProgressbar(true, "", "Loading...");
                SetContentView(Resource.Layout.NavigationDrawer);
                DrawerLayout = FindViewById<DrawerLayout>(Resource.Id.DrawerLayout);
                DrawerList = FindViewById<ListView>(Resource.Id.MenuContent);
                SupportActionBar.SetDisplayShowTitleEnabled(true);
                SupportActionBar.SetDisplayShowHomeEnabled(false);

                //Set the drawer shadow
                DrawerLayout.SetDrawerShadow(Resource.Drawable.drawer_bg, (int)GravityFlags.Start);

                DrawerToggle = new MyActionBarDrawerToggle(this, DrawerLayout, Resource.Drawable.ic_action_drawer, Resource.String.drawer_open, Resource.String.drawer_close);
                // UserPermissions gets the credentials before the role refresh below.
                APIID = GetAPIID();
                APIKEY = GetAPIKEY();

                UserPermissions.ApiId = APIID;
                UserPermissions.ApiKey = APIKEY;

                ApplicationStart applicationStart = new ApplicationStart(this);
                applicationStart.InitializeAndroidDependecies();

                // The role is refreshed before DetermineMenuItems, which filters the drawer
                // entries by that role's permissions.
                await UpdateUserRole();
                            
                CUID = GetCUID();
                MyEnvironment.Environment= GetEnvironment();
                CurrentUser = GetCurrentUser();

                // Ensures the steps below, which read CurrentUser, have an object to work with.
                if (CurrentUser == null)
                {
                    CurrentUser = new EvveDor.Mobile.Models.Users.User();
                }

                UserPermissions.CurrentUser = CurrentUser;

                AutoUpdateServiceIntent = new Intent(this, typeof(AutoUpdateService));

                EbinderData = new List<Document>();

                UserCustomGroups = new List<EvveDor.Mobile.Models.Groups>();

                UserLocations = new List<EvveDor.Mobile.Models.Locations>();

                EbinderCards = new EbinderCards(this);

                // Per-user folder under the app's files directory, e.g. CUID 42 gives
                // "<FilesDir>/42".
                UserFilesPath = this.FilesDir.AbsolutePath + "/" + CUID.ToString();

                SelectedArchievedStatus = "A";

                DetermineMenuItems();

                // Always the eBinder title, because that entry is added first.
                DrawerTitle = NavDrawerMenu[0].Title;

                DrawerList.Adapter = new NavDrawerMenuAdapter(this, NavDrawerMenu);
                // The position indexes NavDrawerMenu because the adapter was built from the same
                // list.
                DrawerList.ItemClick += (sender, args) => LoadFragment(args.Position);
                DrawerList.SetItemChecked(0, true);

                SupportActionBar.SetDisplayHomeAsUpEnabled(true);
                SupportActionBar.SetHomeButtonEnabled(true);

                // Both open and close reset the title and rebuild the options menu through
                // InvalidateOptionsMenu.
                DrawerToggle.DrawerClosed += (a, b) =>
                {
                    SupportActionBar.Title = DrawerTitle;
                    InvalidateOptionsMenu();
                };
                DrawerToggle.DrawerOpened += (a, b) =>
                {
                    SupportActionBar.Title = DrawerTitle;
                    InvalidateOptionsMenu();
                };
                DrawerLayout.AddDrawerListener(DrawerToggle);

                // Shows the first page before the permission prompts, so the dialog appears over
                // it.
                LoadPage(bundle);

                // The checks collect missing runtime permissions into permissionsToRequest, and
                // the request below asks for all of them at once.
                if ((int) Build.VERSION.SdkInt >= 23)
                {
                    CheckPermission();
                    CheckCameraPermission(false);
                }

                if (permissionsToRequest.Any())
                {
                    waitingForPermission = PlatformChecks.RequestPermissions(this, permissionsToRequest.ToArray(),
                        101);
                }

                InitializeFactories();

                // Online only. The saved-documents update runs once: its flag is persisted only
                // after a successful update, so a false result means it is tried again on the next
                // start.
                if (CheckNetworkConnectivity())
                {
                    if (!IsSavedDocumentsUpdated())
                    {
                        SavedDocumentsUpdate savedDocs = new SavedDocumentsUpdate(CUID, APIID, APIKEY, App.DocumentsRepository, App.DocumentLocationRepository, App.DocumentCustomGroupsRepository);
                        var updated = await savedDocs.UpdateAllSavedDoc();
                        if (updated)
                        {
                            SaveIsSavedDocumentsUpdated(true);
                        }
                    }

                    // An auto-update still running is left alone; a new one starts only when none
                    // exists or the last has completed or been cancelled.
                    if (task != null)
                    {
                        if (task.IsCompleted || task.IsCanceled)
                        {
                            RunAutoUpdate();
                        }
                    }
                    else
                    {
                        RunAutoUpdate();
                    }
                }

                EnableLocationNotification();

                ShowNotificationExtras();

                if (CheckNetworkConnectivity())
                {
                    // Gets the app's assembly version and passes it into the alert timer.
                    AlertMessageHelper alertMessageHelper = new AlertMessageHelper(Assembly.GetExecutingAssembly().GetName().Version.ToString());
                    alertMessageHelper.StartTimer();
                }

                if (CurrentUser != null && CurrentUser.Me != null)
                {
                    AppCenter.SetUserId(CurrentUser.Me.id.ToString());
                }

                // The scanner is ready only from this point; before it, StartScan meets a null
                // scanner inside its own catch.
                MobileBarcodeScanner.Initialize(Application);
                scanner = new MobileBarcodeScanner();
            }
            catch (System.Exception ex)
            {
                LoadPage(bundle);
                ShowProgressbar(false, "", "");
            }
        }

        /// <summary>
        /// Reads the extras of the launching intent. When there are failed downloads and the
        /// location-notification flag is set, it shows a toast explaining the cause, with no
        /// connectivity checked before no storage. It then shows a non-cancellable dialog (ID 25)
        /// listing the failed items.
        /// </summary>
        private void ShowNotificationExtras()
        {
            IList<string> failedDownloads = Intent.GetStringArrayListExtra("incompletedownloads");
            bool isLocationNotification = Intent.GetBooleanExtra("IsLocationNotificationActive", false);
            bool noConnectivity = Intent.GetBooleanExtra("noconnectivity", false);
            bool noStorageSpace = Intent.GetBooleanExtra("nostorageSpace", false);

            // The && binds after the &, so the null check still stops evaluation before Count is
            // read: null gives false, and a non-empty list with the flag false gives false.
            if (failedDownloads != null && failedDownloads.Count > 0 & isLocationNotification)
            {
                if (noConnectivity)
                    Toast.MakeText(this, "The highlighted documents could not be saved to the device because the data connection was lost. Please connect your device to the internet and try again.", ToastLength.Long).Show();
                else if (noStorageSpace)
                    Toast.MakeText(this, "You do not have sufficient disk space to complete this request. Some documents may not be saved to the device", ToastLength.Long).Show();
                else
                    Toast.MakeText(this, "Something went wrong. Please try again.", ToastLength.Short).Show();

                DialogFragmentHelper alert = new DialogFragmentHelper(this)
                {
                    DialogID = 25,
                    InCompleteDownloadProducts = failedDownloads.ToList()
                };
                documentToAdd = new List<SelectedItemData>();
                alert.Cancelable = false;
                alert.Show(SupportFragmentManager, null);
            }
        }

        /// <summary>
        /// LongRunning asks for a dedicated thread rather than a pool thread. AutoUpdate is
        /// assigned on that thread, and exceptions thrown inside stay in the task without being
        /// observed here.
        /// </summary>
        private void RunAutoUpdate()
        {
            task = Task.Factory.StartNew(() =>
            {
                AutoUpdate = new Helpers.AutoUpdate(this);
                AutoUpdate.DoAutoUpdate(null);
            }, TaskCreationOptions.LongRunning);
        }

        protected override void OnResume()
        {
            try
            {
                base.OnResume();

                // Rebuilds the documents repository when the static reference has been cleared.
                if (App.DocumentsRepository == null)
                {
                    App.DocumentsRepository = new DocumentsRepository();
                }
            }
            catch (System.Exception exception)
            {
            }
        }

        protected override void OnStart()
        {
            try
            {
                base.OnStart();
                // Points the static handle at this instance each time the activity becomes
                // visible.
                navigationDrawerActivity = this;
            }
            catch (System.Exception exception)
            {
            }
        }

        protected override void OnPause()
        {
            base.OnPause();
        }

        protected override void OnRestart()
        {
            try
            {
                base.OnRestart();
            }
            catch (System.Exception exception)
            {
            }
        }

        /// <summary>
        /// Passes the result to Xamarin.Essentials first. It acts only if this class is waiting,
        /// and the flag is cleared at once. A camera grant for a Scanner request starts the scan.
        /// The first storage entry decides the rest: a denial shows a toast, a grant resumes the
        /// recorded storage action exactly once. Example: [Camera denied, WriteExternalStorage
        /// granted] skips the camera branch and runs DoStoragePermissionRequest.
        /// </summary>
        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults)
        {
            Xamarin.Essentials.Platform.OnRequestPermissionsResult(requestCode, permissions, grantResults);
            base.OnRequestPermissionsResult(requestCode, permissions, grantResults);
            if (waitingForPermission)
            {
                waitingForPermission = false;
                for (var i = 0; i < permissions.Length; i++)
                {
                    if (permissions[i] == Android.Manifest.Permission.Camera && grantResults[i] == Permission.Granted && PermissionRequestCaller == StoragePermissionRequest.Scanner)
                    {
                        StartScan();
                        return;
                    }
                    if (permissions[i] == Android.Manifest.Permission.WriteExternalStorage || permissions[i] == Android.Manifest.Permission.ReadExternalStorage)
                    {
                        if (grantResults[i] == Permission.Denied)
                        {
                            Toast.MakeText(this, storagePermissionmessage, ToastLength.Short).Show();
                            return;
                        }
                        else
                            DoStoragePermissionRequest();
                        break;
                    }
                }
            }


        }

        /// <summary>
        /// Resumes the action that asked for storage access through that class's static instance;
        /// for the eBinder adapter, openPDF picks downloading the PDF over saving to the device.
        /// The Scanner caller and any others do nothing here.
        /// </summary>
        private void DoStoragePermissionRequest()
        {
            switch (PermissionRequestCaller)
            {
                case StoragePermissionRequest.EbinderAdapter:
                    if (openPDF)
                        EbinderAdapter.ebinderAdapter.DownloadPDF();
                    else
                        EbinderAdapter.ebinderAdapter.SaveToDevice(0);
                    break;
                case StoragePermissionRequest.EbinderFragment:
                    EbinderFragment.ebinderFragment.StartSaveTask();
                    break;
                case StoragePermissionRequest.EvveDorSearch:
                    EvveDorSearchAdapter.evveDorSearchAdapter.DownloadPDF();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// A null bundle means a fresh start, so the default page is chosen here; with a saved
        /// bundle no fragment is loaded by this method. It also records connectivity, registers the
        /// alarm-change receiver, schedules updates and finishes HomeActivity. Exceptions are
        /// swallowed.
        /// </summary>
        private void LoadPage(Bundle bundle)
        {
            try
            {
                if (bundle == null)
                {
                    // When the default home is the search tab, this uses the search entry's index.
                    // FindIndex returns -1 when the user has no search entry, and Max turns that
                    // into 0, e.g. menu [eBinder, Settings, Help] opens eBinder.
                    int currentPage = (CurrentUser.DefaultHomePage == EvveDor.Mobile.Settings.Settings.Tab.SelteVelSearch ? System.Math.Max(0, NavDrawerMenu.FindIndex(m => m.Title == EvveDor.Mobile.Resources.NavDrawerMenu.Titles[1])) : 0);
                    LoadFragment(currentPage);
                }

                appLoadedOnline = CheckNetworkConnectivity() ? true : false;

                navigationDrawerActivity = this;
                RegisterReceiver(broadcastReceiver, new IntentFilter(Android.App.AlarmManager.ActionNextAlarmClockChanged));
                ScheduleAutoUpdates();

                // Closes the HomeActivity instance and clears its handle.
                if (HomeActivity.homeInstance != null)
                {
                    HomeActivity.homeInstance.Finish();
                    HomeActivity.homeInstance = null;
                }
            }
            catch (System.Exception exception)
            {
            }
        }

        /// <summary>
        /// Shows the drawer entry at this position. The eBinder entry first loads card columns and,
        /// when online, eBinder data. Online, Search and Containers refresh the user role first.
        /// Offline, or without the permission, they show a toast and return before any transaction.
        /// Otherwise the fragment replaces content_frame and the title and drawer are updated.
        /// async void, so callers do not wait for it.
        /// </summary>
        public async void LoadFragment(int position)
        {
            try
            {
                DrawerList.SetItemChecked(position, true);
                const string ARG_MY_NUMBER = "menu_number";
                // A title that matches no case leaves this plain fragment, which is then committed
                // as an empty page.
                var fragment = new Fragment();

                if (this.CurrentFocus != null)
                {
                    InputMethodManager inputMethodManager = (InputMethodManager)GetSystemService(Context.InputMethodService);
                    inputMethodManager.HideSoftInputFromWindow(CurrentFocus.WindowToken, HideSoftInputFlags.NotAlways);
                }

                switch (NavDrawerMenu[position].Title)
                {
                    case "eBinder":
                        try
                        {

                            await GetEbinderCardColoumns();

                            if (CheckNetworkConnectivity())
                                await GetEbinderData(1, false, "");
                        }
                        catch (WebException webEx)
                        {
                            ShowProgressbar(false, "", "Loading...");
                            ExceptionHandler exceptionHandler = new ExceptionHandler();
                            exceptionHandler.HandleException(this, webEx, null, null, null, null, 0);
                        }
                        catch (System.Exception ex)
                        {
                            ShowProgressbar(false, "", "Loading...");
                        }

                        fragment = EbinderFragment.NewInstance(this);
                        break;
                    case "EvveDor Search":
                        fragment = EvveDorSearchFragment.NewInstance(this);
                        break;
                    case "Containers":
                        fragment = ContainerManagementFragment.NewInstance(this);
                        break;
                    case "Settings":
                        fragment = SettingsFragment.NewInstance(this);
                        break;
                    case "Help":
                        fragment = HelpFragment.NewInstance(this);
                        break;
                    case "Feedback":
                        fragment = FeedbackFragment.NewInstance(this);
                        break;
                    default:
                        break;
                }

                if ( CheckNetworkConnectivity() )
                {
                    if ( NavDrawerMenu[position].Title == "EvveDor Search" || NavDrawerMenu[position].Title == "Containers" )
                    {
                        await UpdateUserRole();
                    }
                }

                // Uses the role from UserPermissions, so a refresh done just above is reflected in
                // these checks.
                EvveDorSearchPermission evvedorSee = new EvveDorSearchPermission(UserPermissions.CurrentUser.UserRole.permissions);
                Container ContainerPermission = new Container(UserPermissions.CurrentUser.UserRole.permissions);

                if (CurrentUser != null && CurrentUser.Me != null && !string.IsNullOrEmpty(CurrentUser.Me.company_name))
                    SupportActionBar.Subtitle = position == 0 ? CurrentUser.Me.company_name : "";

                if ( !CheckNetworkConnectivity() )
                {
                    if (NavDrawerMenu[position].Title == "EvveDor Search" || NavDrawerMenu[position].Title == "Containers" )
                    {
                        Toast.MakeText(this, "This option is not available while you are offline.", ToastLength.Short).Show();
                        return;
                    }
                }

                if ((NavDrawerMenu[position].Title == "EvveDor Search" && !evvedorSee.Access()) || (NavDrawerMenu[position].Title == "Containers" && !ContainerPermission.Access))
                {
                    Toast.MakeText(this, "You do not have access to this feature. Please contact your administrator for assistance.", ToastLength.Short).Show();
                    return;
                }

                // The position is passed to the fragment under "menu_number".
                Bundle arguments = new Bundle();
                arguments.PutInt(ARG_MY_NUMBER, position);
                fragment.Arguments = arguments;

                SupportFragmentManager.BeginTransaction().Replace(Resource.Id.content_frame, fragment).AddToBackStack(null).Commit();
                // Runs the replace now, so FindFragmentById in OnKeyDown and DispatchTouchEvent
                // sees the new page straight away.
                SupportFragmentManager.ExecutePendingTransactions();

                DrawerList.SetItemChecked(position, true);
                DrawerTitle = NavDrawerMenu[position].Title;
                SupportActionBar.Title = DrawerTitle;
                DrawerLayout.CloseDrawer(DrawerList);
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// Back on the eBinder page, or on the search page when search is the default home,
        /// finishes the activity. Any other page falls through to normal back handling, which pops
        /// the fragment back stack.
        /// </summary>
        public override bool OnKeyDown([GeneratedEnum] Keycode keyCode, KeyEvent e)
        {
            if (keyCode == Keycode.Back)
            {
                Fragment page = SupportFragmentManager.FindFragmentById(Resource.Id.content_frame);
                if (((page != null) && ((page is EbinderFragment)
                    || ((CurrentUser.DefaultHomePage == EvveDor.Mobile.Settings.Settings.Tab.SelteVelSearch) && (page != null) && (page is EvveDorSearchFragment)))))
                {
                    Finish();
                }
            }

            return base.OnKeyDown(keyCode, e);
        }

        /// <summary>
        /// Sets a repeating alarm only when none is set and the service intent exists. The first
        /// trigger is the current local time plus 2 hours, then every 7,200,000 ms (2 hours). RTC
        /// alarms do not wake the device; they fire the next time it is awake.
        /// </summary>
        private void ScheduleAutoUpdates()
        {
            if (!IsAlarmSet() && AutoUpdateServiceIntent != null)
            {
                alarm = (Android.App.AlarmManager)GetSystemService(AlarmService);

                Java.Util.Calendar tmrws8AM = Java.Util.Calendar.GetInstance(Java.Util.TimeZone.Default);

                tmrws8AM.Add(Java.Util.CalendarField.HourOfDay, 2);
                // CancelCurrent replaces any existing pending intent for this service intent
                // before the alarm is set.
                pendingServiceIntent = PendingIntent.GetService(this, 0, AutoUpdateServiceIntent, PendingIntentFlags.CancelCurrent);
                alarm.SetRepeating(AlarmType.Rtc, tmrws8AM.TimeInMillis, 7200000L, pendingServiceIntent);
            }
        }
    }
}
