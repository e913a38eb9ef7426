/*
 * Reads a local DMS database over ODBC and exposes its root folders, subfolder trees, documents,
 * issues, categories and folder template through the import provider interface. The constructor
 * checks both data directories, creates a lock file handle under the Detail directory and runs a
 * test query before it keeps the connection string. Every query goes through FetchRecords, which
 * serializes access behind one static lock shared by all instances. Root folders and categories
 * are loaded once and cached, and FillRootFolder builds a cloned tree for each request so the
 * cached roots stay unchanged. Dispose or the finalizer closes the lock handle.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.Odbc;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;

using PelvaVio.Client.Import.Interfaces.Visitor;
using PelvaVio.Core.Log;

namespace PelvaVio.Client.DMS.DmsDataModel
{
    // Map the DMS's model into the standard import interfaces.
    internal class DmsDatabase : IFolderImportProvider
    {
        private static readonly ILog Logger = LogManager.GetLogger();
        /// <summary>
        /// Static, so queries from every instance share one lock and the driver is never used by
        /// two threads at once.
        /// </summary>
        private static readonly object _dmsSyncRoot = new object();

        private readonly string _dbPath;
        private readonly string _dataRoot;
        /// <summary>
        /// Handle to the file created under the Detail directory; held open for the object's
        /// lifetime and closed by Dispose, the finalizer or a failed constructor.
        /// </summary>
        private readonly IDisposable _lock;
        /// <summary>
        /// Set only after the test query succeeds, so a constructed instance holds a connection
        /// string that has opened at least once.
        /// </summary>
        private readonly string _odbcString;

        private IList<DmsRootFolder> _rootFolders;
        private Dictionary<int, DmsRootFolder> _rootFoldersById;

        /// <summary>
        /// Doubles as the "categories loaded" flag for GetCategories, which is why FetchCategories
        /// assigns it last.
        /// </summary>
        private Dictionary<int, string> _categoryNames;
        private Dictionary<int, int[]> _folderCategories;
        private Dictionary<int, int[]> _fileCategories;

        private static readonly string[] EmptyStrings = new string[0];

        public DmsDatabase(string directory)
        {
            // A null directory becomes a placeholder so the existence check fails with a readable
            // path in the message instead of a null argument error.
            _dbPath = directory ?? "<NULL>";
            if (!Directory.Exists(_dbPath))
                throw new DirectoryNotFoundException("Unable to access data directory: " + _dbPath);

            _dataRoot = Path.Combine(_dbPath, "Detail");
            if (!Directory.Exists(_dataRoot))
                throw new DirectoryNotFoundException("Unable to access data directory: " + _dataRoot);

            // Created before the test query; the catch below closes it if the connection fails, so
            // no handle is left open when the constructor throws.
            _lock = File.Create(Path.Combine(_dataRoot, "pelvavio.lock"));

            try
            {
                // Opened read-only, with the driver's private working files kept under the system
                // temp path rather than in the database directory.
                string connectionString = @"DRIVER={BelnoRen DBISAM 4 Driver};"
                                          + "ConnectionType=Local;"
                                          + "CatalogName=" + _dbPath + @";"
                                          + @"ReadOnly=True;"
                                          + @"PrivateDirectory=" + Path.GetTempPath();
                lock (_dmsSyncRoot)
                {
                    using (var con = new OdbcConnection(connectionString))
                    {
                        con.Open();
                        using (OdbcCommand command = con.CreateCommand())
                        {
                            command.CommandText = "SELECT Name, Value FROM Data10A";
                            using (OdbcDataReader rdr = command.ExecuteReader())
                            {
                                // Reading one row forces the driver to open the catalog and a
                                // table, so a bad path or driver fails here rather than at first
                                // use.
                                rdr.Read();
                            }

                            _odbcString = connectionString;
                        }
                    }
                }
            }
            catch
            {
                _lock.Dispose();
                throw;
            }
        }

        ~DmsDatabase()
        {
            if (_lock != null)
                _lock.Dispose();
        }

        public void Dispose()
        {
            GC.SuppressFinalize(this);
            _lock.Dispose();
        }

        public int RootFolderCount { get { return FetchRootFolders(); } }

        public string DatabaseRoot { get { return _dbPath; } }
        public string FilePathRoot { get { return _dataRoot; } }

        // Runs the specified query and returns a lazy enumeration of dictionaries: one per row.  The dictionaries contain all
        // columns; null column values are null.
        // If something throws, you won't know it until you run the enumeration, but the DB gets properly closed.
        internal IEnumerable<Dictionary<string, object>> FetchRecords(string sql, params object[] args)
        {
            // Because this is an iterator, nothing runs until the first MoveNext, and the lock is
            // then held until the enumeration finishes or is disposed, including while the caller
            // works on each row; a query started on another thread waits until then.
            lock (_dmsSyncRoot)
            {
                OdbcConnection con = null;
                OdbcCommand command = null;
                OdbcDataReader rdr = null;
                try
                {
                    con = new OdbcConnection(_odbcString);
                    // DBISAM isn't very stable, let's give it another chance
                    try
                    {
                        con.Open();
                    }
                    catch
                    {
                        // A second failure propagates out of the enumeration; the finally still
                        // disposes the connection.
                        con.Open();
                    }

                    command = con.CreateCommand();
                    // Arguments are formatted straight into the SQL text with the invariant
                    // culture, so callers pass numbers such as record IDs; for example 42 gives
                    // "WHERE Folder_ID = 42".
                    command.CommandText = (args != null && args.Length > 0)
                                              ? string.Format(CultureInfo.InvariantCulture, sql, args)
                                              : sql;
                    rdr = command.ExecuteReader();

                    // Column names are read once; each row dictionary uses case-insensitive keys,
                    // so "Folder_ID" and "FOLDER_ID" find the same value.
                    var columns = Enumerable.Range(0, rdr.FieldCount).Select(rdr.GetName).ToArray();
                    // One buffer is reused for every row; its values are copied into a new
                    // dictionary each time, so rows yielded earlier are not overwritten.
                    var temp = new object[columns.Length];
                    while (rdr.Read())
                    {
                        int nonNulls = rdr.GetValues(temp);
                        var res = new Dictionary<string, object>(temp.Length, StringComparer.OrdinalIgnoreCase);
                        for (int i = 0; i < columns.Length; i++)
                        {
                            // Entries past the count GetValues reports, and DBNull values, are
                            // stored as null, so every row has a key for each column.
                            res[columns[i]] = i < nonNulls && !(temp[i] is DBNull) ? temp[i] : null;
                        }

                        yield return res;
                    }
                }
                finally
                {
                    if (rdr != null)
                        rdr.Dispose();
                    if (command != null)
                        command.Dispose();
                    if (con != null)
                        con.Dispose();
                }
            }
        }

        private int FetchRootFolders()
        {
            // The cache is built into locals and published only when complete, so a failed query
            // leaves both fields null and the next call tries again.
            lock (this)
            {
                if (_rootFolders != null)
                    return _rootFolders.Count;

                var rootFolders = new List<DmsRootFolder>();
                var rootFoldersById = new Dictionary<int, DmsRootFolder>();
                foreach (var dmsRootFolder in FetchRecords(
                    "SELECT * FROM DATA01A LEFT JOIN DATA02A ON DATA01A.Folder_ID = DATA02A.Folder_ID "
                        + "LEFT JOIN DATA11A ON DATA01A.Folder_ID = DATA11A.Folder_ID WHERE DATA01A.Parent_ID < 0"))
                {
                    var root = new DmsRootFolder(this, dmsRootFolder);
                    rootFolders.Add(root);
                    // Add throws on a duplicate RecordID, which aborts the whole load.
                    rootFoldersById.Add(root.RecordID, root);
                }
                _rootFoldersById = rootFoldersById;
                _rootFolders = rootFolders;
                return _rootFolders.Count;
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public IEnumerator<IRootFolder> GetEnumerator()
        {
            FetchRootFolders();
            return _rootFolders.OfType<IRootFolder>().GetEnumerator();
        }

        public IRootFolder RootFolderByOrdinal(int ordinal, bool addChildren)
        {
            FetchRootFolders();
            if (ordinal < 0 || ordinal >= _rootFolders.Count) return null;
            var result = _rootFolders[ordinal];
            return FillRootFolder(result, addChildren);
        }

        public IRootFolder RootFolderById(string folderId, bool addChildren)
        {
            // Folder IDs arrive as hexadecimal text, for example "1A" parses to 26; a non-hex
            // string throws FormatException.
            var index = int.Parse(folderId, NumberStyles.AllowHexSpecifier);

            FetchRootFolders();
            DmsRootFolder result;
            if (!_rootFoldersById.TryGetValue(index, out result)) return null;
            return FillRootFolder(result, addChildren);
        }
        
        private DmsRootFolder FillRootFolder(DmsRootFolder root, bool addChildren)
        {
            if (root == null) return null;
            if (addChildren)
            {
                // Works on a clone so the children added below never accumulate in the cached root
                // shared by later calls.
                root = root.Clone();
                // Seeded with the root so its direct children find their parent.
                var byId = new Dictionary<int, DmsSubFolder> { { root.RecordID, root } };

                foreach (var folder in
                   FetchRecords("SELECT * FROM DATA01A WHERE RootFolder_ID = {0} ORDER BY PidPath", root.RecordID)
                       .Select(r => new DmsSubFolder(this, r)))
                {
                    // parent ID may not be defined for the root folder so we'll not add parent's to the map, for other objects we'll
                    // add them before including their subfolders
                    if (folder.RecordID != root.RecordID)
                    {
                        DmsSubFolder parent;
                        // The folder is mapped even when its parent is missing, so its own
                        // subfolders still attach to it, though it stays detached from the tree.
                        byId.Add(folder.RecordID, folder);
                        // Relies on the PidPath order listing a parent before its children; a
                        // child met first is logged and left out.
                        if (byId.TryGetValue(folder.ParentRecordID, out parent))
                        {
                            parent.SubFolders.Add(folder);
                        }
                        else
                        {
                            Logger.WarnFormat("Missing parent folder {0} from child {1}", folder.ParentRecordID,
                                              folder.RecordID);
                        }
                    }
                }

                // Data03 documents should only be for folders in Data01.
                foreach (
                    var file in
                        FetchRecords(
                            "SELECT DATA03A.* FROM DATA03A INNER JOIN DATA01A ON DATA01A.Folder_ID = DATA03A.Folder_ID "
                                + "WHERE DATA01A.RootFolder_ID = {0}", root.RecordID)
                            .Select(r => new DmsDocumentInfo(this, r)))
                {
                    DmsSubFolder parent;
                    // Documents are matched against every folder mapped above; one whose folder
                    // was not read is logged and dropped.
                    if (byId.TryGetValue(file.FolderID, out parent))
                    {
                        parent.Documents.Add(file);
                    }
                    else
                    {
                        Logger.WarnFormat("Missing parent folder {0} from child {1}", file.FolderID, file.RecordID);
                    }
                }

                // Only issues recorded on the root folder itself are attached.
                root.Issues.AddRange(FetchRecords("SELECT * FROM DATA06A WHERE Folder_ID = {0}", root.RecordID)
                                         .Select(r => new DmsFolderIssue(this, r)));
            }
            return root;
        }
        public string[] GetCategories(bool isFolder, int recordId)
        {
            // Categories load on first use and then stay cached for the object's lifetime.
            if (_categoryNames == null) FetchCategories();
            var cats = isFolder ? _folderCategories : _fileCategories;
            int[] catIds;
            if(cats.TryGetValue(recordId, out catIds))
            {
                // Every id stored by FetchCategories has an entry in _categoryNames, so this
                // lookup does not throw.
                return (from id in catIds select _categoryNames[id]).ToArray();
            }
            return EmptyStrings;
        }

        private void FetchCategories()
        {
            var categoryNames = new Dictionary<int, string>();
            var folderCategories = new Dictionary<int, int[]>();
            var fileCategories = new Dictionary<int, int[]>();
            foreach (var row in FetchRecords("SELECT * FROM DATA08A"))
            {
                categoryNames[(int)row["Category_ID"]] = (string)row["Category_Name"];
            }
            foreach (var row in FetchRecords("SELECT * FROM DATA07A"))
            {
                int owner = (int) row["Owner_ID"];
                int catId = (int) row["Category_ID"];
                // Rows whose Owner_Type equals the integer 0 count as folder links; every other
                // value, null included, goes to the document map.
                var cat = 0.Equals(row["Owner_Type"]) ? folderCategories : fileCategories;
                // Links to a category with no name row are skipped.
                if (categoryNames.ContainsKey(catId))
                {
                    int[] index;
                    if (!cat.TryGetValue(owner, out index))
                    {
                        cat.Add(owner, new[] {catId});
                    }
                    else
                    {
                        // Grows the owner's array by one; for example owner 5 holding [3] that
                        // then gets category 7 ends with [3, 7].
                        Array.Resize(ref index, index.Length + 1);
                        index[index.Length - 1] = catId;
                        cat[owner] = index;
                    }
                }
            }
            _folderCategories = folderCategories;
            _fileCategories = fileCategories;
            _categoryNames = categoryNames;
        }

        public IRootFolder GetTemplate()
        {
            var root = new GeneralFolder { Name = "" };
            var internalData = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (var row in FetchRecords("SELECT Name, CAST(Value AS BLOB) FROM Data10A"))
            {
                var blob = (byte[])row["Expression"];
                internalData[row["Name"] as string ?? ""] =
                    blob == null ? null : Encoding.UTF8.GetString(blob).TrimEnd('\0');
            }

            string template;
            if (internalData.TryGetValue("foldertemplate[2]", out template))
            {
                XDocument xml = XDocument.Parse(template);
                try
                {
                    // Read failures are logged and the partly filled root is still returned.
                    RecursiveReadTemplate(root, xml.Root);
                }
                catch (Exception e)
                {
                    Logger.Warn("Unable to read template from dms.", e);
                    return root;
                }
            }
            return root;
        }

        private void RecursiveReadTemplate(GeneralFolder fld, XElement xrdr)
        {
            // The first Name and ID child elements are used; when one is missing the property is
            // null.
            fld.Name = xrdr.Elements("Name").Select(x => x.Value).FirstOrDefault();
            fld.Id = xrdr.Elements("ID").Select(x => x.Value).FirstOrDefault();
            foreach (var x in xrdr.Elements("SubFolderList").SelectMany(l => l.Elements("SubFolder")))
            {
                var child = new GeneralFolder();
                RecursiveReadTemplate(child, x);
                // Children without a name are dropped along with their whole subtree.
                if (!string.IsNullOrEmpty(child.Name))
                    fld.SubFolders.Add(child);
            }
        }
    }
}
