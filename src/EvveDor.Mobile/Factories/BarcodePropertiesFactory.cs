/*
 * Provides one facade over barcode-related lookups and edits by forwarding every call to one of
 * seven injected services: physical properties, physical states, temperatures, container types,
 * pressures, statuses and units of measure. The class holds no state beyond those service
 * references, which the constructor sets once. Each method passes its arguments through unchanged
 * and returns that service's result, so results and failures come straight from the services.
 */
using System;
using System.Net;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using Newtonsoft.Json;
using EvveDor.Mobile.Models.Documents;
using EvveDor.Mobile.Interfaces;
using EvveDor.Mobile.Interfaces.Containers;
using EvveDor.Mobile.Interfaces.Documents;
using EvveDor.Mobile.Models.Containers;

namespace EvveDor.Mobile.Factories
{
    public class BarcodePropertiesFactory : IBarcodeProperties
    {
        IPressure Pressure { get; set; }       
        IPhysicalProperties Physicalprop { get; set; }
        IPhysicalStates Physicalstates { get; set; }
        IStatus Status { get; set; }
        ITypes Types { get; set; }
        ITemperature Temp { get; set; }
        IUnitofMeasure Uom { get; set; }

        /// <summary>
        /// No argument is checked, so a null service surfaces only later, as a
        /// NullReferenceException, when a method that forwards to it is called.
        /// </summary>
        public BarcodePropertiesFactory(IStatus status, IPressure pressure, ITypes types, ITemperature temp, IUnitofMeasure uom,
            IPhysicalProperties physicalprop, IPhysicalStates physicalstates) 
        {
            Pressure = pressure;
            Status = status;
            Types = types;
            Temp = temp;
            Uom = uom;
            Physicalprop = physicalprop;
            Physicalstates = physicalstates;
        }

        /// <summary>
        /// The document id and list are handed on as given, so how an empty list or repeated ids
        /// are treated is up to the physical-states service.
        /// </summary>
        public async Task<HttpWebResponse> AssignPhysicalStates(int documentId, List<int> AssingedIds)
        {
            return await Physicalstates.AssignPhysicalStates(documentId, AssingedIds);
        }

        public async Task<HttpWebResponse> EditPhysicalProperies(int documentId, PhysicalProperties physicalProperties)
        {
            return await Physicalprop.EditPhysicalProperies(documentId, physicalProperties);
        }

        public async Task<PhysicalProperties> GetPhysicalProperties(int documentId)
        {
            return await Physicalprop.GetPhysicalProperties(documentId);
        }

        public async Task<ICollection<PhysicalState>> GetDocumentPhysicalStates(int documentId)
        {
            return await Physicalstates.GetDocumentPhysicalStates(documentId);
        }

        public async Task<ICollection<PhysicalState>> GetPhysicalStates()
        {
            return await Physicalstates.GetPhysicalStates();
        }

        public async Task<ICollection<Temperature>> GetTemperatures()
        {
            return await Temp.GetTemperatures();
        }

        public async Task<Temperature> GetTemperature(int id)
        {
            return await Temp.GetTemperature(id);
        }

        /// <summary>
        /// Unlike its neighbours, this returns the service's task without async/await, so an
        /// exception the service throws before producing a task reaches the caller at once rather
        /// than inside the returned task.
        /// </summary>
        public Task<Types> AddContainerType(string containerType)
        {
            return Types.AddContainerType(containerType);
        }

        public async Task<ICollection<Types>> GetTypes()
        {
            return await Types.GetTypes();
        }

        /// <summary>
        /// This takes an int, so it overloads object.GetType() rather than hiding it, and a call
        /// with no argument still returns the runtime type.
        /// </summary>
        public async Task<Types> GetType(int id)
        {
            return await Types.GetType(id);
        }

        public async Task<ICollection<Pressure>> GetPressures()
        {
            return await Pressure.GetPressures();
        }

        public async Task<Pressure> GetPressure(int id)
        {
            return await Pressure.GetPressure(id);
        }

        public async Task<ICollection<Status>> GetStatuses()
        {
            return await Status.GetStatuses();
        }

        public async Task<Status> GetStatus(int id)
        {
            return await Status.GetStatus(id);
        }

        public async Task<ICollection<UnitofMeasure>> GetUoms()
        {
            return await Uom.GetUoms();
        }

        /// <summary>
        /// Nothing here checks for an unknown id, so the caller gets whatever the unit-of-measure
        /// service returns or throws for it.
        /// </summary>
        public async Task<UnitofMeasure> GetUom(int id)
        {
            return await Uom.GetUom(id);
        }
    }
}
