/*
 * Gives repositories the path of the database file in the device's personal folder. On
 * construction, it builds a BaseDatabase at that path when the shared static
 * BaseDatabase._dbConnection is still null.
 */
using System;
using System.IO;
using EvveDor.Mobile.Databases;

namespace EvveDor.Mobile.Repositories
{
    public class BaseRepository
    {
        #region Variables
        public const string DBFileName = "EvveDor.db3";
        #endregion

        #region Properties
        /// <summary>
        /// Combines the Personal special folder with EvveDor.db3, and is recomputed on every read.
        /// </summary>
        public string DBFilePath => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), DBFileName);

        protected string dbLocation => DBFilePath;
        #endregion

        #region Constructor
        public BaseRepository()
        {
            // Every database shares the one connection that BaseDatabase opens.
            if (BaseDatabase._dbConnection == null)
            {
                new BaseDatabase(dbLocation, true, false);
            }
        }
        #endregion
    }
}
