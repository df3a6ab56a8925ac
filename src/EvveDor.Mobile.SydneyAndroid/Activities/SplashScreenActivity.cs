/*
 * The launcher activity, also opened by "prinevanebinder" links. It reads the stored API id and
 * key from default shared preferences and builds the user-agent string in MyEnvironment.UserAgent.
 * After a pause it initialises Xamarin.Essentials and routes the user: HomeActivity when both
 * values are empty, NavigationDrawerActivity otherwise. NoHistory keeps it off the back stack, and
 * LoadScreen also runs if setup throws.
 */
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Reflection;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Net;
using Android.OS;
using AndroidX.Core.Content;
using AndroidX.Preference;
using Java.Util;
using EvveDor.Mobile.Managers;
using EvveDor.Mobile.Models;
using EvveDor.Mobile.SydneyAndroid.Helpers;
using Xamarin.Essentials;
using static Android.Content.PM.ActivityInfo;

namespace EvveDor.Mobile.SydneyAndroid.Activities
{
    [IntentFilter(new string[] { Intent.ActionView }, Categories = new string[] { Intent.CategoryDefault, Intent.CategoryBrowsable }, DataScheme = "prinevanebinder")]
    [Activity(Theme = "@style/Theme.Splash", MainLauncher = true, ScreenOrientation = ScreenOrientation.Portrait, NoHistory = true, Exported = true)]
    public class SplashScreenActivity : Activity
    {
        // Both start empty and are set in OnCreate before LoadScreen reads them; if setup throws
        // before that, they stay empty and routing goes to HomeActivity.
        string apiID = "";
        string apiKEY = "";
        // Returns an empty string when "APIID" has never been stored.
        public string GetAPIID()
        {
            ISharedPreferences Prefs = PreferenceManager.GetDefaultSharedPreferences(this);
            String valueTRUE = Prefs.GetString("APIID", "");
            return valueTRUE;
        }
        public string GetAPIKEY()
        {
            ISharedPreferences Prefs = PreferenceManager.GetDefaultSharedPreferences(this);
            String valueTRUE = Prefs.GetString("APIKEY", "");
            return valueTRUE;
        }
        protected override void OnCreate(Bundle savedInstanceState)
        {
            try
            {
                base.OnCreate(savedInstanceState);

                apiID = GetAPIID();
                apiKEY = GetAPIKEY();

                var dst = new DeviceScreenType();
                dst.GetDeviceScreenType(this);

                string version = Android.OS.Build.VERSION.Release.ToString();
                // Any screen type other than "Phone" is reported as "Tablet".
                string formFactor = dst.ScreenType == "Phone" ? dst.ScreenType : "Tablet";
                string devicename = Android.OS.Build.Model;
                MyEnvironment.UserAgent = "eBinder App/" + Assembly.GetExecutingAssembly().GetName().Version + " (" + formFactor + ":" + version + ") " + devicename;

                // Blocks the calling thread, here the UI thread inside OnCreate, for 2000 ms,
                // which keeps the splash theme on screen.
                System.Threading.Thread.Sleep(2000);

                Xamarin.Essentials.Platform.Init(this, savedInstanceState);

                LoadScreen();
            }
            catch (Exception)
            {
                LoadScreen();
            }


        }


        private void LoadScreen()
        {
            // HomeActivity is chosen only when both values are empty; a stored id with an empty
            // key, for example, still opens NavigationDrawerActivity.
            if ((string.IsNullOrEmpty(apiID) && (string.IsNullOrEmpty(apiKEY))))
            {
                StartActivity(typeof(HomeActivity));
            }
            else
            {
                Intent intent = new Intent(this, typeof(NavigationDrawerActivity));

                this.StartActivity(intent);
                
            }
        }

    }

    
}
