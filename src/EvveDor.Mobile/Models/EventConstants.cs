/*
 * Gives the barcode scanner its own names for EventTracker page and event ids. Each member casts
 * the matching EventTracker value to int, so the numbers stay equal and can be cast back. Single
 * and multi scans each have a document event, a QR container event and a non-QR container event.
 */
namespace EvveDor.Mobile.Models
{
    /// <summary>
    /// Page and event ids recorded by the barcode scanner.
    /// </summary>
    public static class EventConstants
    {
        public enum Pages
        {
            ScanMode = (int)EventTracker.MobilePageId.ScanScreen
        }

        public enum Events
        {
            SingleScanDocument = (int)EventTracker.MobileUsageTrackingEventID.SingleScanUPC,
            SingleScanContainerQr = (int)EventTracker.MobileUsageTrackingEventID.SingleScanQRCode,
            SingleScanContainerNonQr = (int)EventTracker.MobileUsageTrackingEventID.SingleScan128,
            MultiScanDocument = (int)EventTracker.MobileUsageTrackingEventID.MultiScanUPC,
            MultiScanContainerQr = (int)EventTracker.MobileUsageTrackingEventID.MultiScanQRCode,
            MultiScanContainerNonQr = (int)EventTracker.MobileUsageTrackingEventID.MultiScanCode128
        }
    }
}
