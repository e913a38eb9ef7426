using System;
using System.IO;
using Microsoft.Win32;
using PelvaVio.Client.BusinessObjects;
using PelvaVio.Core;
using PelvaVio.Core.Configuration;
using PelvaVio.Core.Log;

namespace PelvaVio.Client.Common.Interfaces
{
    /// <summary>
    ///  A helper class to return the proper "Upload To BelnoRen" folder even if it
    ///  has been redirected with the registry.
    /// </summary>
    public static class UploadToBelnoRen
    {
        private static readonly ILog Logger = LogManager.GetLogger();

        private const int MAX_HISTORY = 100;

        private const string BelnoRenOptions  = @"HKEY_CURRENT_USER\Software\BelnoRenCorporation\Options";
        private const string BelnoRenDocumentsLocation = "UploadToBelnoRen";
        private const string BelnoRenAutoFileTmpFolder = "AutoRouteTmp";
        private const string BelnoRenCanceledFolder = "Canceled";

        private const string DefaultFolderName = "Upload to BelnoRen";

        private static string AppDataFolderPath
        {
            get
            {
                return Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            }
        }

        private static string MyDocumentsFolderPath
        {
            get
            {
                return Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            }
        }

        private static string DefaultFolderPath
        {
            get
            {
                return Path.Combine(MyDocumentsFolderPath, DefaultFolderName);
            }
        }

        /// <summary>
        /// Gets the current 'Upload to BelnoRen' folder as specified in the registry.  If none is
        /// set, a default folder is created and stored in the registry.
        /// </summary>
        public static string GetBelnoRenFolder()
        {
            try
            {
                // The third argument is the default when the value is missing; a null return (key
                // absent) also falls into the empty branch below.
                var dir = Registry.GetValue(BelnoRenOptions, BelnoRenDocumentsLocation, string.Empty) as string;

                if (string.IsNullOrEmpty(dir))
                {
                    dir = CreateDefaultDocumentsLocation();
                    Registry.SetValue(BelnoRenOptions, BelnoRenDocumentsLocation, dir);
                }

                // A stored path may hold %VAR% tokens, and a relative path is taken under the
                // Personal folder.
                dir = Environment.ExpandEnvironmentVariables(dir);

                if (!Path.IsPathRooted(dir))
                {
                    dir = Path.Combine(AppDataFolderPath, dir);
                }

                return dir;
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }

            // Any registry or path error falls back to the default folder path, which may not
            // exist yet.
            return DefaultFolderPath;
        }

        private static string CreateDefaultDocumentsLocation()
        {
            // Both the default folder and its Inbox subfolder are created; a failure is only
            // logged and the path is still returned and stored.
            var directory = Path.Combine(AppDataFolderPath, DefaultFolderName);

            try
            {
                Directory.CreateDirectory(directory);
                Directory.CreateDirectory(Path.Combine(directory, "Inbox"));
            }
            catch (Exception e)
            {
                Logger.Error(e);
            }
            return directory;
        }

        private static readonly object _syncFile = new object();

        /// <summary>
        /// handle "thread safe" moving file to the target folder
        /// </summary>
        /// <param name="filename">current file full name</param>
        /// <param name="targetName">new target file name</param>
        /// <param name="folder">folder (created if not exists)</param>
        private static void MoveFileToFolder(string filename, string targetName, string folder)
        {
            folder = Path.Combine(GetBelnoRenFolder(), folder);

            var fn = targetName ?? Path.GetFileName(filename);

            // Throws when the source is gone; the public wrappers turn this into false.
            if (fn == null || !File.Exists(filename))
            {
                throw new FileNotFoundException("Unable to move file.", filename);
            }

            Directory.CreateDirectory(folder);

            // Prune only occasionally.
            try
            {
                var dirInfo = new DirectoryInfo(folder);
                var fileInfos = dirInfo.GetFiles();

                // At 100 or more files, the oldest by write time are deleted until 99 remain,
                // leaving room for the incoming file; with 105 files, i runs 0..5 and deletes 6.
                if (fileInfos.Length >= MAX_HISTORY)
                {
                    Array.Sort(fileInfos, (a, b) => a.LastWriteTimeUtc.CompareTo(b.LastWriteTimeUtc));

                    for (var i = 0; i <= fileInfos.Length - MAX_HISTORY; i++)
                    {
                        fileInfos[i].Delete();
                    }
                }
            }
            catch
            {
                // eat all exceptions.
            }

            var path = Path.Combine(folder, fn);
            // look for the last period to append the count for a duplicate file...
            var lastPeriod = fn.LastIndexOf('.');

            if (lastPeriod < 0)
            {
                lastPeriod = fn.Length;
            }

            var count = 0;

            // if the file exists then we need to generate a new one... go until we find an available number...
            lock (_syncFile)
            {
                // Duplicate names get " (n)" before the last period: with "scan.pdf" taken, the
                // file becomes "scan (1).pdf", then "scan (2).pdf"; names with no period get the
                // suffix at the end.
                while (File.Exists(path))
                {
                    path = Path.Combine(folder, fn.Insert(lastPeriod, string.Format(" ({0})", ++count)));
                }

                File.Move(filename, path);
                var fileInfo = new FileInfo(path);
                // The write time is reset to now so pruning treats the file as the newest,
                // whatever its original date.
                fileInfo.LastWriteTimeUtc = DateTime.UtcNow;
            }
        }

        /// <summary>
        /// Moves the given file to the 'Canceled' sub-folder 
        /// </summary>
        /// <param name="filename">The filename to move.</param>
        /// <returns>True if the file was successfully moved.</returns>
        public static bool MoveToCanceledFolder(string filename)
        {
            return MoveToCanceledFolder(filename, Path.GetFileName(filename));
        }

        /// <summary>
        /// Returns false and logs instead of throwing; a null targetName keeps the source file
        /// name.
        /// </summary>
        public static bool MoveToCanceledFolder(string filename, string targetName)
        {
            try
            {
                MoveFileToFolder(filename, targetName, BelnoRenCanceledFolder);
                return true;
            }
            catch (Exception ex)
            {
                Logger.Error(string.Format("Unable to move {0} to 'Canceled' folder.", filename), ex);
                return false;
            }
        }

        public static bool MoveToFailedFolder(string filename)
        {
            return MoveToFailedFolder(filename, Path.GetFileName(filename));
        }

        /// <summary>
        /// Same contract as MoveToCanceledFolder, targeting the "Failed" subfolder.
        /// </summary>
        public static bool MoveToFailedFolder(string filename, string targetName)
        {
            try
            {
                MoveFileToFolder(filename, targetName, "Failed");
                return true;
            }
            catch (Exception ex)
            {
                Logger.Error(string.Format("Unable to move {0} to 'Failed' folder.", filename), ex);
                return false;
            }
        }

        public static string GetBelnoRenAutoFileTmpFolder()
        {
            return Path.Combine(GetBelnoRenFolder(), BelnoRenAutoFileTmpFolder);
        }

        public static string GetBelnoRenCanceledFolder()
        {
            return Path.Combine(GetBelnoRenFolder(), BelnoRenCanceledFolder);
        }
    }
}
