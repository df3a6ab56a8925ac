/*
 * Gathers into one interface the document physical property and physical state calls and the
 * container temperature, type, pressure, status and unit-of-measure lookups, with the same
 * signatures as IPhysicalProperties, IPhysicalStates, ITemperature, ITypes, IPressure, IStatus and
 * IUnitofMeasure. It does not extend those interfaces, so an object typed as this one cannot be
 * passed where one of them is expected unless its class also declares that interface.
 */
using System.Collections.Generic;
using System.Net;
using System.Threading.Tasks;
using EvveDor.Mobile.Models;
using EvveDor.Mobile.Models.Containers;
using EvveDor.Mobile.Models.Documents;

namespace EvveDor.Mobile.Interfaces
{
    public interface IBarcodeProperties
    {
        Task<HttpWebResponse> AssignPhysicalStates(int documentId, List<int> AssingedIds);

        Task<HttpWebResponse> EditPhysicalProperies(int documentId, PhysicalProperties physicalProperties);

        Task<PhysicalProperties> GetPhysicalProperties(int documentId);

        Task<ICollection<PhysicalState>> GetDocumentPhysicalStates(int documentId);

        Task<ICollection<PhysicalState>> GetPhysicalStates();

        Task<ICollection<Temperature>> GetTemperatures();

        Task<Temperature> GetTemperature(int id);

        Task<Models.Containers.Types> AddContainerType(string containerType);

        Task<ICollection<Types>> GetTypes();

        /// <summary>
        /// Takes an int, so it overloads object.GetType rather than replacing it.
        /// </summary>
        Task<Types> GetType(int id);

        Task<ICollection<Pressure>> GetPressures();

        Task<Pressure> GetPressure(int id);

        Task<ICollection<Status>> GetStatuses();

        Task<Status> GetStatus(int id);

        /// <summary>
        /// Returns the UnitofMeasure model imported through the Models.Containers using directive.
        /// </summary>
        Task<ICollection<UnitofMeasure>> GetUoms();

        Task<UnitofMeasure> GetUom(int id);
    }
}
