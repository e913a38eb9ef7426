using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using PelvaVio.Client.BusinessObjects;
using PelvaVio.Core.Log;

namespace PelvaVio.Client.Updater
{
    /// <summary>
    /// "update &lt;base&gt; &lt;update&gt;": ends the client's programs still running, backs the base
    /// directory up into BackupDirectory\&lt;version&gt; (what RestoreUpdate puts back), copies the
    /// unpacked update over the base directory, shows the outcome in Status and starts the client
    /// again. The update directory is the one the client unpacked its package to
    /// (UpdatePackage.UnpackTo, "Update.a.b.c.d"); the package's manifest "Update.a.b.c.d.xml" lies
    /// beside it and gives the version and the explanation.
    /// </summary>
    public class PerformUpdate : IUpdater
    {
        private static readonly ILog Logger = LogManager.GetLogger();

        /// <summary>How long a client program is given to exit by itself before it is ended.</summary>
        private const int EndProcessTimeout = 30000;

        private readonly string _baseDirectory;
        private readonly string _updateDirectory;
        private Update _update;

        public PerformUpdate(string baseDirectory, string updateDirectory)
        {
            Logger.DebugFormat("Entering PerformUpdate.PerformUpdate {0} {1}", baseDirectory, updateDirectory);
            _baseDirectory = baseDirectory;
            _updateDirectory = updateDirectory;
        }

        public string Version
        {
            get { return _update.Version; }
        }

        public string Explanation
        {
            get { return _update.Explanation; }
        }

        public void Execute()
        {
            Exception error = null;
            try
            {
                _update = Update.GetFromFile(_updateDirectory + ".xml");
                Logger.InfoFormat("Updating {0} to version {1}", _baseDirectory, Version);

                EndProcesses();

                string backup = Path.Combine(ClientConstants.BackupDirectory, Version);
                Logger.Info(Resources.CreatingBackupDirectory(backup));
                CopyFiles.Copy(_baseDirectory, backup);

                CopyFiles.Copy(_updateDirectory, _baseDirectory);
                Logger.Info(Resources.UpdateComplete);
            }
            catch (Exception e)
            {
                Logger.Error(Resources.UpdateFailedMessage(e.Message), e);
                error = e;
            }

            using (Status status = new Status(this, error))
                Application.Run(status);

            StartClient();
        }

        /// <summary>
        /// The unpacked files are of no more use once the update is over, whether it worked or not:
        /// the client unpacks its package again for another try.
        /// </summary>
        public void Clear()
        {
            try
            {
                if (Directory.Exists(_updateDirectory))
                    Directory.Delete(_updateDirectory, true);
            }
            catch (Exception e)
            {
                Logger.Warn("Could not delete the update directory " + _updateDirectory, e);
            }
        }

        /// <summary>
        /// The client exits by itself after starting the updater (ExitRequest); a program of the base
        /// directory that still runs after the wait is ended.
        /// </summary>
        private void EndProcesses()
        {
            int self = Process.GetCurrentProcess().Id;
            Exception failure = null;
            foreach (string program in Directory.GetFiles(_baseDirectory, "*.exe"))
            {
                foreach (Process process in Process.GetProcessesByName(Path.GetFileNameWithoutExtension(program)))
                {
                    if (process.Id == self)
                        continue;
                    try
                    {
                        // WaitForExit(timeout) returns at once under Mono for a process that is not
                        // the updater's child, so the wait polls HasExited.
                        Stopwatch waited = Stopwatch.StartNew();
                        while (!process.HasExited && waited.ElapsedMilliseconds < EndProcessTimeout)
                            System.Threading.Thread.Sleep(100);
                        if (!process.HasExited)
                        {
                            Logger.WarnFormat("Ending process {0} ({1})", process.ProcessName, process.Id);
                            process.Kill();
                            process.WaitForExit();
                        }
                    }
                    catch (Exception e)
                    {
                        Logger.Error("Could not end process " + process.Id, e);
                        failure = e;
                    }
                }
            }

            if (failure != null)
                MessageBox.Show(Resources.EndProcessError(failure.Message), Resources.EndProcessTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        private void StartClient()
        {
            string program = Path.Combine(_baseDirectory, "PelvaVio.exe");
            try
            {
                Logger.DebugFormat("Starting {0}", program);
                ProcessStartInfo info = new ProcessStartInfo(program);
                info.UseShellExecute = false;
                info.WorkingDirectory = _baseDirectory;
                Process.Start(info);
            }
            catch (Exception e)
            {
                Logger.Error("Could not start " + program, e);
            }
        }
    }
}
