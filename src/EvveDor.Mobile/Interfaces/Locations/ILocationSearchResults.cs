namespace EvveDor.Mobile.Interfaces.Locations
{
    /// <summary>
    /// A page of a location search.
    /// </summary>
    public interface ILocationSearchResults
    {
    }
}
