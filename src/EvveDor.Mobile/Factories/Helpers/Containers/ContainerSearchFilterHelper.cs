namespace EvveDor.Mobile.Factories.Helpers.Containers
{
    /// <summary>
    /// Who asks the container search for results. The value is also the page the search starts from:
    /// a search for all containers always starts on the first page.
    /// </summary>
    public static class ContainerSearchFilterHelper
    {
        public enum Caller
        {
            SearchAll = 1
        }
    }
}
