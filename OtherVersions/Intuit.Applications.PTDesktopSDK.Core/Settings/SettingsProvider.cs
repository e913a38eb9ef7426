/*
 * Keeps one boolean flag, ShowSignup, in a small XML file under the user's local application data,
 * inside folders named after the running executable's company and file name. Each read or write
 * first runs Init, which creates the folder and a file with an empty Settings root when they are
 * absent. It then opens the file exclusively through OpenFile, retrying briefly while another
 * holder has it. GetValue returns the first matching element's text or a default, and SetValue
 * adds the element when needed and rewrites the whole file. Errors are logged and rethrown.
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
    internal class SettingsProvider
    {
        private static NLog.Logger _Logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// OpenFile makes at most RETRY_COUNT + 1 = 4 attempts with a WAIT_TIME sleep between each,
        /// which comes to about 15 ms of waiting in all.
        /// </summary>
        private static int RETRY_COUNT = 3;
        private static int WAIT_TIME = 5;//miliseconds

        private static string ShowSignupDisplayName = "ShowSignup";
        private static string ShowSignupDefaultValue = Convert.ToString(true);

        private static string _SettingsFilePath;
        /// <summary>
        /// Computed once and cached. For example, company ABC and executable tool.exe give
        /// LocalApplicationData\ABC\tool\PTDesktopSDK.settings; a null company name drops that
        /// folder.
        /// </summary>
        public static string SettingsFilePath
        {
            get
            {
                if (_SettingsFilePath == null)
                {
                    var applicationCompanyFolder = Process.GetCurrentProcess().MainModule.FileVersionInfo.CompanyName;
                    var processName = Path.GetFileName(Process.GetCurrentProcess().MainModule.FileName);

                    _SettingsFilePath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);

                    if (applicationCompanyFolder != null)
                        _SettingsFilePath = Path.Combine(_SettingsFilePath, MakeValidFileName(applicationCompanyFolder));

                    _SettingsFilePath = Path.Combine(_SettingsFilePath, MakeValidFileName(Path.GetFileNameWithoutExtension(processName)));
                    _SettingsFilePath = Path.Combine(_SettingsFilePath, "PTDesktopSDK.settings");
                }
                return _SettingsFilePath;
            }
        }

        /// <summary>
        /// Convert.ToBoolean accepts only True or False, ignoring case, so any other stored text
        /// makes the getter throw.
        /// </summary>
        public static bool ShowSignup
        {
            get { return Convert.ToBoolean(GetValue(ShowSignupDisplayName, ShowSignupDefaultValue)); }

            set { SetValue(ShowSignupDisplayName, Convert.ToString(value)); }
        }

        private static void Init()
        {
            if (!Directory.Exists(Path.GetDirectoryName(SettingsFilePath)))
            {
                Directory.CreateDirectory(Path.GetDirectoryName(SettingsFilePath));
            }
            if (!File.Exists(SettingsFilePath))
            {
                WriteNewSettingsFile();
            }
        }
        
        /// <summary>
        /// The stream is closed when the action returns, freeing the file for the next caller;
        /// failures are logged here and rethrown.
        /// </summary>
        private static T Lock<T>(Func<FileStream, T> action)
        {
            try
            {
                int count = 0;
                using (FileStream f = OpenFile(ref count))
                {
                    return action.Invoke(f);
                }
            }
            catch (Exception ex)
            {
                _Logger.ErrorException("Failed to Lock file", ex);
                throw;
            }
        }

        /// <summary>
        /// FileShare.None makes the open fail while any other handle is held, which serializes
        /// access across threads and processes; count is passed by ref so the recursive retries
        /// share it.
        /// </summary>
        private static FileStream OpenFile(ref int count)
        {
            try
            {
                return File.Open(SettingsFilePath, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.None);
            }
            catch (Exception)
            {
                if (count++ < RETRY_COUNT)
                {
                    _Logger.Info("Failed to Lock file, attempt: " + count);
                    Thread.Sleep(WAIT_TIME);
                    return OpenFile(ref count);
                }
                else
                    throw;
            }
        }
        private static void Lock(Action<FileStream> action)
        {
            try
            {
                int count = 0;
                using (FileStream f = OpenFile(ref count))
                {
                    action.Invoke(f);
                }
            }
            catch (Exception ex)
            {
                _Logger.ErrorException("Failed to Lock file", ex);
                throw;
            }
        }

        /// <summary>
        /// Searches all descendants and takes the first one in document order; a missing element
        /// returns defaultValue without storing it.
        /// </summary>
        private static string GetValue(string displayName, string defaultValue)
        {
            Init();
            return Lock(f =>
            {
                try
                {
                    var doc = XElement.Load(f);

                    string result;

                    XElement el = null;
                    var elements = doc.Descendants(displayName);
                    if (elements != null && elements.Count() > 0)
                    {
                        el = elements.First();
                        result = Convert.ToString(el.Value);
                    }
                    else
                    {
                        result = defaultValue;
                    }
                    return result;
                }
                catch (Exception ex)
                {
                    _Logger.ErrorException("Failed to GetValue.", ex);
                    throw;
                }
            });
        }

        /// <summary>
        /// Reading, editing and writing all happen within one exclusive open, so no other caller
        /// can slip in between.
        /// </summary>
        private static void SetValue(string displayName, string value)
        {
            Init();
            Lock(f =>
            {
                try
                {
                    var doc = XElement.Load(f);

                    XElement el = null;
                    var elements = doc.Descendants(displayName);
                    if (elements != null && elements.Count() > 0)
                    {
                        el = elements.First();
                    }
                    else
                    {
                        el = new XElement(displayName);
                        doc.Add(el);
                    }

                    el.Value = Convert.ToString(value);
                    // WriteFile truncates to zero before writing, which also moves the position
                    // back to the start, so the new XML replaces the old.
                    WriteFile(f, doc);
                }
                catch (Exception ex)
                {
                    _Logger.ErrorException("Failed to SetValue", ex);
                    throw;
                }
            });
        }

        private static void WriteNewSettingsFile()
        {
            Lock(f =>
            {
                f.SetLength(0);
                var doc = new XElement("Settings");
                WriteFile(f, doc);
            });
        }

        /// <summary>
        /// Disposing the writer also closes f, so this must be the last use of the stream in a Lock
        /// action. The element is written as its ToString text.
        /// </summary>
        private static void WriteFile(FileStream f, XElement element)
        {
            using (StreamWriter w = new StreamWriter((Stream)f))
            {
                f.SetLength(0);
                w.Write(element);
                w.Flush();
            }
        }

        /// <summary>
        /// Replaces each run of invalid file-name characters with one underscore, and replaces
        /// trailing dots with one underscore as well. For example, A/B Corp. becomes A_B Corp_.
        /// </summary>
        private static string MakeValidFileName(string name)
        {
            string invalidChars = Regex.Escape(new string(Path.GetInvalidFileNameChars()));
            string invalidRegStr = string.Format(@"([{0}]*\.+$)|([{0}]+)", invalidChars);

            return Regex.Replace(name, invalidRegStr, "_");
        }
    }
}
