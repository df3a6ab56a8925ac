/*
 * Builds the help menu screen: it picks one of two layouts by Android API level, attaches a click
 * handler to each topic row, and logs a page-view event. Each handler creates an explicit Intent
 * for one help activity and starts it, using the host NavigationDrawerActivity held in MyContext
 * as the context. OnStart sets the action bar title, OnStop resets the activity's
 * offlineDialogClosed flag, and OnPrepareOptionsMenu hides the sort menu item. Unlike
 * FeedbackFragment, it registers no network monitor, so connectivity changes do not affect this
 * screen.
 */
using Android.OS;
using AndroidX.Fragment.App;
using Android.Views;
using Android.Content;
using EvveDor.Mobile.Models;
using EvveDor.Mobile.SydneyAndroid.Activities;
using EvveDor.Mobile.SydneyAndroid.Activities.Help;
using System;
using Android.Widget;

namespace EvveDor.Mobile.SydneyAndroid.Fragments
{
    public class HelpFragment : BaseFragment
    {
        /// <summary>
        /// The only row kept as a property; the other rows are locals captured by their click
        /// lambdas.
        /// </summary>
        RelativeLayout DownloadOptions { get; set; }

        public HelpFragment() { }

        /// <summary>
        /// Used by NewInstance; MyContext must be set before the lifecycle methods below run,
        /// because each of them reads it.
        /// </summary>
        public HelpFragment(NavigationDrawerActivity context)
        {
            MyContext = context;
        }

