/*
 * Serves as the sign-in entry screen. Each tappable view either starts a sign-in or information
 * activity or shows a numbered dialog fragment. Creating the screen also saves a page-view event.
 * A static field holds the current instance so another screen can close it, and Finish clears that
 * field only when it still points at the instance being finished.
 */
using System;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using EvveDor.Mobile.Models;
using EvveDor.Mobile.SydneyAndroid.Activities.Login;
using EvveDor.Mobile.SydneyAndroid.Helpers;

namespace EvveDor.Mobile.SydneyAndroid.Activities
{
    /// <summary>
    /// The sign-in home: the ways to sign in, what a Company Link is, the terms of use and the privacy policy.
    /// </summary>
    [Activity(Label = "eBinder", Theme = "@style/CustomActionBarTheme")]
    public class HomeActivity : BaseActivity
    {
        /// <summary>The open home screen; NavigationDrawerActivity finishes it once signed in.</summary>
        public static HomeActivity homeInstance;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // Set on every create, so a newer home screen replaces the reference to an older one.
            homeInstance = this;

            // Only these two screen types are locked to portrait; any other screen type keeps the
            // orientation the device chooses.
            if (DeviceScreenType.ScreenType == "Phone" || DeviceScreenType.ScreenType == "SevenInchTablet")
            {
                RequestedOrientation = ScreenOrientation.Portrait;
            }

            SetContentView(Resource.Layout.Home);

            FindViewById<Button>(Resource.Id.loginBtn).Click += (sender, e) => StartActivity(new Intent(this, typeof(DomainActivity)));
            FindViewById<View>(Resource.Id.usernameLogin).Click += (sender, e) => StartActivity(new Intent(this, typeof(LoginActivity)));
            FindViewById<View>(Resource.Id.urlLogin).Click += (sender, e) => StartActivity(new Intent(this, typeof(CompanyLinkActivity)));
            // QR-code sign-in reuses the company link screen, adding only a boolean extra set to
            // true.
            FindViewById<View>(Resource.Id.qrCodeLogin).Click += (sender, e) =>
            {
                var intent = new Intent(this, typeof(CompanyLinkActivity));
                intent.PutExtra(CompanyLinkActivity.ExtraQRCode, true);
                StartActivity(intent);
            };
            // The number passed on is the only thing that tells DialogFragmentHelper which dialog
            // to show.
            FindViewById<View>(Resource.Id.whatsCompanyLink).Click += (sender, e) => ShowDialog(14);
            FindViewById<View>(Resource.Id.whatsCompanyLinkQrCode).Click += (sender, e) => ShowDialog(27);
            FindViewById<View>(Resource.Id.termsOfUse).Click += (sender, e) => StartActivity(new Intent(this, typeof(TermsOfUseActivity)));
            FindViewById<View>(Resource.Id.privacyPolicy).Click += (sender, e) => StartActivity(new Intent(this, typeof(PrivacyPolicyActivity)));

            // The save is not awaited, so it runs in the background; Online records connectivity
            // as it was when the screen was created.
            App.EventRepository.SaveEventAsync(new EventTracker
            {
                datetime = DateTime.UtcNow,
                Online = CheckNetworkConnectivity(),
                PageId = (int)EventTracker.MobilePageId.Home,
                TrackingEventId = (int)EventTracker.MobileUsageTrackingEventID.PageView
            });
        }

        private void ShowDialog(int dialogId)
        {
            // Each tap builds a new fragment and shows it with no tag.
            new DialogFragmentHelper(this) { DialogID = dialogId }.Show(SupportFragmentManager, null);
        }

        public override void Finish()
        {
            // The instance check means that finishing an older home screen leaves the reference to
            // a newer one in place.
            if (homeInstance == this)
                homeInstance = null;
            base.Finish();
        }
    }
}
