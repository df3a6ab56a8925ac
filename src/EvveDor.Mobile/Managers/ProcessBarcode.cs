/*
 * Forwards barcode scanning, container and document lookups, edits and saves to the
 * IProcessBarcode given to the constructor. The container property members read through to the
 * helper on each access, so they show whatever it holds at that moment. Several methods return a
 * bare Task and give the caller no data, among them GetContainerProperties and the string
 * overloads of GetContainer and GetDocument. Their effects reach callers, if at all, only through
 * state outside the call, such as those properties.
 */
using EvveDor.Mobile.Interfaces;
using EvveDor.Mobile.Models.Containers;
using EvveDor.Mobile.Models.Documents;
using EvveDor.Mobile.Models.Scan;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace EvveDor.Mobile.Managers
{
    public class ProcessBarcode
    {
        private readonly IProcessBarcode _ProcessBarcode;

        #region ContainerProperties
        public Dictionary<string, int> AllPhysicalStateValues => _ProcessBarcode.AllPhysicalStateValues;
        public PhysicalProperties AllPhysicalProperties => _ProcessBarcode.AllPhysicalProperties;
        public ICollection<Models.Containers.UnitofMeasure> ContainerUoms => _ProcessBarcode.ContainerUoms;
        public ICollection<Status> ContainerStatuses => _ProcessBarcode.ContainerStatuses;
        public ICollection<Pressure> ContainerPressures => _ProcessBarcode.ContainerPressures;
        public ICollection<Temperature> ContainerTemperatures => _ProcessBarcode.ContainerTemperatures;
        public List<string> PhysicalStateNamesList => _ProcessBarcode.PhysicalStateNamesList;

        public ProcessBarcode(IProcessBarcode processBarcode)
        {
            _ProcessBarcode = processBarcode;
        }
        #endregion

        /// <summary>
        /// Single container clone.
        /// </summary>
        /// <param name="container"></param>
        /// <returns></returns>
        public async Task<Container> CloneContainer(Container container)
        {
            return await _ProcessBarcode.CloneContainer(container);
        }

        public async Task EditDocumentTradeSecret(Document document)
        {
            await _ProcessBarcode.EditDocumentTradeSecret(document);
        }

        /// <summary>
        /// Takes the raw scanned text and returns nothing; the int overload below returns the
        /// container instead.
        /// </summary>
        public async Task GetContainer(string result)
        {
            await _ProcessBarcode.GetContainer(result);
        }

        /// <summary>
        /// save is passed through unchanged; what it controls is decided by the helper.
        /// </summary>
        public async Task<Container> GetContainer(int containerId, bool save)
        {
            return await _ProcessBarcode.GetContainer(containerId, save);
        }

        public async Task GetContainers(List<string> containerBarcodes)
        {
            await _ProcessBarcode.GetContainers(containerBarcodes);
        }

        public async Task<ICollection<InventoryDataRecord>> GetContainerInventory(int containerId)
        {
            return await _ProcessBarcode.GetContainerInventory(containerId);
        }

        public async Task GetContainerProperties()
        {
            await _ProcessBarcode.GetContainerProperties();
        }

        public async Task<List<ScanResult>> GetContainersByDocument(int documentId)
        {
            return await _ProcessBarcode.GetContainersByDocument(documentId);
        }

        public async Task<List<Container>> GetDocumentContainers(int documentId)
        {
            return await _ProcessBarcode.GetDocumentContainers(documentId);
        }

        /// <summary>
        /// Both a document id and a location id are needed, and they pass straight through in that
        /// order.
        /// </summary>
        public async Task<ICollection<Container>> GetContainersByLocation(int documentId, int locationId)
        {
            return await _ProcessBarcode.GetContainersByLocation(documentId, locationId);
        }

        public async Task GetDocument(string result)
        {
            await _ProcessBarcode.GetDocument(result);
        }

        public async Task<ICollection<Models.Containers.Types>> GetTypes()
        {
            return await _ProcessBarcode.GetTypes();
        }

        /// <summary>
        /// Unlike the string overload, this one returns the document; save and displayPermission go
        /// through unchanged.
        /// </summary>
        public async Task<Document> GetDocument(int docId, bool save, bool displayPermission)
        {
            return await _ProcessBarcode.GetDocument(docId, save, displayPermission);
        }

        public async Task GetDocuments(List<string> documentBarcodes)
        {
            await _ProcessBarcode.GetDocuments(documentBarcodes);
        }

        /// <summary>
        /// Gets the container name used for Naming Container Custom Field.
        /// </summary>
        /// <returns></returns>
        public async Task<string> GetContainerCustomField()
        {
            return await _ProcessBarcode.GetContainerCustomField();
        }

        /// <summary>
        /// The search term is passed on unchanged, and the results come back as scan results, the
        /// same type the multi-scan path returns.
        /// </summary>
        public async Task<List<ScanResult>> ManualBarcodesSearch(string searchTerm)
        {
            return await _ProcessBarcode.ManualBarcodesSearch(searchTerm);
        }

        public async Task ModifyContainer(Container container)
        {
            await _ProcessBarcode.ModifyContainer(container);
        }

        /// <summary>
        /// format is the ZXing barcode format that comes with the scanned text.
        /// </summary>
        public async Task ProcessSingleScan(string result, ZXing.BarcodeFormat format)
        {
            await _ProcessBarcode.ProcessSingleScan(result, format);
        }

        /// <summary>
        /// Dictionary keys are unique, so a given barcode string is passed at most once per call,
        /// paired with its one format.
        /// </summary>
        public async Task<List<ScanResult>> ProcessMultiScan(Dictionary<string, ZXing.BarcodeFormat> barcodes)
        {
            return await _ProcessBarcode.ProcessMultiScan(barcodes);
        }

        public Task SaveScannedBarcodeResults()
        {
            // The helper's task is returned directly rather than awaited. An exception thrown
            // before the helper produces its task therefore reaches the caller at once, not
            // through the task as in the async methods above.
            return _ProcessBarcode.SaveScannedBarcodeResults();
        }

        public Task SaveUpdateContainerBarcode(ScanResult container)
        {
            return _ProcessBarcode.SaveUpdateContainerBarcode(container);
        }

        public Task SaveUpdateContainerBarcode(List<ScanResult> containers)
        {
            return _ProcessBarcode.SaveUpdateContainerBarcode(containers);
        }
    }
}