        public static AndroidX.Fragment.App.Fragment NewInstance(NavigationDrawerActivity context)
        {
            return new HelpFragment(context);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // Placeholder returned if the try block throws before either inflate call assigns the
            // real layout, since the catch swallows the exception and the method still returns
            // view.
            View view = new View(MyContext);

            try
            {
                // API 19 (Android 4.4) and below get the NoIcon layout; newer versions get
                // HelpContent. Both layouts need every id looked up below.
                if ((int)Build.VERSION.SdkInt <= 19)
                {
                    view = inflater.Inflate(Resource.Layout.HelpContent_NoIcon, container, false);   
                }
                else
                    view = inflater.Inflate(Resource.Layout.HelpContent, container, false);

                // A missing id gives null here, and the later Click subscription then throws; the
                // catch stops the block, so rows after that point get no handler and no page view
                // is logged.
                DownloadOptions = view.FindViewById<RelativeLayout>(Resource.Id.hwDownloadOptions);
                var learnMenu = view.FindViewById<RelativeLayout>(Resource.Id.btnLearnMenu);
                var hwView = view.FindViewById<RelativeLayout>(Resource.Id.btnHowViewDoc);
                var hwSave = view.FindViewById<RelativeLayout>(Resource.Id.btnHowSaveDoc);
                var hwRegisterContainer = view.FindViewById<RelativeLayout>(Resource.Id.btnHowToRegisterContainer);
                var hwHowSearch = view.FindViewById<RelativeLayout>(Resource.Id.btnHowSearch);


                var hwScanToSearch = view.FindViewById<RelativeLayout>(Resource.Id.btnHowScanToSearch);
                var hwUpdateInv = view.FindViewById<RelativeLayout>(Resource.Id.btnHowToUpdateInventory);
                var hwSort = view.FindViewById<RelativeLayout>(Resource.Id.btnHowSort);
                var hwCreateAndSearch = view.FindViewById<RelativeLayout>(Resource.Id.btnHowCreateSearch);
                var hwShare = view.FindViewById<RelativeLayout>(Resource.Id.btnHowShare);
                var hwShareIndividual = view.FindViewById<RelativeLayout>(Resource.Id.btnHowSharIndividualDoc);
                var btnHowViewInventory = view.FindViewById<RelativeLayout>(Resource.Id.btnHowViewInventory);
                var btnHowCreateContainer = view.FindViewById<RelativeLayout>(Resource.Id.btnHowCreateContainer);
                var btnGenerateLabels = view.FindViewById<RelativeLayout>(Resource.Id.btnGenerateLabels);
                var lblToDoConfigMessage    = view.FindViewById<View>(Resource.Id.lblToDoConfigMessage);

                // Each handler builds an explicit Intent naming the target activity class, so no
                // intent filter is involved; MyContext serves as both the Intent context and the
                // starter.
                DownloadOptions.Click += (object sender, EventArgs e) =>
                {
                    Intent intent = new Intent(MyContext, typeof(Activities.Help.DownloadOptionsActivity));
                    MyContext.StartActivity(intent);
                };


                learnMenu.Click += (object sender, EventArgs e) =>
                {
                    Intent intent = new Intent(MyContext, typeof(Activities.Help.StorageActivity));
                    MyContext.StartActivity(intent);
                };

                hwView.Click += (object sender, EventArgs e) =>
                {
                    Intent intent = new Intent(MyContext, typeof(Activities.Help.ViewingActivity));
                    MyContext.StartActivity(intent);
                };

                
                hwSave.Click += (object sender, EventArgs e) =>
                {
                    Intent intent = new Intent(MyContext, typeof(Activities.Help.SavingRemovingDocActivity));
                    MyContext.StartActivity(intent);
                };

                
                // This row starts the activity through the fragment's own StartActivity, which
                // requires the fragment to be attached to its host at click time.
                hwRegisterContainer.Click += (object sender, EventArgs e) =>
                {
                    Intent intent = new Intent(MyContext, typeof(Activities.Help.SavingRemovingActivity));
                    StartActivity(intent);
                };

                
                hwHowSearch.Click += (object sender, EventArgs e) =>
                {
                    Intent intent = new Intent(MyContext, typeof(Activities.Help.SearchingEbinderActivity));
                    MyContext.StartActivity(intent);
                };

                
                hwScanToSearch.Click += (object sender, EventArgs e) =>
                {
                    Intent intent = new Intent(MyContext, typeof(Activities.Help.ScanSearchActivity));
                    MyContext.StartActivity(intent);
                };

                
                // The update-inventory row leads to ManagingContainersActivity, so the row id and
                // activity name do not match one to one.
                hwUpdateInv.Click += (object sender, EventArgs e) =>
                {
                    Intent intent = new Intent(MyContext, typeof(Activities.Help.ManagingContainersActivity));
                    MyContext.StartActivity(intent);
                };

                
                // SortingYourEbinder is started like the other topics even though its name lacks
                // the Activity suffix.
                hwSort.Click += (object sender, EventArgs e) =>
                {
                    Intent intent = new Intent(MyContext, typeof(Activities.Help.SortingYourEbinder));
                    MyContext.StartActivity(intent);
                };

                
                hwCreateAndSearch.Click += (object sender, EventArgs e) =>
                {
                    Intent intent = new Intent(MyContext, typeof(Activities.Help.SearchingSDSActivity));
                    MyContext.StartActivity(intent);
                };

                
                hwShare.Click += (object sender, EventArgs e) =>
                {
                    Intent intent = new Intent(MyContext, typeof(Activities.Help.SharingDocumentsActivity));
                    MyContext.StartActivity(intent);
                };

                
                hwShareIndividual.Click += (object sender, EventArgs e) =>
                {
                    Intent intent = new Intent(MyContext, typeof(Activities.Help.SharingDocumentActivity));
                    MyContext.StartActivity(intent);
                };

                
                // These three targets are named without the Activities.Help prefix and resolve
                // through the using directives above.
                btnHowViewInventory.Click += (object sender, EventArgs e) =>
                {
                    Intent intent = new Intent(MyContext, typeof(HelpViewInventoryActivity));
                    MyContext.StartActivity(intent);
                };

                
                btnHowCreateContainer.Click += (object sender, EventArgs e) =>
                {
                    Intent intent = new Intent(MyContext, typeof(HelpCreateContainerActivity));
                    MyContext.StartActivity(intent);
                };

                
                btnGenerateLabels.Click += (object sender, EventArgs e) =>
                {
                    Intent intent = new Intent(MyContext, typeof(GenerateLabelsTopicActivity));
                    MyContext.StartActivity(intent);
                };

                // track page view
                App.EventRepository.SaveEventAsync(
                    new EventTracker()
                    {
                        datetime = DateTime.UtcNow,
                        Online = MyContext.CheckNetworkConnectivity(),
                        PageId = 3, // Help
                        TrackingEventId = 29 // View
                    }
                );
            }
            catch (Exception ex)
            {
            }

            return view;
        }

        /// <summary>
        /// The title is written only when it differs, so coming back to this screen with the title
        /// already set leaves the action bar untouched.
        /// </summary>
        public override void OnStart()
        {
            base.OnStart();

            if (MyContext.SupportActionBar.Title != "Help")
                MyContext.SupportActionBar.Title = "Help";
        }

        /// <summary>
        /// Clears the activity-wide flag that FeedbackFragment's network handler reads, so
        /// whichever screen comes next starts with it false.
        /// </summary>
        public override void OnStop()
        {
            base.OnStop();

            MyContext.offlineDialogClosed = false;
        }

        /// <summary>
        /// Required so the framework calls OnPrepareOptionsMenu for this fragment.
        /// </summary>
        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            HasOptionsMenu = true;
        }

        public override void OnPrepareOptionsMenu(IMenu menu)
        {
            // Hides the sort item while help is shown; like FeedbackFragment, it expects menu_sort
            // to be present in the menu, since FindItem returns null otherwise.
            menu.FindItem(Resource.Id.menu_sort).SetVisible(false).SetVisible(false);
        }
    }
}
