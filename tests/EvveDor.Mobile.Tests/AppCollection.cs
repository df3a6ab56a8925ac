using Xunit;

namespace EvveDor.Mobile.Tests
{
    /// <summary>
    /// The app keeps process-wide state (the platform, static managers, the server address, HOME):
    /// its tests run one at a time.
    /// </summary>
    [CollectionDefinition("App", DisableParallelization = true)]
    public class AppCollection
    {
    }
}
