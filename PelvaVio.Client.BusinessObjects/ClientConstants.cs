/*
 * Resolves the client's working folders once, in the static constructor, and exposes them as
 * read-only paths. The base folder comes from Runtime with a trailing backslash trimmed. The log,
 * XML data, update, backup and scan folders sit under a BelnoRen folder in the roaming application
 * data folder, and temp is a PelvaVio folder under the temp environment variable. The constructor
 * creates each of these folders except the scan folder, and a failed creation is only logged, so a
 * returned path may not exist. AllowUpdates reads a machine-wide registry value to decide whether
 * updates are permitted.
 */
using System;
using System.IO;
using PelvaVio.Core;
using PelvaVio.Core.Log;

namespace PelvaVio.Client.BusinessObjects
{
    public static class ClientConstants
    {
        private static readonly ILog Logger = LogManager.GetLogger();

        private static string _baseDirectory;
        private static string _updateDirectory;
        private static string _backupDirectory;
        private static string _tempDirectory;
        private static string _logDirectory;
        private static string _sharedAppDirectory;
        private static string _xmlDirectory;
        private static string _scanDirectory;

        static ClientConstants()
        {
            _baseDirectory = Runtime.BaseDirectory;
            // Trims one trailing backslash so callers can join their own separators; for example
            // C:\App\ becomes C:\App.
            if (_baseDirectory.EndsWith("\\"))
                _baseDirectory = _baseDirectory.Substring(0, _baseDirectory.Length - 1);
            _sharedAppDirectory = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            // CreateDirectory returns its argument even when creation fails, so the folder path is
            // kept either way.
            _sharedAppDirectory = CreateDirectory(Path.Combine(_sharedAppDirectory, "BelnoRen"));

            _logDirectory = Path.Combine(_sharedAppDirectory, "Log");
            _xmlDirectory = Path.Combine(_sharedAppDirectory, "XmlData");
            _updateDirectory = Path.Combine(_sharedAppDirectory, "Updates");
            _backupDirectory = Path.Combine(_sharedAppDirectory, "Backup");
            // The temp environment variable must be set: a null value makes Path.Combine throw,
            // and the type initializer fails with it.
            _tempDirectory = Path.Combine(Environment.GetEnvironmentVariable("temp"), "PelvaVio");
            _scanDirectory = Path.Combine(_sharedAppDirectory, "Scan");

            CreateDirectory(_logDirectory);
            CreateDirectory(_updateDirectory);
            CreateDirectory(_backupDirectory);
            CreateDirectory(_tempDirectory);
            CreateDirectory(_xmlDirectory);
        }

        public static string GetNewTempDirectory()
        {
            // Each call makes a new GUID-named folder under TempDirectory, so no two calls get the
            // same folder; creation errors are logged, not thrown.
            return CreateDirectory(Path.Combine(TempDirectory, Guid.NewGuid().ToString()));
        }

        public static string AppDataDirectory
        {
            get { return _sharedAppDirectory; }
        }

        public static string XmlDirectory
        {
            get { return _xmlDirectory; }
        }

        public static string LogDirectory
        {
            get { return _logDirectory; }
        }

        public static string TempDirectory
        {
            get { return _tempDirectory; }
        }

        public static string BaseDirectory
        {
            get { return _baseDirectory; }
        }

        public static string UpdateDirectory
        {
            get { return _updateDirectory; }
        }

        public static string BackupDirectory
        {
            get { return _backupDirectory; }
        }

        public static string GetScanDirectory
        {
            get { return _scanDirectory; }
        }

        public static string FailedSupportRequestFile
        {
            // Built on every read and never created here; it points at a file on the current
            // user's desktop.
            get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Desktop), "BelnoRen-Support.req"); }
        }

        private static string CreateDirectory(string directory)
        {
            // Existing folders are left as they are; any exception from creating one is logged as
            // a warning and swallowed.
            if (!Directory.Exists(directory))
            {
                try
                {
                    Directory.CreateDirectory(directory);
                }
                catch (Exception e)
                {
                    Logger.WarnFormat("Could not create directory {0}: {1}", directory, e);
                }
            }
            return directory;
        }

        /// <summary>
        /// Whether or not to allow App updates/changes
        /// </summary>
        public static bool AllowUpdates()
        {
            try
            {
                // Registry.GetValue returns null when the key is missing and the empty-string
                // default when only the value is missing; both cases mean updates are allowed.
                object regValue = Microsoft.Win32.Registry.GetValue("HKEY_LOCAL_MACHINE\\Software\\BelnoRen", "DisableUpdates", String.Empty);
                string allowUpdates = regValue == null ? String.Empty: regValue.ToString();
                // Any non-empty value, whatever it holds (even 0 or false), disables updates; a
                // registry access error also falls through to false.
                if (string.IsNullOrEmpty(allowUpdates)) return true;
            }
            catch
            {
            }
            return false;
        }

        /// <summary>
        /// If allow updates is allowed
        /// </summary>
        private static bool AllowDiagnoseWebDav()
        {
            try
            {
                // Gives the same answer as AllowUpdates, which already turns its own errors into
                // false.
                if (AllowUpdates()) return true;
            }
            catch
            {
            }
            return false;
        }
    }
}
