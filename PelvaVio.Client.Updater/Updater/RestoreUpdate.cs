/*
 * Restores the client from its newest backup in two stages. The parameterless form copies the
 * updater and its dependencies from the base directory into a new temp directory and starts that
 * copy with restore "<base>". The copy, built with the directory argument, picks the backup folder
 * with the highest four-part number, copies it over the base directory and then waits for a key.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Diagnostics;
using PelvaVio.Core;
using PelvaVio.Core.Log;

namespace PelvaVio.Client.Updater
{
    public class RestoreUpdate
    {
        private static readonly ILog Logger = LogManager.GetLogger();

        private string _directory;
        private string _base;
        private string _tempDirectory;
        /// <summary>
        /// True only for the parameterless constructor, and it selects the relaunch branch in
        /// Execute; the other constructor leaves _tempDirectory unset.
        /// </summary>
        private bool _relaunch;

        private string BaseDirectory
        {
            get { return _base; }
        }

        private string Copy(string file)
        {
            string source = Path.Combine(_base, file);
            string destination = Path.Combine(_tempDirectory, file);
            Logger.DebugFormat("Copy file {0} => {1}", source, destination);
            File.Copy(source, destination);

            return destination;
        }

        public RestoreUpdate()
        {
            _base = BusinessObjects.ClientConstants.BaseDirectory;
            _tempDirectory = BusinessObjects.ClientConstants.GetNewTempDirectory();
            _relaunch = true;
        }

        public RestoreUpdate(string baseDir)
        {
            _base = baseDir;
            string backup = BusinessObjects.ClientConstants.BackupDirectory;

            string[] dirs = Directory.GetDirectories(backup);

            List<int[]> backupVersions = new List<int[]>();

            foreach (string directory in dirs)
            {
                Console.WriteLine("Found backup directory {0}", directory);
                string version = Path.GetFileName(directory);
                string[] partsString = version.Split('.');
                if (partsString.Length == 4)
                {
                    int[] versionParts = new int[4];
                    int i = 0;
                    for (i = 0; i < partsString.Length; i++)
                    {
                        if (!int.TryParse(partsString[i], out versionParts[i]))
                        {
                            break;
                        }
                    }

                    // i reaches 4 only when every part parsed; a break on a bad part leaves it
                    // lower and the folder is dropped.
                    if (i == partsString.Length)
                    {
                        backupVersions.Add(versionParts);
                    }
                }
            }

            // With no valid backup, _directory stays null, and Execute reports that and returns.
            if (backupVersions.Count == 0)
                return;

            backupVersions.Sort(new VersionComparer());

            int[] version2 = backupVersions[backupVersions.Count - 1];

            _directory = Path.Combine(backup, string.Format("{0}.{1}.{2}.{3}", version2[0], version2[1], version2[2], version2[3]));
        }

        public void Execute()
        {
            // File.Copy is called without overwrite, so each copy throws if the source is missing
            // from the base directory or the file already exists in the temp directory, and then
            // nothing is started.
            if (this._relaunch)
            {
                Directory.CreateDirectory(_tempDirectory);
                Copy("PelvaVio.Client.Updater.exe.config");
                Copy("log4net.dll");
                Copy("PelvaVio.Core.dll");
                // the stand-in of kernel32's console calls that restore makes (stubs/kernel32)
                Copy("libkernel32_console.so");
                string program = Copy("PelvaVio.Client.Updater.exe");

                // The quoted base directory becomes args[1] of the child, which Program sends to
                // the restoring constructor.
                string parameters = string.Format("restore \"{0}\"", _base);
                Logger.DebugFormat("Launching process {0} {1}", program, parameters);
                Console.WriteLine("Launching process {0} {1}", program, parameters);
                ProcessStartInfo p = new ProcessStartInfo(program, parameters);
                p.CreateNoWindow = true;
                p.ErrorDialog = false;
                p.UseShellExecute = true;
                VistaTools.SetStartParameter(p);
                // The child runs from the temp directory and works in it, away from the base
                // directory it will overwrite.
                p.WorkingDirectory = _tempDirectory;
                Process.Start(p);
            }
            else
            {
                if (string.IsNullOrEmpty(_directory))
                {
                    Logger.Warn("No backup directory to restore from");
                    Console.WriteLine("No backup directory found to restore from");
                    return;
                }

                Logger.DebugFormat("Restoring from directory {0}", _directory);
                Console.WriteLine("Restoring from directory {0}", _directory);
                // CopyFiles.Copy writes the backup over the base directory; the key wait keeps the
                // console opened by Program visible until the user has read the result.
                CopyFiles.Copy(_directory, _base);
                Console.WriteLine("Restore Complete");
                Console.WriteLine("Press Any Key To Complete");
                Console.ReadKey();
            }
        }
    }
}
