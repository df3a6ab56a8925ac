/*
 * Runs a five-page first-run tutorial in a ViewPager. Each page comes from a layout-inflating
 * factory registered on TutorialPagerAdapter before the adapter is attached. The action bar is
 * hidden, and a toolbar carrying the Skip text and an indicator image takes its place. Skip and
 * the last page's button both start NavigationDrawerActivity and log a skip event chosen by
 * PagerCurrentPosition, which this class reads but never assigns.
 */
using System;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using AndroidX.ViewPager.Widget;
using Google.Android.Material.Tabs;
using Android.Views;
using Android.Widget;
using EvveDor.Mobile.Models;
using EvveDor.Mobile.SydneyAndroid.Adapters;
using EvveDor.Mobile.SydneyAndroid.Helpers;
using EvveDor.Mobile.SydneyAndroid.Listeners;
using Color = EvveDor.Mobile.Resources.Color;


namespace EvveDor.Mobile.SydneyAndroid.Activities
{
    /// <summary>
    /// NoHistory means the tutorial is off the back stack once the navigation drawer starts.
    /// </summary>
    [Activity(NoHistory = true, Theme = "@style/CustomActionBarTheme")]
    public class TutorialActivity : BaseActivity
    {
        private TutorialPagerAdapter Adaptor { get; set; }
        /// <summary>
        /// Zero-based page index read by TrackSkip; only values 0 to 4 produce an event.
        /// </summary>
        public int PagerCurrentPosition { get; set; }

        public TextView Skip { get; set; }
        private ViewPager TutorialPager { get; set; }

