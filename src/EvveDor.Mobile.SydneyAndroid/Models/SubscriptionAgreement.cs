/*
 * Holds the views of the subscription agreement screen: the accept and decline text views, the
 * toolbar and a web view.
 */
#region using

using Android.Webkit;
using Android.Widget;

using AndroidX.AppCompat.Widget;

#endregion

namespace EvveDor.Mobile.SydneyAndroid.Models
{
    public class SubscriptionAgreement
    {
        #region properties

        public TextView Accept { get; set; }
        public TextView Decline { get; set; }
        public AndroidX.AppCompat.Widget.Toolbar Toolbar { get; set; }
        public WebView WebView { get; set; }

        #endregion
    }
}
