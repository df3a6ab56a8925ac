namespace EvveDor.Mobile.Helpers.Sqlite
{
    /// <summary>
    /// Pages of the tracked events (EventTracker.PageId) of the container screens.
    /// </summary>
    public enum Event_PageId
    {
        ContainerEditView = 301
    }

    /// <summary>
    /// Tracked events (EventTracker.TrackingEventId) of the container screens.
    /// </summary>
    public enum Event_TrackingEventId
    {
        ViewContainerManagementDetailImage = 3001,
        TapContainerManagementAddPhoto = 3002
    }
}
