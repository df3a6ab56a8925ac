/*
 * Holds an IPhysicalStates and forwards three requests to it: assigning states to a document,
 * listing a document's states and listing all states. All three forwarding methods are private, so
 * from outside only the constructor is reachable.
 */
using EvveDor.Mobile.Interfaces.Documents;
using EvveDor.Mobile.Models.Documents;
using System.Collections.Generic;
using System.Net;
using System.Threading.Tasks;

namespace EvveDor.Mobile.Managers.Documents
{
    public class PhysicalStates
    {
        private readonly IPhysicalStates _PhysicalStates;

        public PhysicalStates(IPhysicalStates physicalStates)
        {
            _PhysicalStates = physicalStates;
        }

        /// <summary>
        /// AssignedIds goes on as given, with no check for null, empty or repeated ids.
        /// </summary>
        private Task<HttpWebResponse> AssignPhysicalStates(int documentId, List<int> AssignedIds)
        {
            return _PhysicalStates.AssignPhysicalStates(documentId, AssignedIds);
        }

        private Task<ICollection<PhysicalState>> GetDocumentPhysicalStates(int documentId)
        {
            return _PhysicalStates.GetDocumentPhysicalStates(documentId);
        }

        private Task<ICollection<PhysicalState>> GetPhysicalStates()
        {
            return _PhysicalStates.GetPhysicalStates();
        }

    }
}
