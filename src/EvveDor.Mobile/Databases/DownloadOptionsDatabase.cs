/*
 * Looks up and saves a user's download options through the shared BaseDatabase connection; the
 * path argument is unused. Saving first checks for an existing row by CUID, then updates it or, if
 * there is none, inserts.
 */
using System.Threading.Tasks;
using EvveDor.Mobile.Models;

namespace EvveDor.Mobile.Databases
{
    public class DownloadOptionsDatabase
    {

        public DownloadOptionsDatabase(string path)
        {
        }

        public async Task<DownloadOptions> CheckUserDownloadOptionAsync(int cuid)
        {
            return await BaseDatabase._dbConnection.Table<DownloadOptions>()
                .Where(userOption => userOption.CUID == cuid)
                .FirstOrDefaultAsync();
        }

        public async Task SaveDownloadOptionAsync(DownloadOptions downloadOption)
        {

            DownloadOptions option = await CheckUserDownloadOptionAsync(downloadOption.CUID);

            if (option != null)
            {
                // The update writes the passed object as it is, so that object must carry the
                // stored row's key.
                await BaseDatabase._dbConnection.UpdateAsync(downloadOption);
            }
            else
            {
                await BaseDatabase._dbConnection.InsertAsync(downloadOption);
            }
        }

    }
}
