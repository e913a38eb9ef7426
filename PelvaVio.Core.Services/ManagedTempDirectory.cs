/*
 * Wraps one folder created by the temp service and hands out ManagedTempFile objects for paths
 * inside it. Disposal goes to the service's Destroy, which calls Delete and queues the folder for
 * a background retry if that throws. Removing the folder also removes every file obtained from it,
 * including unmanaged ones.
 */
using System;
using System.IO;
using Ionic.Zip;
using BelnoRen.Shared;
using PelvaVio.Core.Log;

namespace PelvaVio.Core.Services
{
	class ManagedTempDirectory : IManagedTempDirectory
	{
		private static readonly ILog Logger = Log.LogManager.GetLogger();

		private string _directory;

		internal ManagedTempDirectory(string directory)
		{
			_directory = directory;
		}
	
		public string Directory
		{
			get
			{
				return _directory;
			}
		}

        public IManagedTempFile CreateFileByName(string name)
        {
            // make sure the name is actually a name and not a path
            return new ManagedTempFile(Path.Combine(_directory, Path.GetFileName(name)));
        }

		public void Dispose()
		{
			ServiceManager.Instance.Get<IManagedTempFileService>().Destroy(this);
		}

		public void Delete()
		{
			// A missing folder is a no-op, so calling Delete again after it has succeeded does not
			// throw.
			if (System.IO.Directory.Exists(_directory))
				System.IO.Directory.Delete(_directory, true);
		}

		public void SafeDelete()
		{
			try
			{
				Delete();
			}
			catch (Exception e)
			{
				Logger.WarnFormat("Could not delete directory {0} : {1}", _directory, e);
			}
		}

        public void CompressTo(string name)
        {
            using (ZipFile zipFile = new ZipFile())
            {
                // DotNetZip writes its intermediate file in the system temp folder; name is the
                // path of the output archive.
                zipFile.TempFileFolder = Path.GetTempPath();
                zipFile.AddDirectory(Directory, string.Empty);
                zipFile.Save(name);
            }
        }

        public IManagedTempFile GetFileByName(string nameOrRelPath)
        {
            // Accepts relative subpaths, unlike CreateFileByName; an absolute argument is returned
            // unchanged by Path.Combine. The returned file is deleted when it is disposed.
            string path = Path.Combine(Directory, nameOrRelPath);
            if (!File.Exists(path))
                throw new FileNotFoundException(new FileNotFoundException().Message, path);

            return new ManagedTempFile(path);
        }

        public IManagedTempFile GetUnmanagedFileByName(string nameOrRelPath)
        {
            string path = Path.Combine(Directory, nameOrRelPath);
            if (!File.Exists(path))
                throw new FileNotFoundException(new FileNotFoundException().Message, path);

            // destroy false, so disposing this file leaves it on disk until the directory itself
            // is removed.
            return new ManagedTempFile(path, false);
        }
    }
}
