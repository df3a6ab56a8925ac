/*
 * Reads, saves and deletes scan history documents, containers and scan results, each scoped by a
 * cuid value. Every call goes with its arguments unchanged to the injected IScanHistoryManager.
 * Some methods await the inner task and others return it directly; either way the caller gets the
 * same result or exception when it awaits. Nothing is kept beyond the injected reference.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using EvveDor.Mobile.Interfaces.Databases.Scan;
using EvveDor.Mobile.Models.Scan;
using EvveDor.Mobile.Models.Scan.Containers;
using EvveDor.Mobile.Models.Scan.Documents;

namespace EvveDor.Mobile.Managers.Databases.Scan
{
    public class ScanHistoryManager
    {
        readonly IScanHistoryManager _IScanHistoryManager;

        public ScanHistoryManager(IScanHistoryManager scanHistoryManager)
        {
            _IScanHistoryManager = scanHistoryManager;
        }

        public async Task DeleteItemAsync(int cuid, ScanResult document, ScanResult containerItem)
        {
            await _IScanHistoryManager.DeleteItemAsync(cuid, document, containerItem);
        }

        /// <summary>
        /// The delete-by-ID methods take cuid first and the ID second, which is the reverse of the
        /// get-by-ID methods.
        /// </summary>
        public Task DeleteContainerAsync(int cuid, int containerId)
        {
            return _IScanHistoryManager.DeleteContainerAsync(cuid, containerId);
        }

        public Task DeleteDocumentAsync(int cuid, int documentId)
        {
            return _IScanHistoryManager.DeleteDocumentAsync(cuid, documentId);
        }

        public async Task DeleteItemsAsync(int cuid, List<ScanResult> documents, List<ScanResult> containerItems)
        {
            await _IScanHistoryManager.DeleteItemsAsync(cuid, documents, containerItems);
        }

        /// <summary>
        /// Here the ID comes first and cuid second, matching the inner call. Both are int, so
        /// swapping them still compiles and silently looks up the wrong record.
        /// </summary>
        public async Task<Container> GetContainerAsync(int id, int cuid)
        {
            return await _IScanHistoryManager.GetContainerAsync(id, cuid);
        }

        public async Task<Document> GetDocumentAsync(int id, int cuid)
        {
            return await _IScanHistoryManager.GetDocumentAsync(id, cuid);
        }

        public async Task<IEnumerable<Document>> GetDocumentsAsync(int cuid)
        {
            return await _IScanHistoryManager.GetDocumentsAsync(cuid);
        }

        public async Task<IEnumerable<Container>> GetContainersAsync(int cuid)
        {
            return await _IScanHistoryManager.GetContainersAsync(cuid);
        }

        public async Task<System.Collections.Generic.List<ScanResult>> GetHistory(int cuid)
        {
            return await _IScanHistoryManager.GetHistory(cuid);
        }

        public async Task SaveItemAsync(int cuid, ScanResult document, ScanResult containerItem)
        {
            await _IScanHistoryManager.SaveItemAsync(cuid, document, containerItem);
        }

        /// <summary>
        /// The two lists pass through as they are in one call, so any batching or empty-list
        /// handling belongs to the inner implementation.
        /// </summary>
        public async Task SaveItemsAsync(int cuid, List<ScanResult> documents, List<ScanResult> containerItems)
        {
            await _IScanHistoryManager.SaveItemsAsync(cuid, documents, containerItems);
        }
    }
}
