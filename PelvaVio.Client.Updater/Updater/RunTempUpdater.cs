using System.IO;
using System.Diagnostics;
using PelvaVio.Core;
using PelvaVio.Core.Log;
namespace PelvaVio.Client.Updater
{
    /// <summary>
    /// Copies the updater and its libraries from the update directory, not the base directory, into
    /// a new temp folder. It then starts that copy with "update &lt;base&gt; &lt;update&gt;".
    /// </summary>
    public class RunTempUpdater
    {
        private static readonly ILog Logger = LogManager.GetLogger();

        private string _tempDirectory;

        private string _baseDirectory;

        private string _updateDirectory;

        private string BaseDirectory
        {
            get { return _baseDirectory; }
        }

        private string UpdateDirectory
        {
            get { return _updateDirectory; }
        }

        private string Copy(string file)
        {
            string source = Path.Combine(UpdateDirectory, file);
            string destination = Path.Combine(_tempDirectory, file);
            Logger.DebugFormat("Copy file {0} => {1}", source, destination);
            File.Copy(source, destination);

            return destination;
        }

        public RunTempUpdater(string baseDirectory, string updateDirectory)
        {
            Logger.DebugFormat("Entering RunTempUpdater.RunTempUpdater {0} {1}", baseDirectory, updateDirectory);
            _baseDirectory = baseDirectory;
            _updateDirectory = updateDirectory;
            _tempDirectory = BusinessObjects.ClientConstants.GetNewTempDirectory();
        }

        public void Execute()
        {
            Logger.DebugFormat("Entering RunTempUpdater.Execute");
            // Each file must exist in the update directory and be absent from the temp folder.
            // Otherwise File.Copy throws and nothing is launched.
            // Only what the updater needs before its Main hooks the resolver (the log's assemblies
            // for Program's logger): the rest is loaded from the base directory.
            Copy("PelvaVio.Client.Updater.exe.config");
            Copy("PelvaVio.Core.dll");
            Copy("log4net.dll");
            string program = Copy("PelvaVio.Client.Updater.exe");

            // The quotes keep paths with spaces intact. The child must receive exactly three
            // arguments to take the update branch.
            string parameters = string.Format("update \"{0}\" \"{1}\"", BaseDirectory, UpdateDirectory);
            Logger.DebugFormat("Launching process {0} {1}", program, parameters);
            ProcessStartInfo p = new ProcessStartInfo(program, parameters);
            p.ErrorDialog = false;
            p.UseShellExecute = true;
            VistaTools.SetStartParameter(p);
            p.WorkingDirectory = _tempDirectory;
            // Started without waiting; this process ends independently of the update.
            Process.Start(p);
        }
    }
}
