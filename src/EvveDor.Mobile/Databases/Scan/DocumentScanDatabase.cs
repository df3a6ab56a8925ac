using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using EvveDor.Mobile.Interfaces.Databases;
using EvveDor.Mobile.Interfaces.Databases.Scan;
using EvveDor.Mobile.Models.Scan;
using EvveDor.Mobile.Models.Scan.Documents;

namespace EvveDor.Mobile.Databases.Scan
{
    /// <summary>
    /// Class that holds SQLite queries for documents to and from
    /// android devices.
    /// </summary>
    public class DocumentScanDatabase : IDocumentHistory, IBaseDBOps<Document>
    {

        /// <summary>
        /// Initializes a new instance of the <see cref="T:EvveDor.Mobile.Databases.Scan.DocumentScanDatabase"/> class.
        /// </summary>
        public DocumentScanDatabase()
        {
        }

        /// <summary>
        /// Delete an item async.
        /// </summary>
        /// <param name="item">Item.</param>
        public async Task DeleteItemAsync(Document item)
        {
            await BaseDatabase._dbConnection.DeleteAsync(item);
        }

        /// <summary>
        /// Delete items async.
        /// </summary>
        /// <param name="items">Items.</param>
        public async Task DeleteItemsAsync(List<Document> items)
        {
            // Deleted one by one by primary key; a failure partway leaves the earlier items
            // removed.
            foreach (Document item in items)
            {
                await BaseDatabase._dbConnection.DeleteAsync(item);
            }
        }

        /// <summary>
        /// Gets an item async.
        /// </summary>
        /// <returns>The item async.</returns>
        /// <param name="id">Identifier.</param>
        /// <param name="cuid">Cuid.</param>
        public async Task<Document> GetItemAsync(int id, int cuid)
        {

            // Both ID and CUID must match, so the same ID stored under another user counts as
            // absent.
            return await BaseDatabase._dbConnection.Table<Document>().Where(item => item.ID == id && item.CUID == cuid).FirstOrDefaultAsync();

        }

        /// <summary>
        /// Gets items async.
        /// </summary>
        /// <returns>The items async.</returns>
        /// <param name="cuid">Cuid.</param>
        public async Task<IEnumerable<Document>> GetItemsAsync(int cuid)
        {

            return await BaseDatabase._dbConnection.Table<Document>().Where(item => item.CUID == cuid).ToListAsync();
        }

        /// <summary>
        /// Saves an item async.
        /// </summary>
        /// <param name="item">Item.</param>
        public async Task SaveItemAsync(Document item)
        {

            // Upsert keyed by ID and CUID: insert when no row matches, otherwise update.
            // UpdateAsync writes by primary key, so the stored row is reached only if this item
            // carries its key.
            Document ss = await GetItemAsync(item.ID, item.CUID);

            if (ss == null)
            {
                await BaseDatabase._dbConnection.InsertAsync(item);
            }
            else
            {
                await BaseDatabase._dbConnection.UpdateAsync(item);
            }
        }

        /// <summary>
        /// Saves items async.
        /// </summary>
        /// <param name="items">Items.</param>
        public async Task SaveItemsAsync(List<Document> items)
        {

            // Each item costs a lookup and a separate write with no shared transaction; a failure
            // partway leaves the earlier items saved.
            foreach (Document item in items)
            {
                Document ss = await GetItemAsync(item.ID, item.CUID);

                if (ss == null)
                {
                    await BaseDatabase._dbConnection.InsertAsync(item);
                }
                else
                {
                    await BaseDatabase._dbConnection.UpdateAsync(item);
                }
            }
        }
    }
}
