using EvveDor.Mobile.Models;

namespace EvveDor.Mobile.Resources
{
    /// <summary>
    /// Pages of the usage events, by their place in the app.
    /// </summary>
    public static class PageDictionary
    {
        public enum Page
        {
            EsdsFragment = EventTracker.MobilePageId.Settings
        }
    }

    /// <summary>
    /// Usage events, by what the user did.
    /// </summary>
    public static class TrackEventDictionary
    {
        public enum EventType
        {
            NotificationsTurnedOn = EventTracker.MobileUsageTrackingEventID.LocalNotificationEnabled,
            NotificationsTurnedOff = EventTracker.MobileUsageTrackingEventID.LocalNotifictionDisabled
        }
    }

    /// <summary>
    /// Texts drawn in code.
    /// </summary>
    public static class Strings
    {
        public const string SwipeChangeStatus = "Change Status";
    }
}
