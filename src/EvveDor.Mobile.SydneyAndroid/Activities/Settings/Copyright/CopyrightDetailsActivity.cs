using System;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Webkit;
using EvveDor.Mobile.Models;

namespace EvveDor.Mobile.SydneyAndroid.Activities.Settings.Copyright
{
    [Activity(Label = "Copyright Details", Theme = "@style/CustomActionBarTheme", NoHistory = true)]
    public class CopyrightDetailsActivity : BaseActivity
    {
        protected override void OnCreate(Bundle bundle)
        {
            try
            {
                base.OnCreate(bundle);

                SetContentView(Resource.Layout.CopyrightDetails);

                SupportActionBar.SetDisplayHomeAsUpEnabled(true);
                SupportActionBar.SetDisplayShowHomeEnabled(true);

                var title = Intent.GetStringExtra("title");
                var url = Intent.GetStringExtra("url");

                Title = title;

                var copyrightWebview = FindViewById<WebView>(Resource.Id.copyrightWebview);
                // A plain WebViewClient keeps link navigation inside this WebView instead of
                // handing it to an external browser.
                copyrightWebview.SetWebViewClient(new WebViewClient());
                copyrightWebview.Settings.JavaScriptEnabled = true;
                copyrightWebview.LoadUrl(url);

                App.EventRepository.SaveEventAsync(
                        new EventTracker
                        {
                            datetime = DateTime.UtcNow,
                            Online = CheckNetworkConnectivity(),
                            PageId = (int)Pages.CopyrightDetails,
                            TrackingEventId = (int)TrackingEvents.ViewCopyright
                        });
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// The up arrow closes the screen; other items go to the base handler.
        /// </summary>
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item.ItemId == Android.Resource.Id.Home)
            {
                Finish();
                return true;
            }
            return base.OnOptionsItemSelected(item);
        }
    }
}
