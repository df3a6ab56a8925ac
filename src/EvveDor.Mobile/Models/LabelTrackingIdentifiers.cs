namespace EvveDor.Mobile.Models
{
    /// <summary>
    /// Page ids of the label wizard pages that EventTracker.MobilePageId does not name.
    /// </summary>
    public enum PageIdentifiers
    {
        NoPictogram = 35,
        OtherLabelInfo = 36,
        PrintOptions = 37
    }

    /// <summary>
    /// Tracking event ids for the label wizard pages (the same value as MobileUsageTrackingEventID.PageView).
    /// </summary>
    public enum TrackingEventIdentifiers
    {
        CurrentPage = (int)EventTracker.MobileUsageTrackingEventID.PageView
    }

    public enum TrackingEventState
    {
        View = (int)EventTracker.MobileUsageTrackingEventID.PageView
    }
}
