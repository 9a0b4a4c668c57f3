/*
 * Supplies the local database for IDataBase callers by opening a LocalDB at the path built from
 * Keys.DataBaseName.
 */
using System;
using System.IO;

using valrarex.Data.LiteConnection;
using valrarex.Data.StandarDB;

namespace valrarex.Android.SQLite.LiteConnection
{
    public class Connection : IDataBase
    {
        public LocalDB GetDataBase()
        {
            var dbName      = Keys.DataBaseName;
            // Personal maps to the app's private files directory on Android.
            var folderPath  = System.Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            var path        = Path.Combine(folderPath, dbName);
            var connection  = new LocalDB(path);
            return connection;
        }
    }
}
