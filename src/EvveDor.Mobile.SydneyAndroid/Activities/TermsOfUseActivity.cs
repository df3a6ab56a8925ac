/*
 * Shows the terms page from a fixed URL in a WebView with JavaScript enabled, using a plain
 * WebViewClient so links open inside the view. Phones and seven-inch tablets are locked to
 * portrait unless the "shouldRotate" intent extra is true. NoHistory removes the screen from the
 * back stack once it is left.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Webkit;

namespace EvveDor.Mobile.SydneyAndroid.Activities
{
    [Activity(Label = "Terms of Use", Theme = "@style/CustomActionBarTheme",NoHistory = true)]
    public class TermsOfUseActivity : BaseActivity
    {
        private WebView TermsOfUse { get; set; }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            SetContentView(Resource.Layout.TermsOfUse);

            // A true "shouldRotate" extra skips the portrait lock on every screen type.
            if (!Intent.GetBooleanExtra("shouldRotate", false))
            {
                if (DeviceScreenType.ScreenType == "Phone" || DeviceScreenType.ScreenType == "SevenInchTablet")
                {
                    RequestedOrientation = ScreenOrientation.Portrait;
                }
            }

            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            SupportActionBar.SetDisplayShowHomeEnabled(true);

            this.TermsOfUse = FindViewById<WebView>(Resource.Id.copyrightWebview);
            this.TermsOfUse.SetWebViewClient(new WebViewClient());
            this.TermsOfUse.Settings.JavaScriptEnabled = true;
            this.TermsOfUse.LoadUrl("https://terms.example");




        }

        /// <summary>
        /// Every menu item closes the screen, not only the up arrow.
        /// </summary>
        public override bool OnOptionsItemSelected(IMenuItem item)
        {

            Finish();
            return base.OnOptionsItemSelected(item);
        }
    }
}
