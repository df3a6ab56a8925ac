using EvveDor.Mobile.Interfaces;
using EvveDor.Mobile.Models.Containers;
using EvveDor.Mobile.Models.Documents;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace EvveDor.Mobile.Managers
{
    /// <summary>
    /// Forwards barcode property lookups and edits to the injected IBarcodeProperties. Nothing here
    /// caches, validates or reshapes the results.
    /// </summary>
    public class BarcodeProperties
    {
        private readonly IBarcodeProperties _BarcodeProperties;

        public BarcodeProperties(IBarcodeProperties barcodeProp)
        {
            _BarcodeProperties = barcodeProp;
        }

        #region PhysicalStates
        /// <summary>
        /// The inner call is awaited, so a faulted task comes back to the caller as an exception.
        /// AssingedIds is passed as the same list reference, not a copy.
        /// </summary>
        public async Task<System.Net.HttpWebResponse> AssignPhysicalStates(int documentId, List<int> AssingedIds)
        {
            return await _BarcodeProperties.AssignPhysicalStates(documentId, AssingedIds);
        }

        public async Task<System.Net.HttpWebResponse> EditPhysicalProperies(int documentId, PhysicalProperties physicalProperties)
        {
            return await _BarcodeProperties.EditPhysicalProperies(documentId, physicalProperties);
        }

        public async Task<PhysicalProperties> GetPhysicalProperties(int documentId)
        {
            return await _BarcodeProperties.GetPhysicalProperties(documentId);
        }

        public async Task<System.Collections.Generic.ICollection<PhysicalState>> GetDocumentPhysicalStates(int documentId)
        {
            return await _BarcodeProperties.GetDocumentPhysicalStates(documentId);
        }

        /// <summary>
        /// This overload takes no document id, unlike GetDocumentPhysicalStates, so it asks for the
        /// full set of states rather than one document's.
        /// </summary>
        public async Task<System.Collections.Generic.ICollection<PhysicalState>> GetPhysicalStates()
        {
            return await _BarcodeProperties.GetPhysicalStates();
        }
        #endregion

        #region Temperatures
        /// <summary>
        /// Get all Temperatures
        /// </summary>
        /// <returns></returns>
        public async Task<ICollection<Temperature>> GetTemperatures()
        {
            return await _BarcodeProperties.GetTemperatures();
        }

        /// <summary>
        /// Gets the Temperature by the given id.
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public async Task<Temperature> GetTemperature(int id)
        {
            return await _BarcodeProperties.GetTemperature(id);
        }
        #endregion

        #region Types

        /// <summary>
        /// Add container types.
        /// </summary>
        /// <param name="containerType"></param>
        /// <returns></returns>
        public Task<Models.Containers.Types> AddContainerType(string containerType)
        {
            // The task is returned without await, unlike the members around it. If the
            // implementation throws before it returns a task, the exception reaches the caller at
            // call time.
            return _BarcodeProperties.AddContainerType(containerType);
        }

        /// <summary>
        /// Gets all Types.
        /// </summary>
        /// <returns></returns>
        public async Task<ICollection<Models.Containers.Types>> GetTypes()
        {
            return await _BarcodeProperties.GetTypes();
        }

        /// <summary>
        /// Gets the Type by the given id.
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public async Task<Models.Containers.Types> GetType(int id)
        {
            // The int parameter makes this an overload, separate from object.GetType(). Calling
            // GetType() with no argument still returns the runtime type.
            return await _BarcodeProperties.GetType(id);
        }
        #endregion

        #region Pressures
        /// <summary>
        /// Get all Pressures
        /// </summary>
        /// <returns></returns>
        public async Task<ICollection<Pressure>> GetPressures()
        {
            return await _BarcodeProperties.GetPressures();
        }
        /// <summary>
        /// Gets the Pressure by the given id.
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public async Task<Pressure> GetPressure(int id)
        {
            return await _BarcodeProperties.GetPressure(id);
        }

        #endregion

        #region Statuses
        /// <summary>
        /// Get all Statuses.
        /// </summary>
        /// <returns></returns>
        public async Task<ICollection<Status>> GetStatuses()
        {
            return await _BarcodeProperties.GetStatuses();
        }
        /// <summary>
        /// Get Status by the given id.
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public async Task<Status> GetStatus(int id)
        {
            return await _BarcodeProperties.GetStatus(id);
        }

        #endregion

        #region Uoms
        /// <summary>
        /// Gets all Unit of Measure.
        /// </summary>
        /// <returns></returns>
        public async Task<ICollection<UnitofMeasure>> GetUoms()
        {
            return await _BarcodeProperties.GetUoms();
        }

        /// <summary>
        /// Gets the UOM by the id.
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public async Task<UnitofMeasure> GetUom(int id)
        {
            return await _BarcodeProperties.GetUom(id);
        }
        #endregion
    }
}
