/*
 * Creates each temp file as an empty GUID-named file in a working folder named from the UTC time
 * and the process id, and guards that folder with a lock file held open for the service's
 * lifetime. Items that fail to delete go into a queue drained by a background thread. Before
 * draining, that thread sweeps sibling folders that have no lock file or whose lock file can be
 * deleted. Resumable transfers are files named user.document.type.state in the resume folder;
 * changing state renames the file, and the Get methods parse the names back into ids. Dispose
 * stops the thread, releases the lock and sweeps its own folder as well.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Resources;
using System.Threading;
using Ionic.Zip;
using PelvaVio.Core.Configuration;
using PelvaVio.Core.Constants;
using PelvaVio.Core.Utils;
using Core = PelvaVio.Core;

using PelvaVio.Core.Log;
using BelnoRen.Shared;
using System.Text;

namespace PelvaVio.Core.Services
{
  
    /// <summary>
    /// A single process-wide instance holds a locked working folder under %temp%\PelvaVio, keeps
    /// resumables under AppData, and runs a background thread that retries failed deletions.
    /// </summary>
    [ServiceImplementation(ServiceLocation.Client,ServiceConfiguration.SystemAssertionsPass, typeof(IManagedTempFileService), Priority = ServiceLoadPriority.Last)]
    class ManagedTempFileService :  IManagedTempFileService, IDisposable
    {
        private static readonly ILog Logger = Log.LogManager.GetLogger();

        /// <summary>
        /// Name of the marker file held open with no sharing; a folder whose marker cannot be
        /// deleted is treated as in use.
        /// </summary>
        private const string LOCK_FILE = "locked";

        /// <summary>
        /// Set by the constructor, so it refers to the most recently constructed service.
        /// </summary>
        private static ManagedTempFileService _instance;

        /// <summary>
        /// The App Data area where we hold onto resumables
        /// </summary>
        private readonly string resumeDirectory;
        /// <summary>
        /// The area where we land temp files for each use
        /// </summary>
        private readonly string workingDirectory;
        /// <summary>
        /// The parent directory that contains all PelvaVio temp folders
        /// </summary>
        private readonly string _rootTempDirectory;


        /// <summary>
        /// Items whose Delete threw; Destroy and the background thread lock on the list itself
        /// whenever they touch it.
        /// </summary>
        private readonly System.Collections.Generic.LinkedList<IManagedTempItem> awaitingDeletion = new System.Collections.Generic.LinkedList<IManagedTempItem>();
        private readonly ManualResetEvent stop = new ManualResetEvent(false);
        /// <summary>
        /// Counts queued items; Destroy releases it once for each item it adds.
        /// </summary>
        private readonly Semaphore count = new Semaphore(0,Int32.MaxValue);

        /// <summary>
        /// The open lock-file stream; disposing it lets Sweep remove this process's folder.
        /// </summary>
        private readonly IDisposable _fileLock;
        private readonly WaitHandle[] handles;
        private readonly Thread thread;

        internal static ManagedTempFileService Instance
        {
            get
            {
                return _instance;
            }
        }

        public ManagedTempFileService()
        {
            _instance = this;
            // The order matters: when both are signalled, WaitAny reports index 0 (stop) ahead of
            // index 1 (count), so Stop wins over pending work.
            handles = new WaitHandle[] { stop, count };

            _rootTempDirectory = Environment.GetEnvironmentVariable("temp");
            _rootTempDirectory = System.IO.Path.Combine(_rootTempDirectory, "PelvaVio");

            if (!System.IO.Directory.Exists( _rootTempDirectory))
            {
                System.IO.Directory.CreateDirectory(_rootTempDirectory);
            }
	        // Allows eleven attempts: the eleventh IOException takes i below zero and is rethrown.
	        int i = 10;
            _fileLock = null;
            while (_fileLock == null)
            {
                // For example, 14:03:27.45 UTC in process 4120 gives the folder "14032745-4120"; a
                // clash with a leftover folder shows up as an existing lock file.
                string id = string.Format("{0:HHmmssff}-{1}", DateTime.UtcNow, System.Diagnostics.Process.GetCurrentProcess().Id);
                workingDirectory = Path.Combine(_rootTempDirectory, id);
                Directory.CreateDirectory(workingDirectory);
                try
                {
                    // CreateNew throws IOException if the lock file already exists, and
                    // FileShare.None makes any other open of it fail while the stream is held.
                    _fileLock = System.IO.File.Open(Path.Combine(workingDirectory, LOCK_FILE), FileMode.CreateNew, FileAccess.Write, FileShare.None);
                }
                catch (System.IO.IOException)
                {
                    _fileLock = null;
                    if (--i < 0) throw;
                }
            }

            resumeDirectory = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            // If the application data folder is unavailable, the resume folder stays empty and the
            // startup move is skipped.
            if (!String.IsNullOrEmpty(resumeDirectory))
            {
                resumeDirectory = Path.Combine(resumeDirectory, "BelnoRen");
                resumeDirectory = Path.Combine(resumeDirectory, "UploadDownload");
                
                try
                {
                    if (!Directory.Exists(resumeDirectory))
                        Directory.CreateDirectory(resumeDirectory);
                    // Transfers left Running by an earlier session are moved to Waiting; failures
                    // here are only logged, so construction still completes.
                    MoveResumables();
                }
                catch (Exception e)
                {
                    Logger.WarnFormat("Error creating resume directory {0} : {1}", resumeDirectory, e);
                }
            }

            // A background thread, so a loop that is still running does not keep the process
            // alive.
            thread = new Thread(DestroyThread);
            thread.Name = GetType().FullName;
            thread.IsBackground = true;
            thread.Start();
        }




        /// <summary>
        /// Renames a resume file to the given state inside the resume folder and returns the new
        /// path, with Resuming stored as Waiting. For example, "U.D.Upload.running" moved to Paused
        /// becomes "U.D.Upload.paused". Any file already at the target is deleted first, because
        /// File.Move will not overwrite it.
        /// </summary>
        internal string MoveToState(string file, FileStatus state)
        {
            if (state == FileStatus.Resuming)
                state = FileStatus.Waiting;

            string newFile = Path.GetFileNameWithoutExtension(file);
            newFile = Path.Combine(resumeDirectory, newFile + "." + state.ToString().ToLower());

            if (File.Exists(newFile))
                File.Delete(newFile);

            File.Move(file, newFile);

            return newFile;
        }




        // On a startup, move all Downloading and Uploading downloads to the 'needs to be resumed' state
        private void MoveResumables()
        {
            // Hands the files found with the .running extension to the list's MoveToState with
            // Waiting.
            GetResumables(FileStatus.Running).MoveToState(FileStatus.Waiting);
        }


        /// <summary>
        /// Expects an id of the form "Type:encoded" with exactly one colon and turns the decoded
        /// second part into a Guid; any other shape fails the InvalidIdException assertion.
        /// </summary>
        private Guid DecodeId(string id)
        {
            string[] spid = id.Split(':');
            InvalidIdException.Assert(spid.Length == 2);
            return new Guid(UniqueId.Decode(spid[1]));
        }


        internal string GetResumablePath(string file, string userId, string fileId, ResumeType resumeType)
        {
            Guid docInfoGuid = DecodeId(fileId);
            fileId = docInfoGuid.ToString();
            Guid userGuid = DecodeId(userId);
            userId = userGuid.ToString();

            return Path.Combine(resumeDirectory, userId + '.' + fileId + '.' + resumeType.ToString() + '.' + FileStatus.Running.ToString().ToLower());
        }

        /// <summary>
        /// Takes a four-part resumable name and looks in the resume folder for files with the same
        /// user, document and type in any state. It wraps only the first match, re-encoding the ids
        /// as "User:..." and "Document:...", and returns an empty list when nothing matches.
        /// </summary>
        public ManagedResumeFileList GetPausedResumeFile(string originalFile)
        {
            // Now convert the file to the resume file
            string[] spfilename = Path.GetFileName(originalFile).Split('.');
            InvalidResumableFileException.Assert(spfilename.Length == 4, originalFile);

            string userdir = spfilename[0];
            string docdir = spfilename[1];
            string resumeTypeString = spfilename[2];

            var resumeFiles = new ManagedResumeFileList();
            // Parsed before the search, ignoring case, so an unknown type throws before the folder
            // is read.
            ResumeType resumeType = (ResumeType)Enum.Parse(typeof(ResumeType), resumeTypeString, true);

            string[] resumeableSubpaths = Directory.GetFiles(resumeDirectory, userdir + '.' + docdir + '.' + resumeTypeString + ".*");

            foreach (var itemPath in resumeableSubpaths)
            {
                docdir = String.Format("Document:{0}", UniqueId.Encode(new Guid(docdir)));
                userdir = String.Format("User:{0}", UniqueId.Encode(new Guid(userdir)));
                resumeFiles.Add(ManagedResumeFile.Create(itemPath, userdir, docdir, resumeType));
                // Stops after the first file, so the list never holds more than one item.
                break;
            }

            return resumeFiles;
        } 

        /// <summary>
        /// Lists the resume files in the given state and wraps each one with ids re-encoded from
        /// its name; a file whose name does not parse is deleted and logged instead of returned.
        /// </summary>
        public ManagedResumeFileList GetResumables(FileStatus status)
        {
            string[] resumes = Directory.GetFiles(resumeDirectory, "*." + status.ToString().ToLower());
            ManagedResumeFileList result = new ManagedResumeFileList();
            foreach (string file in resumes)
            {
                string basename = Path.GetFileNameWithoutExtension(file);
                try
                {
                    string[] spname = basename.Split('.');
                    // Once the state extension is stripped, the name must be exactly
                    // user.document.type.
                    InvalidResumableFileException.Assert(spname.Length == 3, basename);
                    string userdir = spname[0];
                    string docdir = spname[1];
                    ResumeType resumeType = (ResumeType) Enum.Parse(typeof (ResumeType), spname[2], true);
                    // Upload and Download tag the document id with ObjectTypes.DocInfo and Update
                    // tags it with "Update"; DocUpdate and Pausable keep the bare guid string.
                    switch (resumeType)
                    {
                        case ResumeType.Upload:
                            docdir = string.Format("{0}:{1}", ObjectTypes.DocInfo, UniqueId.Encode(new Guid(docdir)));
                            break;
                        case ResumeType.Update:
                            docdir = string.Format("Update:{0}", UniqueId.Encode(new Guid(docdir)));   
                            break;
                        case ResumeType.Download:
                            docdir = string.Format("{0}:{1}", ObjectTypes.DocInfo, UniqueId.Encode(new Guid(docdir)));
                            break;
                    }
                    userdir = string.Format("{0}:{1}", ObjectTypes.User, UniqueId.Encode(new Guid(userdir)));
                    result.Add(ManagedResumeFile.Create(file, userdir, docdir, resumeType));
                }
                catch (Exception e)
                {
                    // A failed delete is logged as well, so one bad file does not stop the
                    // listing.
                    Logger.WarnFormat("Deleting invalid resumption file {0} : {1}", file, e);

                    try
                    {
                        File.Delete(file);
                    }
                    catch (Exception e2)
                    {
                        Logger.WarnFormat("Deleting invalid resumption file {0} FAILED : {1}", basename, e2);
                    }
                }
            }
            return result;
        }

        public bool IsTempPath(string filePath)
        {
            if (filePath == null)
                return false;
            // Case-insensitive prefix test against this process's working folder; null gives
            // false.
            return filePath.StartsWith(workingDirectory, StringComparison.OrdinalIgnoreCase);
        }

        public bool IsResumePath(string filePath)
        {
            if(filePath == null)
                return false;
            return filePath.StartsWith(resumeDirectory, StringComparison.OrdinalIgnoreCase);
        }

        public IManagedSaveCollection CreateCollectionFrom(string path, string pattern, string[] exclusions)
        {
            // Uses a fresh temp directory and the CatchAndRelease strategy, whereas
            // CreateCollectionFromNoAcquire zips the path in place.
            return new ManagedSaveCollection(CreateDirectory(), path, pattern, exclusions, AcquisitionStrategy.CatchAndRelease);
        }

        public IManagedSaveCollection CreateCollectionFromNoAcquire(string path)
        {
            return new ManagedTempCollection(path);
        }


        public IManagedTempDirectory CreateDirectory()
        {
            return CreateDirectory(TempDirectoryType.General);
        }

        /// <summary>
        /// Reads the app property "Temp" plus the type name, such as "TempGeneral", as the parent
        /// folder. It falls back to the working folder when that property is unset or the folder is
        /// missing, then creates a GUID-named subfolder there. Sweep covers only the working
        /// folder's contents and folders directly under the temp root, so a subfolder placed
        /// anywhere else is removed only through Dispose or Destroy.
        /// </summary>
        public IManagedTempDirectory CreateDirectory(TempDirectoryType type)
        {
            string directory = ServiceManager.Get<IConfigurationManager>().GetAppProperty("Temp" + type.ToString());

            if (string.IsNullOrEmpty(directory) || !System.IO.Directory.Exists(directory))
            {
                directory = workingDirectory;
            }
           
            string target = Path.Combine(directory, Guid.NewGuid().ToString());
            Directory.CreateDirectory(target);
            ManagedTempDirectory tempDir = new ManagedTempDirectory(target);
            return tempDir;
        }

        public IManagedTempDirectory Unpack(IManagedTempFile file)
        {
            return Unpack(file, null);
        }

        /// <summary>
        /// Extracts a zip into a new temp directory and returns it for the caller to dispose,
        /// refusing the whole archive if any entry would land outside that directory. With a
        /// filter, entries whose extension it accepts are skipped, and existing files are never
        /// overwritten.
        /// </summary>
        public IManagedTempDirectory Unpack(IManagedTempFile file, FilterExtension filter)
        {
            IManagedTempDirectory result = CreateDirectory();
            try
            {
                using (ZipFile z = new ZipFile(file.Path))
                {
                    foreach (ZipEntry e in z.Entries)
                    {
                        // Checked before the filter, so even an entry that would be skipped aborts
                        // the unpack if its path escapes.
                        if (!IsWithinDirectory(result.Directory, e.FileName))
                            throw new InvalidDataException(string.Format("Archive entry {0} is outside the extraction directory", e.FileName));

                        if (filter == null)
                        {
                            e.Extract(result.Directory, ExtractExistingFileAction.DoNotOverwrite);
                        }
                        else if(!filter(Path.GetExtension(e.FileName)))
                        {
                            e.Extract(result.Directory, ExtractExistingFileAction.DoNotOverwrite);
                        } 
                    }
                }
            }
            catch
            {
                // Disposing removes the partly filled directory, or queues it for a retry, before
                // the exception propagates.
                if (result != null) result.Dispose();
                throw;
            }
            return result;
        }

        private static bool IsWithinDirectory(string baseDirectory, string entryName)
        {
            // The trailing separator stops a sibling such as C:\t\ab from matching the root
            // C:\t\a; an entry "../x.txt" resolves above the root and gives false.
            string root = Path.GetFullPath(baseDirectory).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            string target = Path.GetFullPath(Path.Combine(root, entryName));
            return target.StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }

        public IManagedRestoreCollection SaveCollectionTo(string path, string pattern, string[] exclusions)
        {
            return new ManagedRestoreCollection(path, pattern, exclusions, AcquisitionStrategy.CatchAndRelease);
        }

        /// <summary>
        /// Copies a source file into a new temp file with the same extension and records the source
        /// as its original, so Finish writes the copy back over the source.
        /// </summary>
        public IManagedTempFile CreateFrom(string filename, bool forceIfOpen)
        {
            String path = GetTempFile(Path.GetExtension(filename));
            try
            {
                // forceIfOpen shares ReadWrite, so a source that another process has open for
                // writing can still be read; otherwise only readers may share it.
                using (Stream outStream = File.OpenWrite(path))
                using (Stream inStream = 
                    File.Open(filename, FileMode.Open, FileAccess.Read, forceIfOpen ? FileShare.ReadWrite : FileShare.Read))
                {
                    byte[] buffer = new byte[32767];
                    int read;
                    while ((read = inStream.Read(buffer, 0, buffer.Length)) != 0)
                    {
                        outStream.Write(buffer, 0, read);
                    }
                    outStream.Flush();
                }
            }
            catch (Exception)
            {
                try
                {
                    // The partial copy is removed and cleanup errors are swallowed, so the caller
                    // sees the first failure.
                    File.Delete(path);
                }
                catch
                {
                }
                throw;
            }
            return new ManagedTempFile(filename, path);
        }

        public IManagedTempFile OpenExisting(string filePath)
        {
            // Wraps an existing path as owned: disposing the result deletes that file.
            return new ManagedTempFile(filePath);
        }

        public IManagedTempFile CreateWithExtension(string extension)
        {
            // Adds a missing dot, so "zip" and ".zip" both give ".zip"; null or empty yields a
            // bare GUID name.
            if (!String.IsNullOrEmpty(extension) && extension[0] != '.')
                extension = '.' + extension;
            String path = GetTempFile(extension);
            return new ManagedTempFile(path);
        }

        public IManagedTempFile CreateWithExtension(string extension, string data)
        {
            // Null data produces an empty file.
            if (data == null)
                data = string.Empty;

            if (!String.IsNullOrEmpty(extension) && extension[0] != '.')
                extension = '.' + extension;
            string path = GetTempFile(extension);
            // Encoding.GetBytes adds no byte-order mark, so the file holds only the UTF-8 text.
            return new ManagedTempFile(path){Data = Encoding.UTF8.GetBytes(data)};
        }

        public IManagedTempFile Create(byte[] data)
        {
            return new ManagedTempFile(GetTempFile(".tmp")){Data = data};
        }

        public IManagedTempFile Create(string filename)
        {
            // Only reserves an empty temp file with the target's extension and records the target
            // as original; nothing is copied, and Finish moves the temp file over the target.
            String path = GetTempFile(Path.GetExtension(filename));
            ManagedTempFile result = new ManagedTempFile(filename, path);
            return result;
        }


        public IManagedTempFile Create()
        {
            return CreateWithExtension(".tmp");
        }


        public IManagedTempFile Attach(string filePath)
        {
            // A missing file is created empty along with its folders, so the wrapper points at an
            // existing file; disposing the wrapper deletes that file.
            if (!File.Exists(filePath))
            {
                Directory.CreateDirectory(Path.GetDirectoryName(filePath));
                File.WriteAllBytes(filePath, new byte[0]);
            }
            return new ManagedTempFile(filePath);
        }


        public void CopyStream(Stream source, Stream destination)
        {
            FileCopy.CopyTo(source, destination);
        }

        public void CopyStream(byte[] source, Stream destination, long nBytes)
        {
            FileCopy.CopyTo(source, destination, nBytes);    
        }

        public void CopyStream(Stream source, Stream destination, long nBytes)
        {
            FileCopy.CopyTo(source, destination, nBytes);
        }

        /// <summary>
        /// Deletes the item at once; if Delete throws, it appends the item to the retry queue and
        /// releases the semaphore once to wake the background thread.
        /// </summary>
        public void Destroy(IManagedTempItem item)
        {
            try
            {
                item.Delete();
            }
            catch (System.Exception ex)
            {
                Logger.Error("Error Deleting Item in Destroy, Queueing for delete", ex);
                lock (awaitingDeletion)
                {
                    awaitingDeletion.AddLast(item);
                    count.Release();
                }
            }
        }


        private string GetTempFile(string ext)
        {
            String path = Path.Combine(workingDirectory, Guid.NewGuid().ToString() + ext);
            // Created empty straight away so the name is taken on disk before it is returned; the
            // handle is closed at once.
            File.Create(path).Close();
            return path;
        }

        public void Dispose()
        {
            // The order matters: the thread stops before the queue is cleared, and the lock is
            // released before Sweep(true) so this process's own folder and lock file can be
            // deleted. Queued items are dropped rather than retried.
            Stop();
            awaitingDeletion.Clear();
            _fileLock.Dispose();
            Sweep(true);
        }

        private void Stop()
        {
            if (thread == null)
                return;
            // With stop signalled, WaitAny returns 0 and the loop in DestroyThread ends; Join then
            // waits for any delete still in progress.
            stop.Set();
            thread.Join();
        }

        /// <summary>
        /// With removeOurs false, only abandoned sibling folders are cleared. With true, this
        /// process's files (except the lock) and its subfolders go first, and its own folder also
        /// becomes eligible. A sibling is removed if it has no lock file or if its lock file can be
        /// deleted; one whose lock file cannot be deleted is left alone.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private void Sweep(bool removeOurs)
        {
            foreach (string file in removeOurs ? Directory.GetFiles(workingDirectory) : new string[0])
            {
                if (Path.GetFileName(file) == LOCK_FILE) continue;
                try
                {
                    File.Delete(file);
                }
                catch (System.Exception ex)
                {
                    Logger.Error("Error deleting file in sweep", ex);
                }
            }

            foreach (string dir in removeOurs ? Directory.GetDirectories(workingDirectory) : new string[0])
            {
                try
                {
                    Directory.Delete(dir, true);
                }
                catch (System.Exception ex)
                {
                    Logger.Error("Error deleting directory in sweep", ex);
                }
            }
      
            // Look at all siblings and delete ourselves (forcibly)
            foreach (string dir in Directory.GetDirectories(_rootTempDirectory))
            {
                bool allowDelete = true;
                // This process's own folder is excluded unless removeOurs is true.
                allowDelete &= removeOurs || dir != workingDirectory;
                
                // If a sibling looks abandoned...
                var fileLock = Path.Combine(dir, LOCK_FILE);
                if (allowDelete && File.Exists(fileLock))
                {
                     // Try to delete the file occupying the sibling folder that is...
                     try
                     {
                         File.Delete(fileLock);
                     }
                     catch
                     {
                         // ...if we can't, then we probably have a stray process and should avoid
                         //    messing with it.
                         allowDelete = false;
                     }
                }

                if (allowDelete)
                {
                    // ...now we can blow away the folder, because whether or not the lock file existed
                    //    we were able to mitigate any potential corruption by deleting it ourselves, or
                    //    it is no longer locked
                    try 
                    { 
                               Directory.Delete(dir, true); 
                    }
                    catch (System.Exception ex)
                    { 
                        Logger.Error("Error deleting directory in sweep", ex); 
                    }
                }
            }
        }

        private void DestroyThread()
        {
            // Clears folders left by earlier processes before serving the queue.
            Sweep(false);
            // Index 1 is the count semaphore, and each release lets one queued item through; index
            // 0, stop, ends the loop.
            while (WaitHandle.WaitAny(handles) == 1)
            {
                IManagedTempItem item = null;
                try
                {
                    lock (awaitingDeletion)
                    {
                        item = awaitingDeletion.First.Value;
                        awaitingDeletion.RemoveFirst();
                    }
                    item.Delete();
                }
                catch (Exception ex)
                {
                    lock (awaitingDeletion)
                    {
                        // A failed item goes back to the end of the list; item stays null if
                        // taking it failed, and then nothing is re-added.
                        if (item != null)
                            awaitingDeletion.AddLast(item);
                    }
                    Logger.Error("Error deleting files in DestoryFiles", ex);
                }
            }
        }
    }
}
