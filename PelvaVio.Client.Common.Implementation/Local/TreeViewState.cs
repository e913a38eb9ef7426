/*
 * Stores which tree view folders are expanded, keyed by account, rest object id, view name and
 * folder id, in a SQLite table reached through the ITreeViewStateCache service. Each call gets the
 * cache from ServiceManager through OpenConnection and returns without touching the table when the
 * connection does not end up open. PersistExpandedFolders inserts a row on expand, after
 * ExpandedNodeExists rules out a duplicate, and deletes on collapse. GetExpandedFolders reads the
 * folder ids back. The public methods log errors instead of throwing them.
 */
using System;
using System.Collections;
using SQLiteCommand = Mono.Data.Sqlite.SqliteCommand;
using System.Linq;
using PelvaVio.Client.Common.Interfaces;
using PelvaVio.Client.Common.Interfaces.Events;
using PelvaVio.Core.Log;

namespace PelvaVio.Client.Common.Implementation.Local
{
    [ServiceImplementation(ServiceLocation.Internal, ServiceConfiguration.ClientAndServer, typeof(ITreeViewState))]
    public class TreeViewState : ITreeViewState
    {
        /// <summary>
        /// Same name as the table the cache creates. It is spliced into each SQL string, while all
        /// key values go in as parameters.
        /// </summary>
        public const String TableName = "treeviewstate";

        private static readonly ILog Logger = LogManager.GetLogger();

        /// <summary>
        /// Replaced on every OpenConnection call, so it holds whatever instance the service manager
        /// returned last.
        /// </summary>
        private ITreeViewStateCache _database;

        /// <summary>
        /// True only when the shared cache connection is open after the call.
        /// </summary>
        private bool OpenConnection()
        {
            _database = ServiceManager.Instance.Get<ITreeViewStateCache>();
            _database.Open();
            return _database.GetConnection().State == System.Data.ConnectionState.Open;
        }

        public void PersistExpandedFolders(string accountId, string restObjId, string viewName, string folderId, bool expanded = true)
        {
            try
            {
                // Any missing key leaves the table unchanged.
                if (string.IsNullOrEmpty(accountId) || string.IsNullOrEmpty(viewName) || string.IsNullOrEmpty(restObjId) || string.IsNullOrEmpty(folderId))
                {
                    return;
                }

                // expanded defaults to true, so a caller must pass false to collapse a folder.
                if (!expanded)
                {
                    if (!OpenConnection())
                    {
                        return;
                    }
                    // Collapsing removes the row for every view name, because viewname is not in
                    // the filter.
                    var deleteCmd = new SQLiteCommand(String.Format("delete from  {0}  where accountid=@accountId and folderid=@folderId and restObjId=@restObjId", TableName), _database.GetConnection());
                    deleteCmd.Parameters.AddWithValue("@accountId", accountId);
                    deleteCmd.Parameters.AddWithValue("@folderId", folderId);
                    deleteCmd.Parameters.AddWithValue("@restObjId", restObjId);
                    // Removes every matching row, duplicates included. Unlike the insert path,
                    // this leaves the connection open.
                    deleteCmd.ExecuteNonQuery();
                    return;
                }
                // The table has no unique key, so the insert is skipped when the row already
                // exists to avoid duplicates.
                if (ExpandedNodeExists(accountId, restObjId, viewName, folderId))
                {
                    return;
                }

                if (!OpenConnection())
                {
                    return;
                }

                var insertCmd = new SQLiteCommand(String.Format("insert into  {0}  (accountid, viewname, folderid, restobjid) values (@accountId,@viewName,@folderId,@restObjId)", TableName), _database.GetConnection());
                insertCmd.Parameters.AddWithValue("@accountId", accountId);
                insertCmd.Parameters.AddWithValue("@viewName", viewName);
                insertCmd.Parameters.AddWithValue("@folderId", folderId);
                insertCmd.Parameters.AddWithValue("@restObjId", restObjId);
                // Closes the shared connection after the insert. The next OpenConnection reopens
                // it.
                insertCmd.ExecuteReader(System.Data.CommandBehavior.CloseConnection).Dispose();
            }
            catch (Exception e)
            {
                Logger.Error(e);
            }
        }

        /// <summary>
        /// Called before an insert. It returns false both when no row matches all four keys and
        /// when the connection cannot be opened. In the second case the caller's own OpenConnection
        /// check then stops the insert.
        /// </summary>
        private bool ExpandedNodeExists(string accountId, string restObjId, string viewName, string folderId)
        {
            if (!OpenConnection()) 
            {
                return false;
            }
            var countCmd = new SQLiteCommand(String.Format("select count(folderid) from  {0}  where accountid=@accountId and viewname=@viewName and folderid=@folderId and restobjid=@restObjId"
                                                        , TableName), _database.GetConnection());
            countCmd.Parameters.AddWithValue("@accountId", accountId);
            countCmd.Parameters.AddWithValue("@viewName", viewName);
            countCmd.Parameters.AddWithValue("@folderId", folderId);
            countCmd.Parameters.AddWithValue("@restObjId", restObjId);
            // For example, an existing row with the same four values gives a count of 1, so the
            // method returns true and the insert is skipped.
            var retVal = countCmd.ExecuteScalar();
            // count() comes back as a 64-bit value, so it is parsed through its string form.
            return retVal != null && int.Parse(retVal.ToString()) > 0;
        }

        /// <summary>
        /// Returns folder id strings in the order the reader yields them. The list is empty, never
        /// null, on missing keys, no connection, no rows or an error.
        /// </summary>
        public ArrayList GetExpandedFolders(string accountId, string viewName, string restObjId)
        {
            var expandedNodes = new ArrayList();
            try
            {
                // A missing key yields an empty list.
                if (string.IsNullOrEmpty(accountId) || string.IsNullOrEmpty(viewName) || string.IsNullOrEmpty(restObjId))
                {
                    return expandedNodes;
                }
                if (!OpenConnection())
                {
                    // A new empty list, equivalent to returning expandedNodes, which is still
                    // empty at this point.
                    return new ArrayList();
                }

                var cmd = new SQLiteCommand(String.Format("select folderid from  {0}  where accountid=@accountId and viewname=@viewName and restobjid=@restObjId", TableName), _database.GetConnection());
                cmd.Parameters.AddWithValue("@accountId", accountId);
                cmd.Parameters.AddWithValue("@viewName", viewName);
                cmd.Parameters.AddWithValue("@restObjId", restObjId);

                var reader = cmd.ExecuteReader();

                // With no rows the list stays empty and is returned as is.
                if (reader.HasRows)
                {
                    while (reader.Read())
                    {
                        // Folder ids are read as text, matching the varchar column they were
                        // written to.
                        expandedNodes.Add(reader.GetString(0));
                    }
                }
                return expandedNodes;
            }
            catch (Exception e)
            {
                Logger.Error(e);
                // Returns whatever ids were read before the failure. An error partway through
                // reading therefore gives a partial list, not an empty one.
                return expandedNodes;
            }
        }

    }
}
