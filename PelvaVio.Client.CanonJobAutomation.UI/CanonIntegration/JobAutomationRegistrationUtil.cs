/*
 * Checks whether scan-job registration can be set up for the current user, then registers two
 * scan-to-app jobs with every scanner instance that has user settings. AssertConfigurable throws a
 * distinct exception at the first failed precondition: the installation check, creation of the
 * JOBUTILITYLib JobsClass object, then at least one configured instance.
 * RegisterCaptureOnTouchJobs reads the same registry list again and wraps each instance in an
 * SVCOT_JobRegistration. It never throws for a single instance; instead it logs each failure and
 * returns one COTRegistrationStatus per instance. The job executables are resolved in the
 * executing assembly's directory.
 */
using System;
using System.IO;
using System.Reflection;
using System.Collections.Generic;
using Microsoft.Win32;
using PelvaVio.Core.Log;
using PelvaVio.Client.Common;

namespace PelvaVio.Client.CanonJobAutomation.UI.CanonIntegration
{
    public static class JobAutomationRegistrationUtil
    {
        private static readonly ILog Logger = LogManager.GetLogger();

        private const string ToolbarGuid = "{88D5B92E-2295-4f6a-9EF9-41658EF0E58D}";
        private const string InboxGuid = "{84EA821C-7516-41f8-9463-371843754E01}";

        private static bool IsAnyCaptureOnTouchInstalled
        {
            get
            {
                //Since OTEP is not supported, the function always return true.
                return true;
                
            }
        }

        /// <summary>
        /// True only when constructing a JobsClass succeeds; any exception from the COM activation
        /// is swallowed and yields false.
        /// </summary>
        private static bool IsJobCreationComponentAvailable
        {
            get
            {
                bool retVal = false;
                try
                {
                    JOBUTILITYLib.JobsClass jobs = new JOBUTILITYLib.JobsClass();
                    if (jobs != null)
                    {
                        retVal = true;
                    }
                }
                catch
                {
                }

                return retVal;
            }
        }

        /// <summary>
        /// Gets a list of COT instances suitable for registration
        /// </summary>
        /// <value>The configurable on touch list.</value>
        private static List<string> ConfigurableOnTouchList
        {
            get
            {
                // The registry is read on every access, so AssertConfigurable and
                // RegisterCaptureOnTouchJobs may see different lists if settings change in
                // between.
                List<string> retVal = new List<string>();

                using (RegistryKey onTouchKey = Registry.CurrentUser.OpenSubKey(@"Software\Canon Electronics Inc.\OneTouch"))
                {
                    // A missing vendor key under the current-user hive gives an empty list, which
                    // AssertConfigurable turns into the user-settings exception.
                    if (onTouchKey != null)
                    {
                        string[] names = onTouchKey.GetSubKeyNames();
                        foreach (string instance in names)
                        {
                            bool hasUserSettings = false;
                            using (RegistryKey instanceKey = onTouchKey.OpenSubKey(instance))
                            {
                                object val = instanceKey.GetValue("FirstScanDlg", null);
                                // Only the presence of FirstScanDlg counts, whatever its value or
                                // type; for subkeys A and B where only B has it, the result is
                                // [B].
                                hasUserSettings = (val != null);
                            }
                            if (hasUserSettings)
                            {
                                retVal.Add(instance);
                            }
                        }
                    }
                }
                return retVal;
            }
        }

        /// <summary>
        /// Accepts a key name only if it contains "CaptureOnTouch" (case-sensitive) and splits into
        /// more than one space-separated part; the scanner name is the text before the first space.
        /// Example: "X100 CaptureOnTouch" gives "X100", and " CaptureOnTouch" gives an empty name
        /// but still returns true.
        /// </summary>
        private static bool TryGetScannerNameFromCOTKeyName(string COTKeyName, out string scannerName)
        {
            scannerName = null;
            if (!COTKeyName.Contains("CaptureOnTouch")) return false;
            char[] charSeparators = new char[] { ' ' };
            string[] temp = COTKeyName.Split(charSeparators);
            if (temp.Length > 1)
            {
                scannerName = temp[0];
                return true;
            }
            return false;
        }

