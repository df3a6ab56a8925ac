/*
 * Connects the ScanResult rows shown in scan history to the two stores behind them, container
 * history and product document history. Reads fetch both stores for a customer user and merge them
 * into one list, with CellType telling the entries apart. Saves split the input by store, convert
 * each entry, set its CUID and set its Date to the current local time. Deletes first look the
 * stored row up by id and cuid and do nothing for ids that are not found.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

using EvveDor.Mobile.Interfaces.Databases.Scan;
using EvveDor.Mobile.Models.Scan;
using EvveDor.Mobile.Models.Scan.Containers;
using EvveDor.Mobile.Models.Scan.Documents;

namespace EvveDor.Mobile.Factories.Databases.Scan
{
    public class ScanItemFactory : IScanHistoryManager
    {
        /// <summary>
        /// Store for scanned containers; every container read, save and delete here goes through
        /// it.
        /// </summary>
        private IContainerHistory ContainerHistory { get; set; }
        /// <summary>
        /// Store for scanned product documents, used in the same way as ContainerHistory.
        /// </summary>
        private IDocumentHistory DocumentHistory { get; set; }

        public ScanItemFactory(IContainerHistory containerHistory, IDocumentHistory documentHistory)
        {
            ContainerHistory = containerHistory;
            DocumentHistory = documentHistory;
        }

        /// <summary>
        /// Builds the combined history, with containers first and documents after, each in the
        /// order its store returned them; a null sequence is skipped. Container rows get CellType
        /// Container, and document rows get Product along with revision, manufacturer, library and
        /// UPC fields, leaving the container-only fields at their defaults.
        /// </summary>
        private List<ScanResult> ConvertHistoryResult(IEnumerable<Container> containers, IEnumerable<EvveDor.Mobile.Models.Scan.Documents.Document> documents)
        {
            List<ScanResult> newData = new List<ScanResult>();

            if (containers != null)
            {
                foreach (Container item in containers)
                {
                    ScanResult sr = new ScanResult();
                    sr.ID = item.ID;
                    sr.Name = item.Name;
                    sr.Barcode = item.barcode;
                    sr.CellType = ScanResult.ScanCellType.Container;
                    sr.Count = item.Count;
                    sr.Location = item.Location;
                    sr.Status = item.Status;
                    sr.Date = item.Date;
                    sr.DocumentId = item.DocumentId;

                    newData.Add(sr);
                }
            }

            if (documents != null)
            {
                foreach (EvveDor.Mobile.Models.Scan.Documents.Document item in documents)
                {
                    ScanResult sr = new ScanResult();
                    sr.ID = item.ID;
                    sr.CellType = ScanResult.ScanCellType.Product;
                    sr.RevisionDate = item.RevisionDate;
                    sr.Manufacturer = item.Manufacturer;
                    sr.Name = item.Name;
                    sr.LibraryId = item.LibraryId;
                    sr.UPCCode = item.UPCCode;
                    sr.Date = item.Date;

                    newData.Add(sr);
                }
            }

            return newData;
        }

        /// <summary>
        /// item.Location must not be null, because ToString is called on it. Date is set to the
        /// save time, not copied from the item, and the CellType enum is stored as its int value.
        /// </summary>
        private Container ConvertContainer(ScanResult item, int cuid)
        {
            Container container = new Container();
            container.ID = item.ID;
            container.Name = item.Name;
            container.barcode = item.Barcode;
            container.Count = item.Count;
            container.Location = item.Location.ToString();
            container.Status = item.Status;
            container.CUID = cuid;
            container.Date = DateTime.Now;
            container.CellType = (int)item.CellType;
            container.DocumentId = item.DocumentId;

            return container;
        }

        /// <summary>
        /// Applies the same mapping as ConvertContainer to each item and keeps the input order; the
        /// list must not be null.
        /// </summary>
        private List<Container> ConvertContainers(List<ScanResult> items, int cuid)
        {
            List<Container> newItems = new List<Container>();

            foreach (ScanResult item in items)
            {
                Container container = new Container();
                container.ID = item.ID;
                container.Name = item.Name;
                container.barcode = item.Barcode;
                container.Count = item.Count;
                container.Location = item.Location.ToString();
                container.Status = item.Status;
                container.CUID = cuid;
                container.Date = DateTime.Now;
                container.CellType = (int)item.CellType;
                container.DocumentId = item.DocumentId;
                newItems.Add(container);
            }

            return newItems;
        }

        /// <summary>
        /// Applies the same mapping as ConvertDocument to each item and keeps the input order; the
        /// list must not be null.
        /// </summary>
        private List<EvveDor.Mobile.Models.Scan.Documents.Document> ConvertDocuments(List<ScanResult> items, int cuid)
        {
            List<EvveDor.Mobile.Models.Scan.Documents.Document> newItems = new List<EvveDor.Mobile.Models.Scan.Documents.Document>();

            foreach (ScanResult item in items)
            {
                EvveDor.Mobile.Models.Scan.Documents.Document document = new EvveDor.Mobile.Models.Scan.Documents.Document();
                document.CellType = (int)item.CellType;
                document.CUID = cuid;
                document.Date = DateTime.Now;
                document.ID = item.ID;
                document.Manufacturer = item.Manufacturer;
                document.RevisionDate = item.RevisionDate;
                document.LibraryId = item.LibraryId;
                document.Name = item.Name;
                document.UPCCode = item.UPCCode;
                newItems.Add(document);
            }

            return newItems;
        }

        /// <summary>
        /// Copies the product fields and sets CUID and Date, which is the current local time.
        /// CellType comes from the item, so a ScanResult marked as a container would be stored in
        /// document history with that type.
        /// </summary>
        private EvveDor.Mobile.Models.Scan.Documents.Document ConvertDocument(ScanResult item, int cuid)
        {
            EvveDor.Mobile.Models.Scan.Documents.Document document = new EvveDor.Mobile.Models.Scan.Documents.Document();
            document.CellType = (int)item.CellType;
            document.CUID = cuid;
            document.Date = DateTime.Now;
            document.ID = item.ID;
            document.Manufacturer = item.Manufacturer;
            document.RevisionDate = item.RevisionDate;
            document.LibraryId = item.LibraryId;
            document.Name = item.Name;
            document.UPCCode = item.UPCCode;

            return document;
        }

        /// <summary>
        /// Either argument may be null. The document is handled first and then the container; each
        /// is deleted only if a row with that ID exists for cuid.
        /// </summary>
        public async Task DeleteItemAsync(int cuid, ScanResult document, ScanResult containerItem)
        {
            if (document != null)
            {
                EvveDor.Mobile.Models.Scan.Documents.Document doc = await DocumentHistory.GetItemAsync(document.ID, cuid);

                if (doc != null)
                {
                    await DocumentHistory.DeleteItemAsync(doc);
                }
            }

            if (containerItem != null)
            {
                Container container = await ContainerHistory.GetItemAsync(containerItem.ID, cuid);

                if (container != null)
                {
                    await ContainerHistory.DeleteItemAsync(container);
                }
            }
        }

        /// <summary>
        /// Does nothing when no container with this id belongs to cuid.
        /// </summary>
        public async Task DeleteContainerAsync(int cuid, int containerId)
        {
            Container container = await ContainerHistory.GetItemAsync(containerId, cuid);

            if (container != null)
            {
                await ContainerHistory.DeleteItemAsync(container);
            }
        }

        /// <summary>
        /// Does nothing when no document with this id belongs to cuid.
        /// </summary>
        public async Task DeleteDocumentAsync(int cuid, int documentId)
        {
            EvveDor.Mobile.Models.Scan.Documents.Document document = await DocumentHistory.GetItemAsync(documentId, cuid);

            if (document != null)
            {
                await DocumentHistory.DeleteItemAsync(document);
            }
        }

        /// <summary>
        /// Handles the items one at a time, each with its own lookup and delete, so a failure
        /// leaves the items before it already deleted; a null list is skipped.
        /// </summary>
        public async Task DeleteItemsAsync(int cuid, List<ScanResult> documents, List<ScanResult> containerItems)
        {
            if (documents != null)
            {
                foreach (ScanResult document in documents)
                {
                    await DeleteItemAsync(cuid, document, null);
                }
            }

            if (containerItems != null)
            {
                foreach (ScanResult containerItem in containerItems)
                {
                    await DeleteItemAsync(cuid, null, containerItem);
                }
            }
        }

        public async Task<Container> GetContainerAsync(int id, int cuid)
        {
            return await ContainerHistory.GetItemAsync(id, cuid);
        }

        public async Task<EvveDor.Mobile.Models.Scan.Documents.Document> GetDocumentAsync(int id, int cuid)
        {
            return await DocumentHistory.GetItemAsync(id, cuid);
        }

        public async Task<IEnumerable<EvveDor.Mobile.Models.Scan.Documents.Document>> GetDocumentsAsync(int cuid)
        {
            return await DocumentHistory.GetItemsAsync(cuid);
        }

        public async Task<IEnumerable<Container>> GetContainersAsync(int cuid)
        {
            return await ContainerHistory.GetItemsAsync(cuid);
        }

        /// <summary>
        /// Awaits the container store and then the document store one after the other, then merges
        /// them with containers listed first.
        /// </summary>
        public async Task<List<ScanResult>> GetHistory(int cuid)
        {
            IEnumerable<Container> containers = await GetContainersAsync(cuid);
            IEnumerable<EvveDor.Mobile.Models.Scan.Documents.Document> documents = await GetDocumentsAsync(cuid);

            return ConvertHistoryResult(containers, documents);
        }

        /// <summary>
        /// Each argument is optional; the document is saved before the container, and each goes
        /// only to its own store.
        /// </summary>
        public async Task SaveItemAsync(int cuid, ScanResult document, ScanResult containerItem)
        {
            if (document != null)
            {
                EvveDor.Mobile.Models.Scan.Documents.Document doc = ConvertDocument(document, cuid);

                await DocumentHistory.SaveItemAsync(doc);
            }

            if (containerItem != null)
            {
                Container container = ConvertContainer(containerItem, cuid);

                await ContainerHistory.SaveItemAsync(container);
            }
        }

        /// <summary>
        /// Converts each list and hands it to its store in one SaveItemsAsync call; a null list is
        /// skipped, and an empty one is still passed on.
        /// </summary>
        public async Task SaveItemsAsync(int cuid, List<ScanResult> documents, List<ScanResult> containerItems)
        {
            if (documents != null)
            {
                List<EvveDor.Mobile.Models.Scan.Documents.Document> documentList = ConvertDocuments(documents, cuid);

                await DocumentHistory.SaveItemsAsync(documentList);
            }

            if (containerItems != null)
            {
                List<Container> containers = ConvertContainers(containerItems, cuid);

                await ContainerHistory.SaveItemsAsync(containers);
            }
        }
    }
}
