/*
 * Public front for the integration cache. Each method creates its own AppInfoCache, so every call
 * rereads the file and writes go straight back to it. It also builds per-application print folders
 * and registers a window message per application when print integration is activated. Lookups that
 * pass a display name create a missing entry, while the others return null for a miss.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.IO;
using System.Security.Principal;
using System.Security.AccessControl;


namespace Intuit.Applications.PTDesktopSDK.Core.IntegrationCache
{
    public class AppInfoController
        {
        #region DLLExports
        /// <summary>
        /// Win32 call that returns the same nonzero message id for the same string in every
        /// process, or zero on failure.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        private static extern int RegisterWindowMessage(string lpString);
        #endregion

        #region PublicMethods
        public List<AppInfo> GetAppInfosByInternalApp(ProductType internalApp)
            {

            AppInfoCache appInfoCache = new AppInfoCache();
            return appInfoCache.GetAppInfosByInternalApp(internalApp);
            }

        public AppInfo GetAppInfoByAppId(string appId, ProductType internalApp)
            {
            AppInfoCache appInfoCache = new AppInfoCache();
            return appInfoCache.GetAppInfoByAppId(appId, internalApp);
            }

        /// <summary>
        /// Unlike the two-argument overload, a miss creates and saves a new entry, so this never
        /// returns null.
        /// </summary>
        public AppInfo GetAppInfoByAppId(string appId, string externalAppDisplayName, ProductType internalApp)
            {
            AppInfoCache appInfoCache = new AppInfoCache();
            AppInfo appInfo = appInfoCache.GetAppInfoByAppId(appId, internalApp);
            if (appInfo == null)
                {
                appInfo = appInfoCache.CreateNewAppInfo(appId, internalApp, externalAppDisplayName);
                }
            return appInfo;
            }
        /// <summary>
        /// An empty externalApp only looks up an existing entry. Any other value may create one
        /// whose ClientDataAccessAllowed is false, so access stays denied until SetClientDataAccess
        /// grants it. A null externalApp throws NullReferenceException.
        /// </summary>
        public bool HaveClientDataAccess(string appId, string externalApp, ProductType internalApp)
            {
            AppInfoCache appInfoCache = new AppInfoCache();
            AppInfo appInfo = null;
            if (externalApp.Equals(string.Empty))
                {
                appInfo = GetAppInfoByAppId(appId, internalApp);
                }
            else
                {
                appInfo = GetAppInfoByAppId(appId, externalApp, internalApp);
                }

            return (appInfo != null && appInfo.ClientDataAccessAllowed);
            }

        /// <summary>
        /// First tries to create the folder with a full-control rule for the world SID. If building
        /// or applying that rule throws, it creates the folder with default permissions. An
        /// existing folder keeps its current permissions.
        /// </summary>
        public static void CreatePrintIntegrationDirIfNeeded(string printFolder)
            {
            if (Directory.Exists(printFolder) == false)
                {
                try
                    {
                    // Add Everyone to security settings
                    var securitySettings = new DirectorySecurity();
                    var sid = new SecurityIdentifier(WellKnownSidType.WorldSid, null);
                    var rule = new FileSystemAccessRule(sid, FileSystemRights.FullControl, AccessControlType.Allow);
                    securitySettings.AddAccessRule(rule);

                    Directory.CreateDirectory(printFolder, securitySettings);
                    }
                catch
                    {
                    Directory.CreateDirectory(printFolder);
                    }
                }
            }

        /// <summary>
        /// The last path segment is DisplayName itself; for example, "App1" gives the
        /// PendingPrintJobs\App1 subfolder, and an empty name gives PendingPrintJobs itself.
        /// </summary>
        public string GetPrintIntegrationDir(AppInfo appInfo)
            {
            string printFolder = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + Path.DirectorySeparatorChar + "Intuit" + Path.DirectorySeparatorChar + "PTDesktop" + Path.DirectorySeparatorChar + "PendingPrintJobs" + Path.DirectorySeparatorChar + appInfo.DisplayName;

            CreatePrintIntegrationDirIfNeeded(printFolder);
            return printFolder;
            }
        #endregion
         
        #region InternalMethods

        /// <summary>
        /// Requires an existing entry. On a miss, appInfo is null and the assignment throws
        /// NullReferenceException before anything is saved.
        /// </summary>
        internal void SetClientDataAccess(bool clientDataAccess, string appId, ProductType internalApp)
            {
            AppInfoCache appInfoCache = new AppInfoCache();
            AppInfo appInfo = appInfoCache.GetAppInfoByAppId(appId, internalApp);
            appInfo.ClientDataAccessAllowed = clientDataAccess;

            appInfoCache.AddUpdateCachedAppInfo(appInfo);
            }
        
        /// <summary>
        /// On a miss, returns null and changes nothing. Otherwise it enables print integration,
        /// fills in the process, folder, message id and event name, and saves. The message string
        /// is AppId plus "PrintMessage", for example "App1PrintMessage", so every process
        /// registering it gets the same id.
        /// </summary>
        internal AppInfo ActivatePrintIntegration(ProductType requestToAppName, string appId, string processName, string namedSystemEventName)
            {
            AppInfoCache appInfoCache = new AppInfoCache();
            AppInfo appInfo = appInfoCache.GetAppInfoByAppId(appId, requestToAppName);
            if (appInfo == null)
                {
                return null;
                }

            appInfo.PrintIntegration = true;
            appInfo.ProcessName = processName;
            appInfo.PrintIntegrationLocation = GetPrintIntegrationDir(appInfo);
            appInfo.PrintIntegrationMessage = RegisterWindowMessage(appInfo.AppId + "PrintMessage");
            appInfo.PrintNamedSystemEventName = namedSystemEventName;

            appInfoCache.AddUpdateCachedAppInfo(appInfo);

            return appInfo;
            }
        #endregion

        }
    }
