/*
 * Declares the list of all physical states, the states assigned to one document, and assigning
 * states to a document by a list of IDs, which returns the raw HTTP response.
 */
using EvveDor.Mobile.Models.Documents;
using System.Collections.Generic;
using System.Net;
using System.Threading.Tasks;

namespace EvveDor.Mobile.Interfaces.Documents
{
    public interface IPhysicalStates
    {
        Task<HttpWebResponse> AssignPhysicalStates(int documentId, List<int> AssingedIds);

        Task<ICollection<PhysicalState>> GetDocumentPhysicalStates(int documentId);

        Task<ICollection<PhysicalState>> GetPhysicalStates();
    }
}
