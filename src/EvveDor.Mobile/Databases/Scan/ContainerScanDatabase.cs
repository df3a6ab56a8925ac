using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using EvveDor.Mobile.Interfaces.Databases;
using EvveDor.Mobile.Interfaces.Databases.Scan;
using EvveDor.Mobile.Models.Scan.Containers;


namespace EvveDor.Mobile.Databases.Scan
{
    using Container = Models.Scan.Containers.Container;

    /// <summary>
    /// Class that holds SQLite queries for containers to and from
    /// android devices.
    /// </summary>
    public class ContainerScanDatabase : IContainerHistory, IBaseDBOps<Container>
    {

        /// <summary>
        /// Initializes a new instance of the <see cref="T:EvveDor.Mobile.Databases.Scan.ContainerScanDatabase"/> class.
        /// </summary>
        public ContainerScanDatabase()
        {
        }

        /// <summary>
        /// Delete an item async.
        /// </summary>
        /// <param name="item">Item.</param>
        public async Task DeleteItemAsync(Container item)
        {
            // DeleteAsync matches on the mapped primary key, not on CUID.
            await BaseDatabase._dbConnection.DeleteAsync(item);
        }

        /// <summary>
        /// Delete container items async.
        /// </summary>
        /// <param name="items">Items.</param>
        public async Task DeleteItemsAsync(List<Container> items)
        {
            // Deletes run one at a time with no transaction. If one throws, earlier deletions stay
            // and later items are not deleted.
            foreach (Container item in items)
            {
                await BaseDatabase._dbConnection.DeleteAsync(item);
            }
        }

        /// <summary>
        /// Gets a container item async.
        /// </summary>
        /// <returns>The item async.</returns>
        /// <param name="id">Identifier.</param>
        /// <param name="cuid">Cuid.</param>
        public async Task<Container> GetItemAsync(int id, int cuid)
        {

            // Returns null when no row matches both id and cuid. The same ID can therefore exist
            // for several CUIDs.
            return await BaseDatabase._dbConnection.Table<Container>().Where(item => item.ID == id && item.CUID == cuid).FirstOrDefaultAsync();

        }

        /// <summary>
        /// Gets container items async.
        /// </summary>
        /// <returns>The items async.</returns>
        /// <param name="cuid">Cuid.</param>
        public async Task<IEnumerable<Container>> GetItemsAsync(int cuid)
        {

            return await BaseDatabase._dbConnection.Table<Container>().Where(item => item.CUID == cuid).ToListAsync();
        }

        /// <summary>
        /// Saves a container item async.
        /// </summary>
        /// <param name="item">Item.</param>
        public async Task SaveItemAsync(Container item)
        {

            try
            {

                // The ID+CUID lookup decides between insert and update.
                Container ss = await GetItemAsync(item.ID, item.CUID);

                if (ss == null)
                {
                    await BaseDatabase._dbConnection.InsertAsync(item);
                }
                else
                {
                    await BaseDatabase._dbConnection.UpdateAsync(item);
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Saves container items async.
        /// </summary>
        /// <param name="items">Items.</param>
        public async Task SaveItemsAsync(List<Container> items)
        {

            try
            {

                // An exception stops the loop. Earlier items stay saved and the rest are skipped
                // silently.
                foreach (Container item in items)
                {
                    Container ss = await GetItemAsync(item.ID, item.CUID);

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
            catch (Exception ex)
            {
            }
        }
    }
}
