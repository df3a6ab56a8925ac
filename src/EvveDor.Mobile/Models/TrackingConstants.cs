namespace EvveDor.Mobile.Models
{
    /// <summary>
    /// Pages of the usage events, as the server numbers them (EventTracker.MobilePageId).
    /// </summary>
    public enum Pages
    {
        /// <summary>
        /// Each member takes the value of its EventTracker id, so these must stay equal for the
        /// server to read them the same way.
        /// </summary>
        FirstRunPage = EventTracker.MobilePageId.Tutorials,
        Copyright = EventTracker.MobilePageId.Copyright,
        CopyrightDetails = EventTracker.MobilePageId.CopyrightDetails
    }

    /// <summary>
    /// Usage events, as the server numbers them (EventTracker.MobileUsageTrackingEventID).
    /// </summary>
    public enum TrackingEvents
    {
        /// <summary>
        /// Only steps 1 to 4 have skip ids; step 5 reports the Get Started button.
        /// </summary>
        FtueSkipStep1 = EventTracker.MobileUsageTrackingEventID.TutorialOneSkipButton,
        FtueSkipStep2 = EventTracker.MobileUsageTrackingEventID.TutorialTwoSkipButton,
        FtueSkipStep3 = EventTracker.MobileUsageTrackingEventID.TutorialThreeSkipButton,
        FtueSkipStep4 = EventTracker.MobileUsageTrackingEventID.TutorialFourSkipButton,
        FtueSkipStep5 = EventTracker.MobileUsageTrackingEventID.TutorialFiveGetStartedButton,
        ViewCopyright = EventTracker.MobileUsageTrackingEventID.PageView,

        // SelectDataFieldsFragment sends this as its page id.
        SelectLabelFields = EventTracker.MobilePageId.SelectLabelDataField
    }
}
