/*
 * Fetches and updates a document's physical properties through the web API at
 * documents/{id}/physical_properties, running the blocking ServiceClient.MakeRequest call inside
 * Task.Run so callers can await it. A read caches the whole result in AllPhysicalProperties and a
 * two-item list in AssignedPhysicalProperties. An edit sends every property field back with PUT
 * and returns the raw HTTP response.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Threading.Tasks;
using EvveDor.Mobile.Interfaces.Documents;
using EvveDor.Mobile.Models.Documents;

namespace EvveDor.Mobile.WebServices.Documents
{
    public class PhysicalPropertiesService : BaseService, IPhysicalProperties
    {
        public List<string> AssignedPhysicalProperties { get; set; }
        public PhysicalProperties AllPhysicalProperties { get; set; }

        #region Constructor
        /// <summary>
        /// Builds this service's own ServiceClient from the token's API id and key, so every
        /// request made here carries those credentials.
        /// </summary>
        public PhysicalPropertiesService(Interfaces.IToken token) : base()
        {
            ServiceClient = new ServiceClient
            {
                APIID = token.ApiId,
                APIKey = token.ApiKey
            };
        }
        #endregion
        #region Methods
        public async Task<PhysicalProperties> GetPhysicalProperties(int documentId)
        {
            // The id is appended directly, so document 42 is read from
            // documents/42/physical_properties.
            var methodPath = "documents/" + documentId + "/physical_properties";

            PhysicalProperties response;

            response = await Task.Run(() => (response = ServiceClient.MakeRequest<PhysicalProperties>(methodPath)));
            AllPhysicalProperties = response;

            // Each call replaces both caches. The list always holds exactly two entries in this
            // order: specific gravity, then vapor density. Reading the fields of response means a
            // null result from MakeRequest throws here.
            AssignedPhysicalProperties = new List<string>();
            AssignedPhysicalProperties.Add(response.specific_gravity);
            AssignedPhysicalProperties.Add(response.vapor_density);
            return response;
        }

        /// <summary>
        /// Sends PUT to the same path used for reading. AllPhysicalProperties is not updated by
        /// this call, so call GetPhysicalProperties again to refresh the cached values.
        /// </summary>
        public async Task<HttpWebResponse> EditPhysicalProperies(int documentId, PhysicalProperties physicalProperties)
        {
            var methodPath = "documents/" + documentId + "/physical_properties";

            // Copies all seventeen model fields into an anonymous object under the same names, so
            // a field added to PhysicalProperties is not sent until it is also added here.
            var parameters = new
            {
                appearance = physicalProperties.appearance ?? null,
                boiling_point_c = physicalProperties.boiling_point_c ?? null,
                boiling_point_f = physicalProperties.boiling_point_f ?? null,
                color = physicalProperties.color ?? null,
                evaporation_rate = physicalProperties.evaporation_rate ?? null,
                flash_point_c = physicalProperties.flash_point_c ?? null,
                flash_point_f = physicalProperties.flash_point_f ?? null,
                melting_point_c = physicalProperties.melting_point_c ?? null,
                melting_point_f = physicalProperties.melting_point_f ?? null,
                molecular_weight = physicalProperties.molecular_weight ?? null,
                odor = physicalProperties.odor ?? null,
                ph = physicalProperties.ph ?? null,
                solubility = physicalProperties.solubility ?? null,
                specific_gravity = physicalProperties.specific_gravity ?? null,
                vapor_density = physicalProperties.vapor_density ?? null,
                vapor_pressure = physicalProperties.vapor_pressure ?? null,
                viscosity = physicalProperties.viscosity ?? null
            };

            HttpWebResponse response = null;

            response = await Task.Run(() => (response = ServiceClient.MakeRequest<HttpWebResponse>(methodPath, parameters, true, "PUT")));
            return response;
        }
        #endregion
    }
}
