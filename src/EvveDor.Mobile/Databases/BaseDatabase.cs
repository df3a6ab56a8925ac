/*
 * Opens one SQLite connection at the given path and makes sure every table the app stores exists
 * before any other database class uses it. The connection goes into a static field, so all
 * instances, and the sibling database classes that read BaseDatabase._dbConnection directly, share
 * whichever connection was opened last. Each table call blocks on Wait, so the tables are created
 * one after another in the listed order and construction returns only when they are done or one
 * throws. ResetDB clears the library's pool of shared connections.
 */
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
        /// <summary>
        /// Public and static so the other database classes can reach it without a BaseDatabase
        /// reference; it must be assigned by this constructor before their methods run, or they
        /// dereference null.
        /// </summary>
        public static SQLiteAsyncConnection _dbConnection;
        public object locker = new object();
        #endregion

        #region Constructor
        public BaseDatabase(String path, Boolean createTables, bool dropEventTable)
        {
            try
            {
                _dbConnection = new SQLiteAsyncConnection(path);

                // Only EventTracker can be wiped: when dropEventTable is true its table is dropped
                // and then recreated empty by the next step, while every other table keeps its
                // rows.
                if (dropEventTable)
                {
                    _dbConnection.DropTableAsync<EventTracker>().Wait();
                }
                // In sqlite-net, CreateTableAsync creates a missing table and adds new columns to
                // an existing one, so stored rows survive from one run to the next.
                _dbConnection.CreateTableAsync<EventTracker>().Wait();

                _dbConnection.CreateTableAsync<DownloadOptions>().Wait();
                _dbConnection.CreateTableAsync<Models.Database.Documents>().Wait();
                _dbConnection.CreateTableAsync<DocumentLocations>().Wait();

                _dbConnection.CreateTableAsync<DocumentCustomGroups>().Wait();
                _dbConnection.CreateTableAsync<Models.Database.Locations>().Wait();
                _dbConnection.CreateTableAsync<CustomGroups>().Wait();

                _dbConnection.CreateTableAsync<SearchTermTable>().Wait();
                _dbConnection.CreateTableAsync<DocumentHistoryAction>().Wait();
                _dbConnection.CreateTableAsync<EbinderSearchEvent>().Wait();
                _dbConnection.CreateTableAsync<PDFOpenEvent>().Wait();
                _dbConnection.CreateTableAsync<ProductSummaryView>().Wait();

                // The scan history models share this connection and file with the document and
                // location tables above.
                _dbConnection.CreateTableAsync<Models.Scan.Containers.Container>().Wait();
                _dbConnection.CreateTableAsync<Models.Scan.Documents.Document>().Wait();
                _dbConnection.CreateTableAsync<DocumentContainer>().Wait();

                _dbConnection.CreateTableAsync<LocalNotificationSetting>().Wait();
                _dbConnection.CreateTableAsync<DocumentBannedIngredientCount>().Wait();
                _dbConnection.CreateTableAsync<RecentContainerSearch>().Wait();
            }
            catch(Exception ex)
            {

            }
        }
        #endregion

        #region Methods
        public static void ResetDB()
        {
            // Acts on sqlite-net's connection pool as a whole, so it affects every path opened
            // through SQLiteAsyncConnection, not just this one.
            SQLiteAsyncConnection.ResetPool();
        }
        #endregion
    }
}
