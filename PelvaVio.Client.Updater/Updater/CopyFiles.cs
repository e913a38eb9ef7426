using System.IO;
using PelvaVio.Core.Log;

namespace PelvaVio.Client.Updater
{
    /// <summary>
    /// Copies a directory tree into another, creating missing directories and overwriting files of
    /// the same name; files found only in the target stay. Backs the client up, lays an update over
    /// it and puts a backup back (RestoreUpdate).
    /// </summary>
    public static class CopyFiles
    {
        private static readonly ILog Logger = LogManager.GetLogger();

        public static void Copy(string from, string to)
        {
            if (!Directory.Exists(to))
            {
                Logger.Debug(Resources.CreatingDirectory(to));
                Directory.CreateDirectory(to);
            }

            foreach (string file in Directory.GetFiles(from))
            {
                string destination = Path.Combine(to, Path.GetFileName(file));
                Logger.Debug(Resources.CopyFile(file, destination));
                File.Copy(file, destination, true);
            }

            foreach (string directory in Directory.GetDirectories(from))
                Copy(directory, Path.Combine(to, Path.GetFileName(directory)));
        }
    }
}
