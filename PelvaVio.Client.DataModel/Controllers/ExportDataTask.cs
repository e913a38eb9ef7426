/*
 * Exports one client's vault into a subfolder of the output folder and downloads only files that
 * look missing or changed. ExportData lists the vault through the job, builds a metadata node for
 * each item, and hashes the serialized node list. It compares that hash with the one saved in a
 * hidden per-client .svdata file by the last successful run. When the hashes differ, or the job
 * asks for file verification, every item is brought up to date in parallel and the .svdata file is
 * rewritten with the new hash and node list. Progress goes to ReportProgress as the percentage of
 * items handled.
 */
using System;
using System.ComponentModel;
using PelvaVio.Client.DataModel.Accounting;
using System.IO;
using System.Linq;
using System.Threading;
using Google.ProtocolBuffers;
using BelnoRen.Proto;
using PelvaVio.Client.DataModel.Navigation;
using PelvaVio.Core.Crypto;
using PelvaVio.Shared.BusinessObjects;

namespace PelvaVio.Client.DataModel.Controllers
{
    public class ExportDataTask : IDisposable
    {
        /// <summary>
        /// Folder nodes get this fixed timestamp instead of server dates, so a change in folder
        /// dates alone does not change the node list hash.
        /// </summary>
        static readonly string ZeroDate = new DateTimeOffset(1980, 1, 1, 0, 0, 0, TimeSpan.Zero).ToW3CTimeString();
        readonly string _folder;
        readonly ExportDataJob _job;
        readonly ClientEntity _client;
        int _progressAmt;
        int _progressTotal;
        
        public ExportDataTask(ExportDataJob job, string folderLocation, ClientEntity client)
        {
            // The export folder is the output folder plus the vault name passed through FixName.
            // The .svdata file lives inside it.
            _folder = Path.Combine(folderLocation, FileSystemCompatibleName.FixName(client.Vault.Name));
            _job = job;
            _client = client;
        }
        
        public void Dispose()
        {
        }
        
        public ProgressChangedEventHandler ReportProgress { get; set; }

        private void OnReportProgress(bool advance, string status)
        {
            int result;
            // The lock keeps each counter update and its callback together when parallel workers
            // report. CompareExchange with 0 and 0 reads the counter without changing it. Three of
            // eight items done gives 300 / 8 = 37 percent, and Math.Max avoids dividing by zero
            // when the total is 0.
            lock (this)
            {
                result = advance ? Interlocked.Increment(ref _progressAmt) :
                         Interlocked.CompareExchange(ref _progressAmt, 0, 0);
                
                if (ReportProgress != null)
                    ReportProgress(this, new ProgressChangedEventArgs((result * 100) / Math.Max(1, _progressTotal), status));
            }
        }


        private string SvDataFile
        {
            get { return Path.Combine(_folder, _client.Id + ".svdata"); }
        }

        /// <summary>
        /// Used when no .svdata record can be read. Its version properties carry no hash, so its
        /// Md5 is the field default.
        /// </summary>
        private NodeResponse.Types.Message.Builder EmptyClient()
        {
            string timestamp = DateTimeOffset.UtcNow.ToW3CTimeString();
            
            return NodeResponse.Types.Message.CreateBuilder()
                .SetCreatedOn(timestamp)
                .SetModifiedOn(timestamp)
                .SetName(_client.Name)
                .SetUri(_client.VaultPath)
                .SetVersionExProperties(VersionExtendedProperties.CreateBuilder());
        }

        /// <summary>
        /// Any missing, unreadable or unparseable file falls back to a fresh empty record, so the
        /// export proceeds as if it were the first one.
        /// </summary>
        private NodeResponse.Types.Message ReadDataFile()
        {
            try
            {
                string path = SvDataFile;
                if (!File.Exists(path))
                    return EmptyClient().Build();
                // FileShare.ReadWrite lets the file be read even while another handle has it open
                // for writing.
                using (FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite, 0x10000))
                    return NodeResponse.Types.Message.ParseDelimitedFrom(fs);
            }
            catch
            {
                return EmptyClient().Build();
            }
        }

        private void WriteDataFile(NodeResponse.Types.Message message)
        {
            try
            {
                if (!Directory.Exists(_folder))
                    Directory.CreateDirectory(_folder);
                
                string path = SvDataFile;
                byte[] buffer;
                // The message is serialized to memory first, so the file is written in a single
                // call.
                using (MemoryStream ms = new MemoryStream())
                {
                    message.WriteDelimitedTo(ms);
                    buffer = ms.ToArray();
                }
                
                // On Windows, overwriting a hidden file with File.WriteAllBytes throws
                // UnauthorizedAccessException. The attribute is therefore cleared first and set
                // again after the write.
                if (File.Exists(path))
                    new FileInfo(path).Attributes &= ~FileAttributes.Hidden;
                File.WriteAllBytes(path, buffer);
                new FileInfo(path).Attributes |= FileAttributes.Hidden;
            }
            catch
            {
                // On any failure the record is deleted, so the next run starts without a stale
                // hash.
                try { File.Delete(SvDataFile); } catch { }
            }
        }

