/*
 * Reads, inserts and deletes DocumentContainer rows through the shared static connection on
 * BaseDatabase, so every instance works on the same database. Lookups filter by customer user ID
 * plus document, container or barcode, and single-row lookups return the first match or null.
 * Deletes and multi-barcode lookups make one awaited call per item, in sequence.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using EvveDor.Mobile.Models.Database.Containers;

namespace EvveDor.Mobile.Databases.Container
{
    public class DocumentContainerDatabase
    {

        public DocumentContainerDatabase(string path)
        {
        }

        public async Task DeleteDocumentContainersAsync(ICollection<DocumentContainer> docContainers)
        {
            // Rows are deleted one at a time, so if the third of five deletes throws, the first
            // two stay deleted and the last two are never tried.
            foreach (DocumentContainer l in docContainers)
            {
                await BaseDatabase._dbConnection.DeleteAsync(l);
            }
        }

        public async Task DeleteDocumentContainer(DocumentContainer docContainer)
        {
            await BaseDatabase._dbConnection.DeleteAsync(docContainer);
        }

        public async Task<DocumentContainer> GetDocumentContainerAsync(DocumentContainer docContainers)
        {
            // The key is CustomerUserID plus ContainerId from the passed object only, so
            // DocumentId plays no part here, unlike in GetContainerAsync.
            return await BaseDatabase._dbConnection.Table<DocumentContainer>().Where(c => c.CustomerUserID == docContainers.CustomerUserID && c.ContainerId == docContainers.ContainerId).FirstOrDefaultAsync();
        }

        public async Task<IEnumerable<DocumentContainer>> GetDocumentContainersAsync(int cuid, int docId)
        {
            return await BaseDatabase._dbConnection.Table<DocumentContainer>().Where(loc => loc.CustomerUserID == cuid && loc.DocumentId == docId).ToListAsync();
        }

        public async Task<DocumentContainer> GetContainerAsync(int cuid, int docId, int containerId)
        {
            return await BaseDatabase._dbConnection.Table<DocumentContainer>().Where(c => c.CustomerUserID == cuid && c.ContainerId == containerId && c.DocumentId == docId).FirstOrDefaultAsync();
        }

        public async Task<IEnumerable<DocumentContainer>> GetContainerByBarcodeAsync(int cuid, string barcode)
        {
            return await BaseDatabase._dbConnection.Table<DocumentContainer>().Where(c => c.CustomerUserID == cuid && c.Barcode == barcode).ToListAsync();
        }

        public async Task<IEnumerable<DocumentContainer>> GetContainerBymanualBarcodeAsync(int cuid, string barcode)
        {
            // Contains makes this a substring match, so a typed fragment such as "123" finds both
            // "A1234" and "123", whereas GetContainerByBarcodeAsync needs the whole barcode.
            return await BaseDatabase._dbConnection.Table<DocumentContainer>().Where(c => c.CustomerUserID == cuid && c.Barcode.Contains(barcode)).ToListAsync();
        }

        public async Task<IEnumerable<DocumentContainer>> GetContainerByBarcodesAsync(int cuid, List<string> barcodes)
        {
            var containers = new List<DocumentContainer>();
            // One query runs per barcode and its rows are appended in input order. A barcode
            // listed twice returns its rows twice, and an empty list returns an empty result
            // without querying.
            foreach (var barcode in barcodes)
            {
                var containerList = await BaseDatabase._dbConnection.Table<DocumentContainer>().Where(c => c.CustomerUserID == cuid && c.Barcode == barcode).ToListAsync();

                if (containerList != null)
                {
                    foreach (var container in containerList)
                    {
                        containers.Add(container);
                    }
                }
            }

            return containers;
        }

        public async Task SaveDocumentContainerAsync(DocumentContainer container)
        {
            await BaseDatabase._dbConnection.InsertAsync(container);
        }

        public async Task SaveDocumentContainersAsync(List<DocumentContainer> containers)
        {
            // Inserts the whole list in one call rather than one InsertAsync per item.
            await BaseDatabase._dbConnection.InsertAllAsync(containers);
        }
    }
}
