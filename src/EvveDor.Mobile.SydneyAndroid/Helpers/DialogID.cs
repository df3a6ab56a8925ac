namespace EvveDor.Mobile.SydneyAndroid.Helpers
{
    /// <summary>
    /// Case numbers of the eBinder filter dialogs in DialogFragmentHelper.
    /// </summary>
    public enum DialogID
    {
        EbinderStatusFilter = 17,
        EbinderLocationFilter = 18,
        EbinderUserGroupFilter = 19,
        EbinderSortBy = 31
    }
}