        public void ClearHash()
        {
            string path = SvDataFile;
            if (File.Exists(path))
                File.Delete(path);
        }

        public string ReadHash()
        {
            string path = SvDataFile;
            // Returns the empty string when no record exists. An unreadable record yields the
            // default hash of an empty message.
            return File.Exists(path) ? ReadDataFile().VersionExProperties.Md5 : String.Empty;
        }

        public string ExportData()
        {
            string uriParent = _client.VaultPath;
            // Only items under the client's vault path are kept, and they are sorted ordinally by
            // path. The node list and its hash then stay the same whatever order the traversal
            // used, and a parent path such as /v/a sorts before /v/a/b.
            RestObject[] ordered = _job.FlatListAll(_client)
                .Where(o => o.DavPath.StartsWith(uriParent, StringComparison.Ordinal))
                .OrderBy(o => o.DavPath, StringComparer.Ordinal)
                .ToArray();
            
            NodeResponse.Types.Message[] nodes = ordered
                .Select(o => CreateNodeInfo(uriParent, o))
                .ToArray();

            // The counters are reset on each export, and the total is the number of listed items.
            _progressAmt = 0;
            _progressTotal = nodes.Length;

            string serverHash;
            NodeResponse.Types.Message.Builder dataFile = ReadDataFile().ToBuilder();
            string cachedHash = dataFile.VersionExProperties.Md5;

            using (MemoryStream ms = new MemoryStream())
            {
                foreach (NodeResponse.Types.Message node in nodes)
                    node.WriteDelimitedTo(ms);
                // GetBuffer avoids copying the stream. The hash covers only the written length,
                // because the buffer can be larger than the data.
                serverHash = Hash.ComputeMD5(ms.GetBuffer(), 0, (int) ms.Length);
            }
            
            // With VerifyFileContents set, every item is checked even when the hashes match, and
            // the record is rewritten.
            if ((serverHash != cachedHash) || _job.VerifyFileContents == true)
            {
                using (CancellationTokenSource cancelToken = new CancellationTokenSource())
                {
                    try
                    {
                        // One core is left free, for example 7 workers on 8 processors, with at
                        // least 1 worker.
                        ordered.AsParallel()
                            .WithCancellation(cancelToken.Token)
                            .WithDegreeOfParallelism(Math.Max(1, Environment.ProcessorCount - 1))
                            .ForAll(r => EnsureLocalCopy(uriParent, r, cancelToken));
                    }
                    catch (AggregateException ex)
                    {
                        // A batch of cancellations becomes one OperationCanceledException, and a
                        // single inner exception is rethrown on its own. Any other combination
                        // rethrows the aggregate.
                        if (ex.InnerExceptions.All(e => e is OperationCanceledException))
                            throw new OperationCanceledException();
                        else if (ex.InnerExceptions.Count == 1)
                            throw ex.InnerExceptions[0];
                        else
                            throw;
                    }
                    
                    // Workers turn a cancelled download into a token cancel instead of throwing,
                    // so this check makes that cancellation reach the caller.
                    if (cancelToken.IsCancellationRequested)
                        throw new OperationCanceledException();
                }

                // The record is rewritten only after the parallel pass completes without throwing,
                // so a failed or cancelled export keeps the old hash and the next run checks
                // again.
                dataFile.ModifiedOn = DateTimeOffset.UtcNow.ToW3CTimeString();
                dataFile.SetVersionExProperties(VersionExtendedProperties.CreateBuilder().SetMd5(serverHash));
                dataFile.ClearChildren();
                dataFile.AddRangeChildren(nodes);
                
                WriteDataFile(dataFile.Build());
            }

            // The hash is returned whether or not anything was downloaded.
            return serverHash;
        }

