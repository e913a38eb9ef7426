/*
 * Holds the options and per-client results for one export run over many clients, and hands out one
 * ExportDataTask per client that writes into the chosen output folder. Callers set the options and
 * output folder, call Start to reset results, create tasks with CreateTaskFor, and record each
 * client's outcome through UpdateClientStatus, keyed by client id. The status dictionary is locked
 * on reads and updates, so results can be reported from worker threads and read back through
 * StatusAll and FailedCount. FlatListAll walks a client's vault breadth-first for the tasks and
 * honours the UseLocalCache flag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BelnoRen.Proto;
using PelvaVio.Client.DataModel.Accounting;
using PelvaVio.Client.DataModel.Navigation;
using PelvaVio.Core.Crypto;
using PelvaVio.Shared.BusinessObjects;

namespace PelvaVio.Client.DataModel.Controllers
{
    public class ExportDataJob : IDisposable
    {
        readonly RestConnection _conn;
        readonly ClientEntity[] _selection;
        readonly ClientEntity[] _allclients;
        readonly Dictionary<string, ExportItemStatusEventArgs> _status;
        string _folderLocation;
        bool _useCache;
        bool _verifyFiles;
        bool _useSelection;
        
        public ExportDataJob(RestConnection conn, ClientEntity[] selection, ClientEntity[] allclients)
        {
            _conn = conn;
            _useCache = false;
            _verifyFiles = true;
            // A null selection becomes an empty array, so SelectionCount is 0 and UseSelection
            // starts false. A non-empty selection turns selection mode on by default.
            _selection = selection ?? new ClientEntity[0];
            _allclients = allclients;
            _useSelection = _selection.Length > 0;
            // Keys are client ids compared ordinally, so ids that differ only by case stay
            // separate entries.
            _status = new Dictionary<string, ExportItemStatusEventArgs>(StringComparer.Ordinal);
        }
        
        public bool UseSelection
        {
            get { return _useSelection; }
            set { _useSelection = value; }
        }
        
        public bool UseLocalCache
        {
            get { return _useCache; }
            set { _useCache = value; }
        }
        
        public bool VerifyFileContents
        {
            get { return _verifyFiles; }
            set { _verifyFiles = value; }
        }
        
        public int SelectionCount
        {
            get { return _selection.Length; }
        }
        
        public int TotalCount
        {
            get { return _allclients.Length; }
        }
        
        public void SetOutputDirectory(string folderLocation)
        {
            _folderLocation = folderLocation;
        }
        
        public int FailedCount()
        {
            // Counts only completed entries that carry a failure message; entries still working
            // are not counted.
            lock(_status)
                return _status.Values.Count(s => s.IsFailure);
        }
        
        public void Dispose()
        {
            _status.Clear();
        }
        
        public void VisitClients(VisitExistingClient existingClient)
        {
            // Each client in either the selection or the full list is passed to the callback once,
            // with success and failed false and no error.
            ClientEntity[] clients = _useSelection ? _selection : _allclients;
            foreach(ClientEntity client in clients)
                existingClient(client, false, false, null);
        }
        
        public bool IsCompleted { get; set; }
        
        public IEnumerable<ExportItemStatusEventArgs> StatusAll
        {
            // Returns a snapshot array, so callers can enumerate it while other threads keep
            // updating statuses.
            get { lock(_status) return _status.Values.ToArray(); }
        }

        public void Start()
        {
            IsCompleted = false;
            // Drops the results of any earlier run but keeps the options and output folder.
            _status.Clear();
        }
        
        public void ClearUploadHash(ClientEntity item)
        {
            // The task is built only to delete this client's .svdata file. Its path comes from the
            // output folder, so SetOutputDirectory must be called first, because Path.Combine
            // throws on a null folder.
            using(ExportDataTask task = CreateTaskFor(item))
                task.ClearHash();
        }
        
        public ExportDataTask CreateTaskFor(ClientEntity client)
        {
            return new ExportDataTask(this, _folderLocation, client);
        }
        
        public void UpdateClientStatus(ExportItemStatusEventArgs status)
        {
            lock(_status)
                _status[status.Client.Id] = status;
        }
        
        internal IEnumerable<RestObject> FlatListAll(ClientEntity client)
        {
            Queue<FolderNode> todo = new Queue<FolderNode>();
            VaultNode vault = client.GetVault(VaultNode.Levels.Children, 255, _useCache);
            todo.Enqueue(vault);

            while (todo.Count > 0)
            {
                FolderNode folder = todo.Dequeue();
                // The vault root itself is not yielded, only what it contains. The order is
                // breadth-first: a root holding file a and folder B, where B holds file c, yields
                // a, then B, then c.
                if (!ReferenceEquals(folder, vault))
                    yield return folder;
                
                foreach (FileNode file in folder.GetFiles(_useCache))
                    yield return file;
                
                foreach (FolderNode child in folder.GetFolders(_useCache))
                    todo.Enqueue(child);
            }
        }

        public delegate void VisitExistingClient(ClientEntity client, bool success, bool failed, string error);
    }
}
