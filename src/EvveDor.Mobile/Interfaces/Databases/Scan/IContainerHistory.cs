using EvveDor.Mobile.Models.Scan.Containers;

namespace EvveDor.Mobile.Interfaces.Databases.Scan
{
    /// <summary>
    /// The scan history of containers kept on the device.
    /// </summary>
    public interface IContainerHistory : IBaseDBOps<Container>
    {
    }
}
