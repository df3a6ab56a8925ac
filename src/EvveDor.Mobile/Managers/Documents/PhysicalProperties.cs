/*
 * Forwards edits of a document's physical properties to the IPhysicalProperties given to the
 * constructor and returns its task unawaited; the read method is private, so outside callers can
 * only edit.
 */
using EvveDor.Mobile.Interfaces.Documents;
using EvveDor.Mobile.Models.Documents;
using System.Net;
using System.Threading.Tasks;

namespace EvveDor.Mobile.Managers.Documents
{
    public class PhysicalProperties
    {
        private readonly IPhysicalProperties _PhysicalProperties;

        public PhysicalProperties(IPhysicalProperties physicalProperties)
        {
            _PhysicalProperties = physicalProperties;
        }

        /// <summary>
        /// Update physical property labels.
        /// </summary>
        /// <param name="documentId"></param>
        /// <param name="physicalProperties"></param>
        public Task<HttpWebResponse> EditPhysicalProperies(int documentId, Models.Documents.PhysicalProperties physicalProperties)
        {
            // The model type is fully qualified because inside this class the bare name
            // PhysicalProperties means this class itself.
            return _PhysicalProperties.EditPhysicalProperies(documentId, physicalProperties);
        }

        private Task<Models.Documents.PhysicalProperties> GetPhysicalProperties(int documentId)
        {
            return _PhysicalProperties.GetPhysicalProperties(documentId);
        }
    }
}
