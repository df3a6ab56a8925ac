/*
 * Shows the privacy policy text bundled in the app's assets in a WebView, with an up arrow that
 * closes the screen. NoHistory keeps it out of the back stack once the user leaves.
 */
using Android.App;
using Android.OS;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using EvveDor.Mobile.SydneyAndroid.Fragments;
using EvveDor.Mobile.SydneyAndroid.Helpers;

namespace EvveDor.Mobile.SydneyAndroid.Activities
{
    [Activity(Label = "Privacy Policy", Theme = "@style/CustomActionBarTheme", NoHistory = true)]
    public class PrivacyPolicyActivity : BaseActivity
    {
        WebView PrivacyPolicy { get; set; }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            SetContentView(Resource.Layout.PrivacyPolicy);
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            SupportActionBar.SetDisplayShowHomeEnabled(true);
            PrivacyPolicy = FindViewById<WebView>(Resource.Id.PrivacyPolicy);
            // A plain WebViewClient keeps link loads inside this view instead of handing them to a
            // browser.
            PrivacyPolicy.SetWebViewClient(new WebViewClient());
            PrivacyPolicy.Settings.JavaScriptEnabled = true;
            PrivacyPolicy.LoadUrl("file:///android_asset/privacypolicy.txt");
        }

        /// <summary>
        /// Every menu item, including the up arrow, finishes the activity.
        /// </summary>
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            this.Finish();
            return base.OnOptionsItemSelected(item);
        }
    }
}
