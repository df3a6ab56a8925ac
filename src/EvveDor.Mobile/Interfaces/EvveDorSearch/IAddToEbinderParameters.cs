namespace EvveDor.Mobile.Interfaces.EvveDorSearch
{
    /// <summary>
    /// The body of a request that adds documents to the eBinder.
    /// </summary>
    public interface IAddToEbinderParameters
    {
    }
}
