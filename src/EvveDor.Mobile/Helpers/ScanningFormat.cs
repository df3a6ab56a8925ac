/*
 * Holds the ZXing barcode format lists for document, container and login scans, a combined list,
 * and a fixed delay value for continuous scanning.
 */
using System.Collections.Generic;
using Android.Graphics;
using Google.Android.Material.Snackbar;
using EvveDor.Mobile.Helpers;
using ZXing;

namespace EvveDor.Mobile.Helpers
{
    public static class ScanningOption
    {
        /// <summary>
        /// List of barcode formats to be given to the scanner to only accept/reject certain 
        /// barmodes.
        /// </summary>
        public static List<ZXing.BarcodeFormat> DocumentFormat
        {
            // Each read builds a new list, so a caller that changes the returned list does not
            // affect later reads; the other properties behave the same way.
            get
            {
                var formatList = new List<ZXing.BarcodeFormat>()
                {
                    ZXing.BarcodeFormat.UPC_A,
                    ZXing.BarcodeFormat.EAN_8,
                    ZXing.BarcodeFormat.EAN_13,
                    ZXing.BarcodeFormat.UPC_E
                };

                return formatList;
            }
        }

        public static List<ZXing.BarcodeFormat> ContainerFormat
        {
            get
            {
                var formatList = new List<ZXing.BarcodeFormat>()
                {
                     ZXing.BarcodeFormat.QR_CODE,
                     ZXing.BarcodeFormat.CODE_128
                };

                return formatList;
            }
        }

        public static List<ZXing.BarcodeFormat> LoginFormat
        {
            get
            {
                var formatList = new List<ZXing.BarcodeFormat>()
                {
                     ZXing.BarcodeFormat.QR_CODE
                };

                return formatList;
            }
        }

        /// <summary>
        /// Combines DocumentFormat and ContainerFormat, for scans where either kind of barcode may
        /// appear.
        /// </summary>
        public static List<ZXing.BarcodeFormat> GetBarcodeFormat
        {
            get
            {
                var formatList = new List<ZXing.BarcodeFormat>()
                {
                    //QR
                    ZXing.BarcodeFormat.QR_CODE,
                    ZXing.BarcodeFormat.CODE_128,
                    ZXing.BarcodeFormat.UPC_A,
                    ZXing.BarcodeFormat.EAN_8,
                    ZXing.BarcodeFormat.EAN_13,
                    ZXing.BarcodeFormat.UPC_E
                };

                return formatList;
            }

        }

        public static int GetDelayBetweenContinuousScan
        {
            get
            {
                // The same fixed value is returned on every read.
                return 3000;
            }
        }
    }
}
