// Stand-in for Xamarin.Essentials: platform hook-up and the browser.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Android.App;
using Android.Content.PM;
using Android.OS;

namespace Xamarin.Essentials
{
    public static partial class Platform
    {
        /// <summary>The activity Init was last called with.</summary>
        internal static Activity CurrentActivity { get; private set; }

        public static void Init(Activity activity, Bundle bundle) => CurrentActivity = activity;

        /// <summary>Permission answers come back here; the stand-in grants every permission, so there is nothing to wait for.</summary>
        public static void OnRequestPermissionsResult(int requestCode, string[] permissions, Permission[] grantResults) { }
    }

    public enum BrowserLaunchMode
    {
        SystemPreferred = 0,
    }

    /// <summary>The browser: the addresses opened, for the host to print.</summary>
    public static partial class Browser
    {
        static readonly List<Uri> opened = new List<Uri>();

        internal static IReadOnlyList<Uri> Opened
        {
            get { lock (opened) return opened.ToArray(); }
        }

        public static Task<bool> OpenAsync(Uri uri, BrowserLaunchMode launchMode)
        {
            lock (opened) opened.Add(uri);
            return Task.FromResult(true);
        }
    }
}
