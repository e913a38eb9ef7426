/*
 * Opens and holds one SQLite connection to a tree-view-state cache, gated by a registry flag. The
 * database path is read from the registry. If no path is stored there, a database file and its
 * table are created under the user's application data folder, and that path is written back so
 * later runs reuse it.
 */
using System;
using SQLiteCommand = Mono.Data.Sqlite.SqliteCommand;
using SQLiteConnection = Mono.Data.Sqlite.SqliteConnection;
using System.Windows.Forms;
using System.IO;

namespace PelvaVio.Client.Common.Implementation
{
    using PelvaVio.Client.Common.Interfaces;
    using PelvaVio.Core.Log;
    using Microsoft.Win32;

    [ServiceImplementation(ServiceLocation.Internal, ServiceConfiguration.ClientAndServer, typeof(ITreeViewStateCache))]
    public class TreeViewStateCache : ITreeViewStateCache
    {
        private const string PelvaVioOptionsKey = @"HKEY_CURRENT_USER\Software\BelnoRenCorporation\Options";
        private const string PelvaVioAppDatabasePath = "WdcDatabasePath";
        private const string DatabaseLocation = @"BelnoRen\AppDataCache\wdcdb.sqlite";

        private const string PelvaVioSupportTreeViewState = "SupportTreeViewState";

        public  const String TableName = "treeviewstate";

        /// <summary>
        /// Null until Open succeeds while the feature is supported, and reset to null by Close, so
        /// GetConnection can return null.
        /// </summary>
        private SQLiteConnection _connection;

        public void Open()
        {
            var isSupported = GetSupportTreeViewState();

            // When the flag is off, no connection is made, so GetConnection keeps returning null.
            if (!isSupported) { 
                return;
            }
            // Reuses an existing connection, reopening it only if it is not already open.
            if (_connection != null)
            {
                if (_connection.State != System.Data.ConnectionState.Open)
                {
                    _connection.Open();
                }
                return;
            }
            var db = GetDatabasePath();
            _connection = new SQLiteConnection("Data Source=" + db + ";Version=3;");
            _connection.Open();
        }

        public void Close()
        {
            // Close on a null connection does nothing. After a real close the field is nulled, so
            // the next Open builds a new connection.
            if (_connection == null)
                return;

            _connection.Close();
            _connection.Dispose();
            _connection = null;
        }

        public SQLiteConnection GetConnection()
        {
            return _connection;
        }

        public bool SupportsTreeViewState()
        {
            return GetSupportTreeViewState();
        }

        private static string GetDatabasePath()
        {
            // A missing value gives string.Empty, and a non-string value becomes null through as,
            // so both take the create path.
            var path = Registry.GetValue(PelvaVioOptionsKey, PelvaVioAppDatabasePath, string.Empty) as String;
            if (string.IsNullOrEmpty(path))
            {
                path = Path.Combine(
                    Environment.GetFolderPath(
                        Environment.SpecialFolder.ApplicationData),
                    DatabaseLocation);

                Directory.CreateDirectory(Path.GetDirectoryName(path));
                if (!File.Exists(path))
                    SQLiteConnection.CreateFile(path);

                var conn = new SQLiteConnection("Data Source=" + path + ";Version=3;");
                conn.Open();

                // The table is created only on this path. A path already stored in the registry is
                // used as is, with no file or table check.
                var cmd = new SQLiteCommand("create table if not exists  " + TableName + "  (" +
                                            "AccountId varchar(50), " +
                                            "RestObjId varchar(50), " +
                                            "ViewName varchar(50), " +
                                            "FolderId varchar(50))", conn);
                cmd.ExecuteNonQuery();

                conn.Close();
                conn.Dispose();

                // Stores the default path so later calls skip the creation steps.
                Registry.SetValue(PelvaVioOptionsKey, PelvaVioAppDatabasePath, path);
            }

            return path;
        }

        private static bool GetSupportTreeViewState()
        {
            // A missing value returns the false default, a bool, which as turns into null. That
            // case is handled the same as an empty string.
            var supportTreeViewState = Registry.GetValue(PelvaVioOptionsKey, PelvaVioSupportTreeViewState, false) as String;

            // If the value exists - return it, else return true and
            // set the registry key to true
            if (!string.IsNullOrEmpty(supportTreeViewState))
            {
                return bool.Parse(supportTreeViewState);
            }
            else
            {
                // SetValue writes the bool as its string, "True", which bool.Parse reads back as
                // true on the next call.
                Registry.SetValue(PelvaVioOptionsKey, PelvaVioSupportTreeViewState, true);
                return true;
            }
        }
    }
}
