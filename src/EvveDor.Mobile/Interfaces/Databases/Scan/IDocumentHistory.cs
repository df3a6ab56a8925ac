using EvveDor.Mobile.Models.Scan.Documents;

namespace EvveDor.Mobile.Interfaces.Databases.Scan
{
    /// <summary>
    /// The scan history of documents kept on the device.
    /// </summary>
    public interface IDocumentHistory : IBaseDBOps<Document>
    {
    }
}
