/*
 * Keeps the local notification setting for each customer user, inserting it the first time and
 * updating it afterwards.
 */
using System.Threading.Tasks;
using EvveDor.Mobile.Models;

namespace EvveDor.Mobile.Databases
{
    public class LocalNotificationSettingDatabase
    {

        public LocalNotificationSettingDatabase(string path)
        {
        }

        public async Task<LocalNotificationSetting> GetNotificationSettingAsync(int cuid)
        {
            return await BaseDatabase._dbConnection.Table<LocalNotificationSetting>()
                .Where(userOption => userOption.CUID == cuid)
                .FirstOrDefaultAsync();
        }

        public async Task SaveNotificationOptionAsync(LocalNotificationSetting localNotificationSetting)
        {

            // Existence is checked by CUID, but UpdateAsync finds the stored row by the object's
            // primary key. The passed object must therefore carry the stored row's key for the
            // update to reach that row.
            LocalNotificationSetting option = await GetNotificationSettingAsync(localNotificationSetting.CUID);

            if (option != null)
            {
                await BaseDatabase._dbConnection.UpdateAsync(localNotificationSetting);
            }
            else
            {
                await BaseDatabase._dbConnection.InsertAsync(localNotificationSetting);
            }
        }

    }
}
