/*
 * Declares the barcode scanning workflow: process one scan or a set of scans with their ZXing
 * formats, resolve barcodes and IDs to documents and containers, search barcodes typed in by hand,
 * and save scan results and container barcodes. It also exposes container and physical property
 * reference data as settable properties for that work to read.
 */
using EvveDor.Mobile.Models.Containers;
using EvveDor.Mobile.Models.Documents;
using EvveDor.Mobile.Models.Scan;
using System.Collections.Generic;
using System.Threading.Tasks;
using ZXing;

namespace EvveDor.Mobile.Interfaces
{
    public interface IProcessBarcode
    {
        /// <summary>
        /// Keyed by string, with integer values.
        /// </summary>
        Dictionary<string, int> AllPhysicalStateValues { get; set; }

        PhysicalProperties AllPhysicalProperties { get; set; }

        ICollection<UnitofMeasure> ContainerUoms { get; set; }

        ICollection<Status> ContainerStatuses { get; set; }

        ICollection<Pressure> ContainerPressures { get; set; }

        ICollection<Temperature> ContainerTemperatures { get; set; }

        /// <summary>
        /// A plain list of physical state names, kept alongside the name-to-value dictionary.
        /// </summary>
        List<string> PhysicalStateNamesList { get; set; }

        Task<Container> CloneContainer(Container container);

        Task EditDocumentTradeSecret(Document document);

        /// <summary>
        /// The string overloads of GetContainer and GetDocument return no value, unlike the ID
        /// overloads, which return the model.
        /// </summary>
        Task GetContainer(string result);

        Task<ICollection<InventoryDataRecord>> GetContainerInventory(int containerId);

        /// <summary>
        /// The save flag is passed with the ID on every call.
        /// </summary>
        Task<Container> GetContainer(int containerId, bool save);

        /// <summary>
        /// Takes a list of barcode strings and returns no value.
        /// </summary>
        Task GetContainers(List<string> containerBarcodes);

        /// <summary>
        /// Returns the document's containers as scan results, while GetDocumentContainers returns
        /// them as Container models.
        /// </summary>
        Task<List<ScanResult>> GetContainersByDocument(int documentId);

        Task<List<Container>> GetDocumentContainers(int documentId);

        Task<ICollection<Container>> GetContainersByLocation(int documentId, int locationId);

        Task GetContainerProperties();

        Task<ICollection<Models.Containers.Types>> GetTypes();

        Task GetDocument(string result);

        /// <summary>
        /// Takes save and displayPermission flags alongside the document ID.
        /// </summary>
        Task<Document> GetDocument(int docId, bool save, bool displayPermission);

        Task GetDocuments(List<string> documentBarcodes);

        Task<string> GetContainerCustomField();

        /// <summary>
        /// Searches from typed text rather than a decoded scan and returns the matches as scan
        /// results.
        /// </summary>
        Task<List<ScanResult>> ManualBarcodesSearch(string searchTerm);

        Task ModifyContainer(Container container);

        /// <summary>
        /// Takes the decoded text together with its ZXing BarcodeFormat.
        /// </summary>
        Task ProcessSingleScan(string result, BarcodeFormat format);

        /// <summary>
        /// Barcodes are dictionary keys, so repeated scan text appears only once, with one format
        /// each.
        /// </summary>
        Task<List<ScanResult>> ProcessMultiScan(Dictionary<string, BarcodeFormat> barcodes);

        /// <summary>
        /// Takes no arguments, so the results it saves must come from state held by the
        /// implementer.
        /// </summary>
        Task SaveScannedBarcodeResults();

        Task SaveUpdateContainerBarcode(ScanResult container);

        /// <summary>
        /// Batch overload of the single-result version above.
        /// </summary>
        Task SaveUpdateContainerBarcode(List<ScanResult> containers);
    }
}
