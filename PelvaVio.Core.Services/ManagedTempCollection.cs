/*
 * Save collection that zips a source directory as it stands, without acquiring or copying its
 * files first. Finish does the work: it writes the archive to a new .zip temp file, which the
 * caller then owns, and reports progress if it is given a status. The acquisition members describe
 * a collection that is always ready and empty, and Dispose does nothing.
 */
using System.IO;
using Ionic.Zip;
using BelnoRen.Shared;
using PelvaVio.Core.Threading.Interfaces;

namespace PelvaVio.Core.Services
{
    internal class ManagedTempCollection : IManagedSaveCollection
    {
        private string _srcDirectory;

        internal ManagedTempCollection(string srcDirectory)
        {
            _srcDirectory = srcDirectory;
        }

        public IManagedTempFile Finish(IStatus status)
        {
            IManagedTempFile file = null;
            try
            {
                // Created before zipping so that a failure can dispose it, which deletes it
                // through the service's Destroy.
                file = ServiceManager.Instance.Get<IManagedTempFileService>().CreateWithExtension(".zip");
                // Get a new zip file object
                using (ZipFile zipFile = new ZipFile())
                {
                    zipFile.TempFileFolder = Path.GetTempPath();
                    // An empty archive folder puts the entries at the archive root, with paths
                    // relative to the source directory.
                    zipFile.AddDirectory(_srcDirectory, string.Empty);
                    if (status != null)
                    {
                        status.ReportStatus(new StatusDetail(Resources.ZipCreatingArchive));
                        zipFile.SaveProgress += (sender, args) =>
                        {
                            status.ReportProgress(new ProgressDetail(0, 100, FileUtils.Percent(args)));                          
                        };
                    }
                    zipFile.Save(file.Path);
                   
                }
                return file;
            }
            catch
            {
                if (file != null) file.Dispose();
                throw;
            }
        }

        public bool CanPerform
        {
            get { return true; }
        }

        public void AssureAcquisition()
        {
        }

        public int Count
        {
            get { return 0; }
        }

        public void Dispose()
        {

        }
    }
}
