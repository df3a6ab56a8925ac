// Stand-in for ZXing.Net.Mobile: the barcode scanner; barcodes come from the host, results are the real ZXing.Result.
using System;
using System.Collections.Generic;
using Android.App;
using Android.Views;

namespace ZXing.Mobile
{
    public partial class MobileBarcodeScanningOptions
    {
        public List<BarcodeFormat> PossibleFormats { get; set; } = new List<BarcodeFormat>();
        public int DelayBetweenContinuousScans { get; set; } = 1000;
    }

    /// <summary>The scanner screen's shared state, as in the real library.</summary>
    public partial class ZxingActivity : Activity
    {
        public static bool ScanContinuously { get; set; }
    }

    /// <summary>
    /// The camera scanner: while a continuous scan runs, each barcode the camera sees (the host's
    /// `scan`, a later step) goes to the handler as a ZXing.Result.
    /// </summary>
    public partial class MobileBarcodeScanner
    {
        /// <summary>The scanner running now, if any.</summary>
        internal static MobileBarcodeScanner Active { get; private set; }

        public static void Initialize(Application app) { }

        public bool UseCustomOverlay { get; set; }
        public View CustomOverlay { get; set; }
        public bool IsTorchOn { get; private set; }

        internal Action<Result> Handler { get; private set; }
        internal MobileBarcodeScanningOptions Options { get; private set; }

        public void ToggleTorch() => IsTorchOn = !IsTorchOn;

        public void ScanContinuously(MobileBarcodeScanningOptions options, Action<Result> scanHandler)
        {
            Options = options ?? new MobileBarcodeScanningOptions();
            Handler = scanHandler;
            ZxingActivity.ScanContinuously = true;
            Active = this;
        }

        public void Cancel()
        {
            Handler = null;
            IsTorchOn = false;
            if (Active == this) Active = null;
        }
    }
}