        private void EnsureLocalCopy(string uriParent, RestObject restObject, CancellationTokenSource cancelToken)
        {
            // With a vault path of /vault/c1 and a DavPath of /vault/c1/docs/a.txt, this gives
            // docs\a.txt.
            string relativePath = restObject.DavPath.Substring(uriParent.Length).TrimStart('/').Replace('/', '\\');
            string filename = Path.Combine(_folder, relativePath);
            // Rejects any path that resolves outside the export folder, for example one with ..
            // segments. The exception leaves the parallel loop and fails the export.
            if (!IsInsideFolder(filename))
                throw new InvalidDataException("Invalid path in vault: " + relativePath);

            FileNode fileNode = restObject as FileNode;
            if (fileNode == null)
            {
                // Folder creation errors are ignored here; a failure shows up later when a file
                // inside that folder is saved.
                try { Directory.CreateDirectory(filename); } catch { }
                return;
            }
            
            // GetDirectoryName returns null only for a root path, and in that case the export
            // folder is used.
            try { Directory.CreateDirectory(Path.GetDirectoryName(filename) ?? _folder); } catch { }

            FileInfo finfo = new FileInfo(filename);
            try
            {
                if (ShouldReplace(relativePath, finfo, fileNode))
                {
                    // The download status does not advance the counter. The Saved status that
                    // follows does, even when the existing file was kept.
                    OnReportProgress(false, "Download " + relativePath);
                    fileNode.SaveToFile(finfo.FullName, i => { }, CacheFlags.LatestVersion);
                }
                OnReportProgress(true, "Saved " + relativePath);
            }
            catch (OperationCanceledException)
            {
                // Cancelling the shared token stops the remaining workers instead of letting this
                // exception propagate.
                cancelToken.Cancel();
            }
        }

        private bool IsInsideFolder(string path)
        {
            char[] separators = { Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar };
            // A trailing separator is added to both paths, so C:\out\abc is not treated as inside
            // C:\out\ab. The root itself counts as inside, and the comparison ignores case.
            string root = Path.GetFullPath(_folder).TrimEnd(separators) + Path.DirectorySeparatorChar;
            string full = Path.GetFullPath(path).TrimEnd(separators) + Path.DirectorySeparatorChar;
            return full.StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Checks run in this order: a missing file is replaced, then a size mismatch is replaced.
        /// Then, when verification is off, a recent local write keeps the file. Otherwise a missing
        /// server hash means replace, and else the MD5 values are compared. Any error means
        /// replace.
        /// </summary>
        private bool ShouldReplace(string relpath, FileInfo finfo, FileNode fileNode)
        {
            try
            {
                if (!finfo.Exists)
                    return true;
                
                if (finfo.Length != fileNode.Size)
                    return true;
                
                if (!_job.VerifyFileContents)
                {
                    // don't consider first 5 seconds due to rounding
                    DateTime modified = finfo.LastWriteTimeUtc;
                    // With a server time of 10:00:00, a local write at 10:00:05 keeps the file,
                    // while one at 10:00:04 goes on to the hash check.
                    if (modified.AddSeconds(-5) >= fileNode.Modified.ToUniversalTime())
                        return false;
                }
                
                string serverHash = fileNode.MD5ChecksumBase64;
                if (String.IsNullOrEmpty(serverHash))
                    return true;
                
                OnReportProgress(false, "Verifying " + relpath);
                
                string localHash = Hash.ComputeMD5(finfo.FullName);
                return localHash != serverHash;
            }
            catch
            {
                return true;
            }
        }

        /// <summary>
        /// The Uri is made relative to the vault path. Folders get only the Uri, the node type and
        /// the fixed dates. Files add their real dates, size and, when the server node has them,
        /// version and file properties, with preview and thumbnail always marked not available.
        /// </summary>
        private NodeResponse.Types.Message CreateNodeInfo(string uriParent, RestObject restObject)
        {
            NodeResponse.Types.Message.Builder dst = NodeResponse.Types.Message.CreateBuilder()
                .SetUri(restObject.Node.Uri.Substring(uriParent.Length).TrimStart('/'))
                .SetNodeType(restObject.Node.NodeType)
                .SetCreatedOn(ZeroDate)
                .SetModifiedOn(ZeroDate);

            FileNode fileNode = restObject as FileNode;
            if (fileNode != null)
            {
                dst
                    .SetCreatedOn(restObject.Node.CreatedOn)
                    .SetModifiedOn(restObject.Node.ModifiedOn)
                    .SetSize(fileNode.Size);
                
                if (restObject.Node.HasVersionExProperties)
                {
                    dst.SetVersionExProperties(VersionExtendedProperties.CreateBuilder()
                        .SetMd5(fileNode.MD5ChecksumBase16)
                        .SetVersion(fileNode.Version)
                        .SetUuid(fileNode.Id));
                }
                if (restObject.Node.HasFileExProperties)
                {
                    dst.SetFileExProperties(FileExtendedProperties.CreateBuilder()
                        .SetPreviewAvailable(PreviewAvailable.NotAvailable)
                        .SetThumbnailAvailable(PreviewAvailable.NotAvailable)
                        .SetDocumentState(restObject.Node.FileExProperties.DocumentState)
                        .SetVersionId(restObject.Node.FileExProperties.VersionId)
                        .Build());
                }
            }
            return dst.Build();
        }
    }
}
