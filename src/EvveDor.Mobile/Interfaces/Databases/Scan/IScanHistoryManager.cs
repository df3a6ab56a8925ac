/*
 * Declares scan history storage scoped by cuid. It saves or deletes a document result together
 * with a container result, or two lists of them, deletes by document or container ID, fetches
 * stored documents and containers, and returns the history as a list of ScanResult.
 */
using EvveDor.Mobile.Models.Scan;
using EvveDor.Mobile.Models.Scan.Containers;
using EvveDor.Mobile.Models.Scan.Documents;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace EvveDor.Mobile.Interfaces.Databases.Scan
{
    public interface IScanHistoryManager
    {
        /// <summary>
        /// One call covers both a document result and a container result.
        /// </summary>
        Task DeleteItemAsync(int cuid, ScanResult document, ScanResult containerItem);

        Task DeleteContainerAsync(int cuid, int containerId);

        Task DeleteDocumentAsync(int cuid, int documentId);

        Task DeleteItemsAsync(int cuid, List<ScanResult> documents, List<ScanResult> containerItems);

        /// <summary>
        /// Argument order is id then cuid, the reverse of DeleteContainerAsync and
        /// DeleteDocumentAsync.
        /// </summary>
        Task<Container> GetContainerAsync(int id, int cuid);

        Task<Document> GetDocumentAsync(int id, int cuid);

        Task<IEnumerable<Document>> GetDocumentsAsync(int cuid);

        Task<IEnumerable<Container>> GetContainersAsync(int cuid);

        Task<List<ScanResult>> GetHistory(int cuid);

        Task SaveItemAsync(int cuid, ScanResult document, ScanResult containerItem);

        /// <summary>
        /// Documents and container items are passed as two separate lists.
        /// </summary>
        Task SaveItemsAsync(int cuid, List<ScanResult> documents, List<ScanResult> containerItems);
    }
}
