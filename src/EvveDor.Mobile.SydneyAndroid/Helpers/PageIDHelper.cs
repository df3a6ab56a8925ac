using EvveDor.Mobile.Models;

namespace EvveDor.Mobile.SydneyAndroid.Helpers
{
    /// <summary>
    /// Page ids of the usage events.
    /// </summary>
    public static class PageIDHelper
    {
        public enum Page
        {
            Settings = EventTracker.MobilePageId.Settings
        }
    }

    /// <summary>
    /// Event ids of the usage events.
    /// </summary>
    public static class EventTrackerHelper
    {
        public enum TrackingID
        {
            Settings_ViewDetailsPage = EventTracker.MobileUsageTrackingEventID.PageView
        }
    }
}
