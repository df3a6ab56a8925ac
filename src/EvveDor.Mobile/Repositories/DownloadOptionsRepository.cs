/*
 * Reads and writes each user's download preference, and reports the size of the local database
 * file.
 */
using EvveDor.Mobile.Databases;
using EvveDor.Mobile.Models;
using System.Threading.Tasks;

namespace EvveDor.Mobile.Repositories
{
    public class DownloadOptionsRepository : BaseRepository
    {
        public DownloadOptionsDatabase DownloadOptionDB { get; set; }
        public DownloadOptionsRepository()
        {
            DownloadOptionDB = new DownloadOptionsDatabase(dbLocation);
        }
        /// <summary>
        /// Uses Android's java.io.File, so it only works on Android; length() gives the size in
        /// bytes, and 0 when the file does not exist.
        /// </summary>
        public long DBSize()
        {
            var dbFile = new Java.IO.File(DBFilePath);
            return dbFile.Length();
        }
        public async Task<bool> DownloadWifiOnlyAsync(int cuid)
        {
            var option = await DownloadOptionDB.CheckUserDownloadOptionAsync(cuid);
            // A user with no stored option is treated as not limited to Wi-Fi, so the result is
            // false.
            return option == null ? false : option.WiFiOnly;
        }
        public async Task SaveUserDownloadOptionAsync(DownloadOptions downloadOption)
        {
            await DownloadOptionDB.SaveDownloadOptionAsync(downloadOption);
        }
    }
}
