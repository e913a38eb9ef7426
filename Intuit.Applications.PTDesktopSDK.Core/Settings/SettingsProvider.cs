/*
 * Stores named string settings as XML in a per-application file under the user's local application
 * data folder. Each read or write first makes sure the folder and file exist. It then opens the
 * file exclusively, retrying a few times, and loads the whole document. A read returns the first
 * matching element's text. A write updates or adds that element and rewrites the whole file.
 * Failures are logged and rethrown up to the ShowSignup property, which recovers by resetting the
 * file to an empty Settings root and discarding every stored setting.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Xml.Linq;
using NLog;

namespace Intuit.Applications.PTDesktopSDK.Core.Settings
{
    class SettingsProvider
    {
        /// <summary>
        /// Cached full path of the settings file, built once on first access of SettingsFilePath.
        /// </summary>
        private static string _SettingsFilePath;
        public static string SettingsFilePath {
            get
            {
                // The path is LocalAppData, then the sanitized company name when present, then the
                // sanitized executable name without extension, then PTDesktopSDK.settings.
                if (_SettingsFilePath == null)
                {
                    ProcessModule ProcessModule = Process.GetCurrentProcess().MainModule;
                    string MainModuleFileName = System.IO.Path.GetFileName(ProcessModule.FileName);
                    string CompanyDirectory = ProcessModule.FileVersionInfo.CompanyName;
                    string LocalAppDataDirectory = System.Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
                    // With no company name in the executable's version info, the company folder
                    // level is skipped.
                    if (CompanyDirectory != null)
                    {
                        _SettingsFilePath = System.IO.Path.Combine(LocalAppDataDirectory, MakeValidFileName(CompanyDirectory));
                    }
                    else
                    {
                        _SettingsFilePath = LocalAppDataDirectory;
                    }
                    _SettingsFilePath = System.IO.Path.Combine(_SettingsFilePath, MakeValidFileName(System.IO.Path.GetFileNameWithoutExtension(MainModuleFileName)));
                    _SettingsFilePath = System.IO.Path.Combine(_SettingsFilePath, "PTDesktopSDK.settings");
                }
                return _SettingsFilePath;
            }
        }

        private static Logger _Logger = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// OpenFile counts failures from 1; retries happen while the count is at most 3, so there
        /// are up to four open attempts with three short sleeps between them.
        /// </summary>
        private static int RETRY_COUNT = 3;
        private static int WAIT_TIME = 5; //milliseconds 

        private static string ShowSignupDisplayName = "ShowSignup";
        private static string ShowSignupDefaultValue = Convert.ToString(true);
        public static bool ShowSignup
        {
            get
            {
                try
                {
                    // When the element is missing, GetValue returns "True", so ShowSignup defaults
                    // to true. Text that is not a boolean makes Convert.ToBoolean throw, which
                    // lands in the catch below.
                    return Convert.ToBoolean(GetValue(ShowSignupDisplayName, ShowSignupDefaultValue));
                }
                catch (Exception ex)
                {
                    _Logger.ErrorException("get ShowSignup: ", ex);
                    // We are not able to read from settings file - workaround is to delete settings file and re create new one
                    // All settings are lost
                    WriteNewSettingsFile();
                    // After the file has been reset, the result is false rather than the default
                    // of true.
                    return Convert.ToBoolean(false);
                }
            }
            set
            {
                try
                {
                    // Stored as "True" or "False".
                    SetValue(ShowSignupDisplayName, Convert.ToString(value));
                }
                catch (Exception ex)
                {
                    _Logger.ErrorException("set ShowSignup: ", ex);
                    // We are not able to write to settings file - workaround is to delete settings file and re create new one
                    // All settings are lost
                    WriteNewSettingsFile();
                }
            }
        }

        /// <summary>
        /// Must run before any Lock call. Opening with OpenOrCreate alone would leave an empty file
        /// that XElement.Load cannot parse, so the Settings root is written first.
        /// </summary>
        private static void Init()
        {
            // Create .settings file if this is the first time
            if (!Directory.Exists(Path.GetDirectoryName(SettingsFilePath)))
            {
                Directory.CreateDirectory(Path.GetDirectoryName(SettingsFilePath));
            }

            if (!File.Exists(SettingsFilePath) )
            {
                WriteNewSettingsFile();
            }
        }

        /// <summary>
        /// The stream is opened with FileShare.None and disposed only after the action finishes, so
        /// the whole load, modify and write happens under one exclusive handle.
        /// </summary>
        private static T Lock<T>(Func<FileStream, T> action) 
        {
            try
            {
                int count = 0;
                using (var f = OpenFile(ref count))
                {
                    return action(f);
                }
            }
            catch (Exception ex)
            {
                _Logger.ErrorException("Failed to Lock file", ex);
                throw;
            }
        }

        /// <summary>
        /// Retries by recursion. The shared count ensures that the fourth consecutive failure
        /// rethrows the original open exception.
        /// </summary>
        private static FileStream OpenFile(ref int count)
        {
            try
            {
                return File.Open(SettingsFilePath, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.None);
            }
            catch (Exception)
            {
                count += 1;
                if (count <= RETRY_COUNT)
                {
                    _Logger.Info("Failed to Lock file, attempt: " + count);
                    Thread.Sleep(WAIT_TIME);
                    return OpenFile(ref count);
                }

                throw;
            }
        }

        /// <summary>
        /// Same exclusive open-and-dispose pattern as Lock&lt;T&gt;, for actions that return
        /// nothing.
        /// </summary>
        private static void Lock(Action<FileStream> action) 
        {
            try
            {
                int count = 0;
                using (var f = OpenFile(ref count))
                {
                    action(f);
                }
            }
            catch (Exception ex )
            {
                _Logger.ErrorException("Failed to Lock file", ex);
                throw;
            }
        }

        /// <summary>
        /// Returns the text of the first element with this name found at any depth below the root,
        /// otherwise defaultValue.
        /// </summary>
        private static string GetValue(string displayName, string defaultValue)
        {
            /// Settings file format
            /*
                <Settings>
                   <ShowSignup>false</ShowSignup>
                </Settings> 
             */
            Init();

            return Lock((f) =>
            {
                try
                {
                    XElement settingsXElement = XElement.Load(f);
                    string value;

                    XElement settingsElement = null;
                    var xElements = settingsXElement.Descendants(displayName);
                    if (xElements != null && xElements.Count() > 0)
                    {
                        settingsElement = xElements.First();
                        value = Convert.ToString(settingsElement.Value);
                    }
                    else
                    {
                        // return default value
                        value = defaultValue;
                    }
                    return value;
                }
                catch (Exception ex )
                {
                    _Logger.ErrorException("Failed to GetValue.", ex);
                    throw;
                }
            });
        }

        /// <summary>
        /// An element that does not exist yet is appended directly under the root. An existing
        /// element, at any depth, has its text replaced.
        /// </summary>
        private static void SetValue(string displayName, string value)
        {
            /// Settings file format
            /*
                <Settings>
                   <ShowSignup>false</ShowSignup>
                </Settings> 
             */

            Init();

            Lock((f) =>
            {
                try
                {
                    XElement settingsXElement = XElement.Load(f);
                    XElement settingsElement = null;

                    var xElements = settingsXElement.Descendants(displayName);
                    if (xElements != null && xElements.Count() > 0)
                    {
                        settingsElement = xElements.First();
                    }
                    else
                    {
                        settingsElement = new XElement(displayName);
                        settingsXElement.Add(settingsElement);
                    }
                    settingsElement.Value = Convert.ToString(value);

                    // After Load the stream position is at the end; WriteFile truncates it so the
                    // new document replaces the old one rather than being appended.
                    WriteFile(f, settingsXElement);
                }
                catch (Exception ex)
                {
                    _Logger.ErrorException("Failed to SetValue", ex);
                    throw;
                }
            });
        }

        /// <summary>
        /// Goes through Lock, so it uses the same retries. OpenOrCreate creates the file if it is
        /// absent.
        /// </summary>
        private static void WriteNewSettingsFile()
        {
            Lock((f) =>
            {
                // Set file position to 0 and truncate before overwriting
                f.SetLength(0);

                // File doesnt exist create a file for first time
                XElement settingsXElement = new XElement("Settings");

                WriteFile(f, settingsXElement);
            });
        }

        /// <summary>
        /// SetLength(0) also moves the stream position back to 0, so writing starts at the
        /// beginning. Disposing the writer closes f as well, so nothing may use f after this call.
        /// </summary>
        private static void WriteFile(FileStream f, XElement element)
        {
            using (StreamWriter writer = new StreamWriter(f))
            {
                // Set file position to 0 and truncate before overwriting
                f.SetLength(0);
                // Writes the element's ToString form, which is indented XML without a declaration.
                writer.Write(element);
                writer.Flush();
            }
        }

        /// <summary>
        /// Each run of invalid filename characters becomes one "_", and trailing dots, together
        /// with any invalid characters just before them, become "_". For example, "a&lt;&gt;b."
        /// becomes "a_b_".
        /// </summary>
        private static string MakeValidFileName(string name)
        {
            string invalidChars = Regex.Escape(new string(System.IO.Path.GetInvalidFileNameChars()));
            string invalidRegStr = string.Format(@"([{0}]*\.+$)|([{0}]+)", invalidChars);

            return Regex.Replace(name, invalidRegStr, "_");
        }
    }
}
