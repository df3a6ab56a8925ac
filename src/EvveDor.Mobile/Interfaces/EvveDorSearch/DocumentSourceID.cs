namespace EvveDor.Mobile.Interfaces.EvveDorSearch
{
    /// <summary>
    /// Where a document added to the eBinder or the queue was found (source_id).
    /// </summary>
    public enum DocumentSourceID
    {
        Search = 1
    }
}
