/*
 * Declares reading and editing the physical properties of one document by ID; the edit returns the
 * raw HTTP response.
 */
using EvveDor.Mobile.Models.Documents;
using System.Net;
using System.Threading.Tasks;

namespace EvveDor.Mobile.Interfaces.Documents
{
    public interface IPhysicalProperties
    {
        Task<HttpWebResponse> EditPhysicalProperies(int documentId, PhysicalProperties physicalProperties);

        Task<PhysicalProperties> GetPhysicalProperties(int documentId);
    }
}
