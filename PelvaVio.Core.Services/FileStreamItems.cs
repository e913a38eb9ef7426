/*
 * Holds open handles on the files of one directory that match a search pattern, minus those
 * matching any exclusion pattern, so they can be packed into a zip archive (read mode) or
 * overwritten from an extracted set (write mode). Acquisition opens every matching file as a
 * FileStreamItem. Depending on the AcquisitionStrategy it happens up front or is deferred, and
 * AssureAcquisition completes it before any work. BuildArchive copies the held files into a temp
 * directory and zips that directory. WriteFrom copies incoming files over held ones or into the
 * directory, then deletes held files that the incoming set lacks. On success both paths release
 * every handle through Dispose.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Ionic.Zip;
using Resources = PelvaVio.Core.Services.Resources;
using PelvaVio.Core.Threading.Interfaces;
using System.Collections;
using PelvaVio.Core.Log;
using BelnoRen.Shared;

namespace PelvaVio.Core.Services
{
    class FileStreamItems : IDisposable
    {
        private static readonly ILog Logger = LogManager.GetLogger();
        private string _pattern;
        private string[] _exclusions;
        private string _directory;
        private bool _write;
        /// <summary>
        /// Keyed by bare file name, not full path, and compared case-insensitively. WriteTo and
        /// CleanupLingeringFiles match incoming files against these keys by name.
        /// </summary>
        private Dictionary<string, FileStreamItem> _streams = new Dictionary<string, FileStreamItem>(StringComparer.OrdinalIgnoreCase);
        /// <summary>
        /// AcquireIt only runs from DelayAcquired. BuildArchive and the CatchAndRelease constructor
        /// path set the status back to DelayAcquired so that a fresh acquisition can happen later.
        /// </summary>
        private AcquiredStatus _acquired = AcquiredStatus.DelayAcquired;
        
        private void AcquireIt()
        {
            if (_acquired != AcquiredStatus.DelayAcquired)
                return;

            // Exclusions are collected as full paths because the pattern loop below also yields
            // full paths from the same directory, so a file matching both a filter and the pattern
            // is skipped.
            var excludedFileNames = new Dictionary<string, bool>(StringComparer.OrdinalIgnoreCase);
            
            try
            {
                //process exclusions first
                foreach (var filter in _exclusions)
                    foreach (var filename in Directory.GetFiles(_directory, filter))
                        excludedFileNames[filename] = true;

                foreach (var filename in Directory.GetFiles(_directory, _pattern))
                {
                    if (excludedFileNames.ContainsKey(filename))
                        continue;

                    var name = Path.GetFileName(filename);
                    _streams.Add(name, new FileStreamItem(filename, _write));
                }

                _acquired = AcquiredStatus.Acquired;
            }
            catch
            {
                // Any failure releases the items opened so far. NotAcquired then sticks, because
                // AcquireIt returns at once for any status other than DelayAcquired.
                _acquired = AcquiredStatus.NotAcquired;
                Dispose();
            }
        }

        /// <summary>
        /// Delayed leaves all the work to AssureAcquisition. Any other strategy acquires now.
        /// CatchAndRelease then releases a successful acquisition and resets to DelayAcquired, so
        /// it only probes whether the files can be opened. When they cannot, NotAcquired stays in
        /// place and CanPerform reports it.
        /// </summary>
        public FileStreamItems(string path, string pattern, string[] exclusions, bool write, AcquisitionStrategy strategy)
        {
            _pattern = pattern;
            _write = write;
            _directory = path;
            _exclusions = exclusions;
            if (_exclusions == null)
                _exclusions = new string[0];
            var name = Path.GetFileNameWithoutExtension(path);

            //We never want to actually acquire our full set while instantiating unless
            //we're in the sequential mode because we risk failure once we start
            //doing our stuff
            if (strategy != AcquisitionStrategy.Delayed)
                this.AcquireIt();

            //The only strategy we have to do anything about here is
            //CatchAndRelease
            if (strategy == AcquisitionStrategy.CatchAndRelease && this._acquired == AcquiredStatus.Acquired)
            {
                this.Dispose();
                this._acquired = AcquiredStatus.DelayAcquired;
            }
        }

        /// <summary>
        /// After AcquireIt the status is Acquired or NotAcquired. Write mode only needs acquisition
        /// not to have failed. Read mode first rejects an acquired but empty set as files not
        /// found, then checks CanPerform, so a failed acquisition reaches the in-use assertion
        /// rather than the not-found one.
        /// </summary>
        public void AssureAcquisition()
        {
            this.AcquireIt();

            if (_write)
                RestoreFilesAreInUseException.Assert(CanPerform);
            else
            {
                BackupFilesNotFoundException.Assert(Acquired != AcquiredStatus.Acquired || Count != 0);
                BackupFilesAreInUseException.Assert(CanPerform);
            }
        }


        /// <summary>
        /// In read mode this is true when the status is Acquired with at least one file, or still
        /// delayed. In write mode it is true for anything but NotAcquired, since an empty target is
        /// acceptable for writing.
        /// </summary>
        public bool CanPerform
        {
            get
            {
                if (_write)
                    return (Acquired != AcquiredStatus.NotAcquired);
                else
                    return (Acquired == AcquiredStatus.Acquired) ? Count > 0 : (Acquired == AcquiredStatus.DelayAcquired);
            }
        }

        /// <summary>
        /// While delayed, this counts pattern matches on disk without subtracting exclusions and
        /// without opening anything. Afterwards it counts held items, which is 0 once Dispose has
        /// cleared them.
        /// </summary>
        public int Count
        {
            get
            {
                return _acquired == AcquiredStatus.DelayAcquired
                    ? Directory.GetFiles(_directory, _pattern).Length
                    : (_streams == null ? 0 : _streams.Count);
            }
        }

        private AcquiredStatus Acquired
        {
            get
            {
                return _acquired;
            }
        }

        public IManagedTempFile BuildArchive(IManagedTempDirectory directory, bool compressed)
        {
            return BuildArchive(null, directory, compressed);
        }

        /// <summary>
        /// Every held item is copied into the temp directory, whose content then goes into the
        /// archive root. Success resets the status to DelayAcquired and releases the handles, so a
        /// later AssureAcquisition, such as the one WriteTo makes, opens the files afresh.
        /// </summary>
        public IManagedTempFile BuildArchive(IStatus status, IManagedTempDirectory directory, bool compressed)
        {
            AssureAcquisition();

            //Bring our files in.
            foreach (var item in Items)
                item.CopyTo(directory.Directory);

            IManagedTempFile managedFile = null;
            try
            {
                managedFile = ServiceManager.Instance.Get<IManagedTempFileService>().CreateWithExtension(".zip");

                using (var zip = new ZipFile())
                {
                    zip.TempFileFolder = Path.GetTempPath();

                    zip.CompressionLevel = compressed
                        ? Ionic.Zlib.CompressionLevel.BestCompression
                        : Ionic.Zlib.CompressionLevel.None;

                    zip.AddDirectory(directory.Directory, String.Empty);

                    if (status != null)
                    {
                        status.ReportStatus(new StatusDetail(Resources.ZipCreatingArchive));
                        zip.SaveProgress += new EventHandler<SaveProgressEventArgs>((sender, args) =>
                            status.ReportProgress(new ProgressDetail(0, 100, FileUtils.Percent(args))));
                    }

                    zip.Save(managedFile.Path);
                }
                _acquired = AcquiredStatus.DelayAcquired;
                Dispose();

                return managedFile;
            }
            catch
            {
                // On failure only the partial zip is disposed before rethrowing. The items stay
                // held and the status is unchanged.
                if (managedFile != null)
                {
                    managedFile.Dispose();
                }
                throw;
            }

        }

        /// <summary>
        /// The target path is the incoming file name joined to the managed directory. A name with
        /// no held stream is a new file: it is copied in with the source opened exclusively, and
        /// its target path is returned. A held name is overwritten through its open item, and null
        /// is returned.
        /// </summary>
        private string WriteTo(string file)
        {
            AssureAcquisition();

            string inputFile = file;
            string filename = Path.GetFileName(file);
            
            string outputFileName = filename;
            
            outputFileName = Path.Combine(_directory, outputFileName);

            FileStreamItem item = null;
            if (!_streams.TryGetValue(Path.GetFileName(file), out item))
            {
                using (Stream input = File.Open(inputFile, FileMode.Open, FileAccess.Read, FileShare.None))
                    FileCopy.CopyTo(input, outputFileName);
                return outputFileName;
            }

            item.CopyFrom(inputFile);
            return null; //We've replaced a file and need no additional work
        }

        /// <summary>
        /// Only the top-level files of the directory are taken. Progress starts at 0 of n and is
        /// raised just before each write, so with 3 files it reports 0/3, 1/3, 2/3 and 3/3, the
        /// last just before the third file is written.
        /// </summary>
        public void WriteFrom(IStatus status, IManagedTempDirectory directory)
        {
            string[] files = Directory.GetFiles(directory.Directory);

            if (status != null)
            {
                status.ReportStatus(new StatusDetail(Resources.ZipExtractingArchive));
                status.ReportProgress(new ProgressDetail(0, files.Length, 0));
            }

            int progress = 0;
            foreach (string file in files)
            {
                if (status != null)
                    status.ReportProgress(new ProgressDetail(0, files.Length, ++progress));

                WriteTo(file);
            }

            CleanupLingeringFiles(files);
        }
        
        /// <summary>
        /// Any held name not among the incoming file names is a target file that the restored set
        /// lacks. Example: with a.dat and b.dat held and only a.dat incoming, b.dat is deleted. The
        /// handles are released first because these files are still open through the held items.
        /// </summary>
        private void CleanupLingeringFiles(string[] files)
        {
            var copyKeys = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (string fileKey in _streams.Keys)
                copyKeys.Add(fileKey, null);

            //remove all of the files
            foreach (string file in files)
                copyKeys.Remove(Path.GetFileName(file));

            //release all locks ahead of our cleanup
            Dispose();

            //Cleanup what's left
            foreach (string filename in copyKeys.Keys)
            {
                string pathToDelete = Path.Combine(_directory, filename);
                // Setting the attributes to Archive alone clears flags such as ReadOnly that would
                // make File.Delete fail. A failure is logged and the remaining files are still
                // tried.
                try
                {
                    //Have to clean this up first since the directory stuff may be around causing us trouble already
                    File.SetAttributes(pathToDelete, FileAttributes.Archive);
                    File.Delete(pathToDelete);
                }
                catch (Exception e)
                {
                    Logger.WarnFormat("Could not delete extra file {0} : {1}", pathToDelete, e);
                }
            }
        }

        public IEnumerable<FileStreamItem> Items
        {
            get
            {
                foreach (var s in _streams.Values)
                    yield return s;
            }
        }

        /// <summary>
        /// Each item is disposed even if an earlier one throws, and the map is then emptied. The
        /// acquisition status is left as it is, so a disposed Acquired set reports Count 0.
        /// </summary>
        public void Dispose()
        {
            foreach (FileStreamItem item in _streams.Values)
            {
                try
                {
                    item.Dispose();
                }
                catch
                {
                }
            }
            _streams.Clear();
        }
    }
}
