using EvveDor.Mobile.Models;
using EvveDor.Mobile.Models.Database;
using EvveDor.Mobile.Models.Database.Containers;
using EvveDor.Mobile.Models.Database.ContainerManagement.Containers;
using EvveDor.Mobile.Models.Database.Events;
using SQLite;
using System;

namespace EvveDor.Mobile.Databases
{
    public class BaseDatabase
    {
        #region Variables
        public static SQLiteAsyncConnection _dbConnection;
        public object locker = new object();
        #endregion

        #region Constructor
        public BaseDatabase(String path, Boolean createTables, bool dropEventTable)
        {
            try
            {
                _dbConnection = new SQLiteAsyncConnection(path);

                if (!dropEventTable)
                {
                    _dbConnection.DropTableAsync<EventTracker>();
                }
                _dbConnection.CreateTableAsync<EventTracker>();

                _dbConnection.CreateTableAsync<DownloadOptions>();
                _dbConnection.CreateTableAsync<Models.Database.Documents>();
                _dbConnection.CreateTableAsync<DocumentLocations>();

                _dbConnection.CreateTableAsync<DocumentCustomGroups>();
                _dbConnection.CreateTableAsync<Models.Database.Locations>();
                _dbConnection.CreateTableAsync<CustomGroups>();

                _dbConnection.CreateTableAsync<SearchTermTable>();
                _dbConnection.CreateTableAsync<DocumentHistoryAction>();
                _dbConnection.CreateTableAsync<EbinderSearchEvent>();
                _dbConnection.CreateTableAsync<PDFOpenEvent>();
                _dbConnection.CreateTableAsync<ProductSummaryView>();

                _dbConnection.CreateTableAsync<Models.Scan.Containers.Container>();
                _dbConnection.CreateTableAsync<Models.Scan.Documents.Document>();
                _dbConnection.CreateTableAsync<DocumentContainer>();

                _dbConnection.CreateTableAsync<LocalNotificationSetting>();
                _dbConnection.CreateTableAsync<DocumentBannedIngredientCount>();
                _dbConnection.CreateTableAsync<RecentContainerSearch>();
            }
            catch(Exception ex)
            {

            }
        }
        #endregion

        #region Methods
        public static void ResetDB()
        {
            SQLiteAsyncConnection.ResetPool();
        }
        #endregion
    }
}