        private static List<string>  InstalledOnTouchList
        {
            get
            {
                // Collects scanner names from the local-machine vendor subkeys that
                // TryGetScannerNameFromCOTKeyName accepts. It adds none of them when an Extensions
                // subkey exists, and a registry error at any point returns whatever was gathered
                // so far.
                List<string> retVal = new List<string>();
                try
                {
                    using (RegistryKey hive = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Canon Electronics Inc."))
                    {
                        string[] names = hive.GetSubKeyNames();
                        foreach (string subKey in names)
                        {
                            using (RegistryKey instance = hive.OpenSubKey(subKey))
                            {
                                try
                                {
                                    bool isOTEPExist = false;
                                    using (RegistryKey  instanceOTEP = hive.OpenSubKey("Extensions"))
                                    {
                                        if (instanceOTEP != null)
                                        {
                                            isOTEPExist = true;
                                        }
                                    }
                                    
                                    if (!isOTEPExist)
                                    {
                                        string scanner;
                                        if (TryGetScannerNameFromCOTKeyName (subKey, out scanner))
                                        {
                                            retVal.Add(scanner);
                                        }
                                    }
                                }
                                catch
                                {
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                }
                return retVal;
            }
        }
        
        private static string BelnoRenToolbarExeLocation
        {
            get
            {
                // Forward slashes are replaced with backslashes so the path handed to the job
                // store uses Windows separators throughout.
                return Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "PelvaVio.Client.ScanReceived.exe").Replace("/", @"\");
            }
        }
        private static string BelnoRenInboxExeLocation
        {
            get
            {
                return Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "PelvaVio.Client.ScanReceivedInbox.exe").Replace("/", @"\");
            }
        }

        /// <summary>
        /// The checks run in a fixed order, so a missing COM component is reported before missing
        /// user settings, even when both apply.
        /// </summary>
        public static void AssertConfigurable()
        {
            if (!IsAnyCaptureOnTouchInstalled)
            {
                throw new BelnoRen.Client.CaptureOnTouchInstallationNotFoundException();
            }
            if (! IsJobCreationComponentAvailable)
            {
                throw new BelnoRen.Client.CaptureOnTouchComActivationException();
            }
            if (ConfigurableOnTouchList.Count <= 0)
            {
                throw new BelnoRen.Client.CaptureOnTouchUserSettingsNotFoundException();
            }
        }

        /// <summary>
        /// A failure to load an instance, a full job queue or a registration error each adds a
        /// false status and moves on to the next instance. Success needs both RegisterJob calls to
        /// pass; if the second one throws, the first job has already been written and stays.
        /// </summary>
        internal static List<COTRegistrationStatus> RegisterCaptureOnTouchJobs()
        {
            List<COTRegistrationStatus> status = new List<COTRegistrationStatus>();

            foreach (string scannerName in ConfigurableOnTouchList)
            {
                SVCOT_JobRegistration eCotJob = null;
                try
                {
                    eCotJob = new SVCOT_JobRegistration (scannerName);
                }
                catch (Exception ex)
                {
                    // The log entry and the returned status use the same resource text, so the UI
                    // message matches the log.
                    Logger.Error(String.Format("{0},{1}", scannerName, Resources.FailedToLoadSetting(ex.Message)), ex);
                    status.Add (new COTRegistrationStatus (scannerName, Resources.FailedToLoadSetting(ex.Message), false));
                    continue;
                }

                // The queue is checked once, before both jobs are added.
                if (! eCotJob.IsJobQueueFull)
                {
                    try
                    {
                        eCotJob.RegisterJob("BelnoRen Toolbar", BelnoRenToolbarExeLocation);
                        eCotJob.RegisterJob("BelnoRen Inbox", BelnoRenInboxExeLocation);
                        status.Add(new COTRegistrationStatus (scannerName, Resources.RegistrationSuccessful, true));
                    }
                    catch (Exception e)
                    {
                        Logger.Error(String.Format("{0},{1}", scannerName, Resources.FailedWithUnknownError(e.Message)), e);
                        status.Add(new COTRegistrationStatus (scannerName, Resources.FailedWithUnknownError(e.Message), false));
                    }
                }
                else
                {
                    Logger.Error(String.Format("{0}, {1}", scannerName, Resources.FailedWithMaxLimitReached));
                    status.Add(new COTRegistrationStatus (scannerName, Resources.FailedWithMaxLimitReached, false));
                }
            }
            return status;
        }
    }
}
