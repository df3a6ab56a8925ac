// Stand-in for a phone's camera scanner screen: the ZXing.Net.Mobile stand-in's running scanner, seen from the phone.
using System;
using System.Reflection;
using Android.Views;

namespace AndroidHost
{
    /// <summary>
    /// The barcode scanner the app runs (ZXing.Mobile.MobileBarcodeScanner of the stand-in): while it
    /// runs it covers the screen with the app's overlay, barcodes go to its handler, back cancels it.
    /// </summary>
    static class Scanner
    {
        static readonly Type ScannerType = Type.GetType("ZXing.Mobile.MobileBarcodeScanner, ZXing.Net.Mobile");

        /// <summary>The scanner running now, or null.</summary>
        static object Active => ScannerType?.GetProperty("Active", BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public)?.GetValue(null);

        static object seen, under;

        /// <summary>
        /// Whether the scanner covers the screen: the scanner screen is an activity, so one the app starts
        /// from the overlay (search, history, a result) comes over it; back from there shows the scanner again.
        /// </summary>
        public static bool Covers(object top)
        {
            var active = Active;
            if (active == null) return false;
            if (!ReferenceEquals(active, seen)) { seen = active; under = top; }
            return ReferenceEquals(top, under);
        }

        /// <summary>The app's overlay over the camera picture, when it gave one.</summary>
        public static View Overlay
        {
            get
            {
                var active = Active;
                if (active == null || !(ScannerType.GetProperty("UseCustomOverlay")?.GetValue(active) is true)) return null;
                return ScannerType.GetProperty("CustomOverlay")?.GetValue(active) as View;
            }
        }

        public static bool IsTorchOn => Active is object active && ScannerType.GetProperty("IsTorchOn")?.GetValue(active) is true;

        /// <summary>The camera sees the barcode: its handler gets the real ZXing.Result; false when no scanner runs.</summary>
        public static bool See(ZXing.Result result)
        {
            var active = Active;
            var handler = active == null ? null : ScannerType.GetProperty("Handler", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public)?.GetValue(active) as Action<ZXing.Result>;
            if (handler == null) return false;
            handler(result);
            return true;
        }

        public static void Cancel()
        {
            var active = Active;
            if (active != null) ScannerType.GetMethod("Cancel", Type.EmptyTypes)?.Invoke(active, null);
        }
    }
}