        private AndroidX.AppCompat.Widget.Toolbar Toolbar { get; set; }
        public ImageView TutorialIndicator { get; set; }
        protected override void OnCreate(Bundle bundle)
        {
            try
            {
                base.OnCreate(bundle);

                SetContentView(Resource.Layout.TutorialLayout);

                TutorialPager = FindViewById<ViewPager>(Resource.Id.tutorialproductclassespager);
                var tutoriaTabLayout = FindViewById<Google.Android.Material.Tabs.TabLayout>(Resource.Id.tutorialtablayout);
                Toolbar = FindViewById<AndroidX.AppCompat.Widget.Toolbar>(Resource.Id.toolbar);
                // The tutorial button menu is inflated into the toolbar before the Skip text and
                // indicator are looked up on it.
                Toolbar.InflateMenu(Resource.Menu.tutorialbuttons);
                Toolbar.SetBackgroundColor(Color.ToolbarColor);


                Skip = Toolbar.FindViewById<TextView>(Resource.Id.tutorialSkip);
                TutorialIndicator = Toolbar.FindViewById<ImageView>(Resource.Id.tutorialIndicator);

                // The tab layout is linked to the pager but hidden, so it shows no visible tabs.
                tutoriaTabLayout.SetupWithViewPager(TutorialPager);
                tutoriaTabLayout.Visibility = ViewStates.Gone;

                if (DeviceScreenType.ScreenType == "Phone" || DeviceScreenType.ScreenType == "SevenInchTablet")
                {
                    RequestedOrientation = ScreenOrientation.Portrait;
                }

                // Navigation starts before the skip event is logged, and the event uses the
                // position at the time of the tap.
                Skip.Click += (sender, args) =>
                {

                    var intent = new Intent(this, typeof(NavigationDrawerActivity));
                    StartActivity(intent);
                    TrackSkip();
                };

                // The adapter is filled by AddAdapterViews before it is assigned to the pager;
                // NotifyDataSetChanged then refreshes the pager with all five pages.
                Adaptor = new TutorialPagerAdapter(SupportFragmentManager);

                AddAdapterViews();

                TutorialPager.Adapter = Adaptor;
                TutorialPager.AddOnPageChangeListener(new TutorialPageListener(this));
                TutorialPager.Adapter.NotifyDataSetChanged();

                // The action bar is hidden so the custom toolbar is the only bar on screen.
                SupportActionBar.Hide();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Maps the current page to a skip event on the first-run page; for example, position 2
        /// logs FtueSkipStep3. Any position outside 0 to 4 logs nothing.
        /// </summary>
        private void TrackSkip()
        {
            switch (PagerCurrentPosition)
            {
                case 0:
                    App.EventRepository.SaveEventAsync(
                        new EventTracker
                        {
                            datetime = DateTime.UtcNow,
                            Online = CheckNetworkConnectivity(),
                            PageId = (int)Pages.FirstRunPage,
                            TrackingEventId = (int)TrackingEvents.FtueSkipStep1
                        });


                    break;

                case 1:
                    App.EventRepository.SaveEventAsync(
                        new EventTracker
                        {
                            datetime = DateTime.UtcNow,
                            Online = CheckNetworkConnectivity(),
                            PageId = (int)Pages.FirstRunPage,
                            TrackingEventId = (int)TrackingEvents.FtueSkipStep2
                        });
                    break;

                case 2:
                    App.EventRepository.SaveEventAsync(
                        new EventTracker
                        {
                            datetime = DateTime.UtcNow,
                            Online = CheckNetworkConnectivity(),
                            PageId = (int)Pages.FirstRunPage,
                            TrackingEventId = (int)TrackingEvents.FtueSkipStep3
                        });
                    break;
                case 3:
                    App.EventRepository.SaveEventAsync(
                        new EventTracker
                        {
                            datetime = DateTime.UtcNow,
                            Online = CheckNetworkConnectivity(),
                            PageId = (int)Pages.FirstRunPage,
                            TrackingEventId = (int)TrackingEvents.FtueSkipStep4
                        });
                    break;
                case 4:
                    App.EventRepository.SaveEventAsync(
                        new EventTracker
                        {
                            datetime = DateTime.UtcNow,
                            Online = CheckNetworkConnectivity(),
                            PageId = (int)Pages.FirstRunPage,
                            TrackingEventId = (int)TrackingEvents.FtueSkipStep5
                        });
                    break;
            }
        }

        /// <summary>
        /// Registration order sets page order. Each factory inflates its layout with i into v with
        /// attachToRoot false, returning a detached view for the adapter to place. Any exception
        /// stops registration, so only the pages added up to that point are shown.
        /// </summary>
        private void AddAdapterViews()
        {
            try
            {
                Adaptor.AddFragmentView((i, v, b) =>
                    i.Inflate(Resource.Layout.TutorialViewOne, v, false));
                Adaptor.AddFragmentView((i, v, b) =>
                    i.Inflate(Resource.Layout.TutorialViewTwo, v, false));
                // The third page's title and description are set in code after inflation,
                // overriding the layout's text.
                Adaptor.AddFragmentView((i, v, b) =>
                {
                    var view = i.Inflate(Resource.Layout.TutorialViewThree, v, false);
                    var title = view.FindViewById<TextView>(Resource.Id.tutorialTitle);
                    var description = view.FindViewById<TextView>(Resource.Id.productDescription);

                    title.Text = "Scan Barcodes and Manage Containers";
                    description.Text = "Scan UPC Codes, Code 128 barcodes, and our QR codes on your containers to access safety and inventory information. Easily manage containers across products and locations. ";

                    return view;
                });
                Adaptor.AddFragmentView((i, v, b) =>
                {
                    var view = i.Inflate(Resource.Layout.TutorialViewFour, v, false);
                    var btnTutorialNavigate = view.FindViewById<Button>(Resource.Id.tutorialNavigate);
                    return view;
                });
                Adaptor.AddFragmentView((i, v, b) =>
                {
                    // On the last page, the navigate button behaves like Skip; with
                    // PagerCurrentPosition at 4, it logs FtueSkipStep5.
                    var view = i.Inflate(Resource.Layout.TutorialViewFive, v, false);
                    var btnTutorialNavigate = view.FindViewById<Button>(Resource.Id.tutorialNavigate);

                    btnTutorialNavigate.Click += (object sender, EventArgs eventArgs) =>
                    {
                        var intent = new Intent(this, typeof(NavigationDrawerActivity));
                        StartActivity(intent);
                        TrackSkip();

                    };

                    return view;
                });
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Back finishes the tutorial and still passes the key to the base handler, so no skip
        /// event is logged on this path.
        /// </summary>
        public override bool OnKeyDown(Keycode keyCode, KeyEvent e)
        {
            if ((keyCode == Keycode.Back))
            {
                Finish();
            }
            return base.OnKeyDown(keyCode, e);
        }
    }
}
