/*
 * Reads and saves, per user, whether local notifications are enabled.
 */
using EvveDor.Mobile.Databases;
using EvveDor.Mobile.Models;
using System.Threading.Tasks;

namespace EvveDor.Mobile.Repositories
{
    public class LocalNotificationSettingRepository : BaseRepository
    {
        public LocalNotificationSettingDatabase LocalNotificationSettingDatabase { get; set; }
        public LocalNotificationSettingRepository()
        {
            LocalNotificationSettingDatabase = new LocalNotificationSettingDatabase(dbLocation);
        }
        /// <summary>
        /// A user with no stored setting counts as enabled, so notifications are on by default;
        /// only a saved row with Enabled set to false turns them off.
        /// </summary>
        public async Task<bool> GetNotificationSettingAsync(int cuid)
        {
            var option = await LocalNotificationSettingDatabase.GetNotificationSettingAsync(cuid);
            return option == null ? true : option.Enabled;
        }
        public async Task SaveNotificationOptionAsyncAsync(LocalNotificationSetting downloadOption)
        {
            await LocalNotificationSettingDatabase.SaveNotificationOptionAsync(downloadOption);
        }
    }
}
