using System;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Security.Principal;
using System.IO;
using System.Security.AccessControl;
using NLog;

namespace Intuit.Applications.PTDesktopSDK.Core.IntegrationCache
{
    /// <summary>
    /// AppInfo Controller is the facade to managed AppInfo data w/o exposing
    /// direct handling of the object.
    /// </summary>
    public class AppInfoController
    {
        #region methods to get AppInfo
        // pinvoke to register a named window message
        [DllImport("user32.dll", EntryPoint = "RegisterWindowMessage", CharSet=CharSet.Auto, SetLastError = true)]
        static extern int RegisterWindowMessage(string lpString);
        /// <summary>
        /// Get all the AppInfos cached by given internal App
        /// </summary>        
        /// <param name="internalApp">value of Internal Application</param>
        /// <returns>AppInfo</returns>
        public List<AppInfo> GetAppInfosByInternalApp(ProductType internalApp)
        {
            // Each call builds a new cache object and rereads the file; no state is kept between
            // calls.
            AppInfoCache storage = new AppInfoCache();
            return storage.GetAppInfosByInternalApp(internalApp); 
        }

        /// <summary>
        /// Gets the AppInfo object for given appId and internal app. 
        /// </summary>              
        /// <param name="appId">appId to get the AppInfo</param>
        /// <param name="internalApp">internalAppName</param>
        /// <returns>AppInfo</returns>
        public AppInfo GetAppInfoByAppId(string appId, ProductType internalApp)
        {
            // If doesn't exists in the cache - return null.
            AppInfoCache storage = new AppInfoCache();
            return storage.GetAppInfoByAppId(appId, internalApp);
        }

        /// <summary>
        /// Gets the AppInfo object for given appId and externalAppDisplayName. Will create
        /// and put new AppInfo entry in cache if AppId doesn't exists.
        /// </summary>        
        /// <param name="appId">appId to get</param>
        /// <param name="externalAppDisplayName">externalAppDisplayName to get</param>
        /// <param name="internalApp">internalApp</param>
        /// <returns>AppInfo</returns>
        public AppInfo GetAppInfoByAppId(string appId, string externalAppDisplayName, ProductType internalApp)
        {            
            AppInfoCache storage = new AppInfoCache();
            
            AppInfo appInfo = storage.GetAppInfoByAppId(appId, internalApp);

            // create new one if AppInfo is null.
            if (appInfo == null)
            {
                // A new entry has ClientDataAccessAllowed and PrintIntegration false, so access
                // stays denied until they are set.
                appInfo = storage.CreateNewAppInfo(appId, internalApp, externalAppDisplayName);
            }
            return appInfo;
        }
       
        /// <summary>
        /// Return true if for given appId the access to BelnoRen is allowed.
        /// </summary>
        /// <param name="appId">appId</param>
        /// <param name="externalApp">externalApp</param>
        /// <param name="internalApp">internalApp</param>
        /// <returns>ClientDataAccess</returns>
        public bool HaveClientDataAccess(string appId, string externalApp, ProductType internalApp)
        {
            AppInfoCache storage = new AppInfoCache();

            AppInfo appInfo = null;

            // An empty externalApp means lookup only; any other value also creates the entry if it
            // is missing. A null externalApp throws here.
            if (externalApp.Equals(String.Empty))
            {
                appInfo = GetAppInfoByAppId(appId, internalApp);
            }
            else
            {
                appInfo = GetAppInfoByAppId(appId, externalApp, internalApp);
            } 
            
            if(appInfo != null)
            {
                return appInfo.ClientDataAccessAllowed;
            }

            // default is false.
            return false;
        }

        /// <summary>
        /// Directory.CreateDirectory also creates any missing parent folders.
        /// </summary>
        public static void CreatePrintIntegrationDirIfNeeded(string printFolder)
        {
            if (!Directory.Exists(printFolder))
            {
                Directory.CreateDirectory(printFolder);
            }
        }
        public string GetPrintIntegrationDir(AppInfo appInfo)
        {
            string printFolder = GetPrintFolder(appInfo);
            
            CreatePrintIntegrationDirIfNeeded(printFolder);
            return printFolder; 
        }
        #endregion
        #region methods to save AppInfo
        /// <summary>
        /// DisplayName becomes the last path segment, so characters that are invalid in paths make
        /// folder creation fail. It uses the same shared versus per-user split as the cache folder.
        /// </summary>
        private string GetPrintFolder(AppInfo appInfo)
        {
            if(appInfo.PTAppName == ProductType.Lacerte2013 || appInfo.PTAppName == ProductType.ProSeries2013 || appInfo.PTAppName == ProductType.ProSeriesBasic2013)
            {
                return Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + Path.DirectorySeparatorChar + "Intuit" + Path.DirectorySeparatorChar + "PTDesktop" +
                    Path.DirectorySeparatorChar + "PendingPrintJobs" + Path.DirectorySeparatorChar + appInfo.DisplayName;
            }
            else
            {
                return Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + Path.DirectorySeparatorChar + "Intuit" + Path.DirectorySeparatorChar + "PTDesktop" +
                    Path.DirectorySeparatorChar + "PendingPrintJobs" + Path.DirectorySeparatorChar + appInfo.DisplayName;                
            }



        }

        /// <summary>
        /// Precondition: the entry must already exist. Otherwise appInfo is null and the assignment
        /// throws.
        /// </summary>
        internal void SetClientDataAccess(bool clientDataAccess, string appId, ProductType internalApp)
        {
            AppInfoCache storage = new AppInfoCache();

            AppInfo appInfo = storage.GetAppInfoByAppId(appId, internalApp);            
            appInfo.ClientDataAccessAllowed = clientDataAccess;

            storage.AddUpdateCachedAppInfo(appInfo);
        }

        /// <summary>
        /// Returns null and changes nothing when no entry exists for appId and requestToAppName.
        /// </summary>
        internal AppInfo ActivatePrintIntegration(ProductType requestToAppName, string appId, string processName, string namedSystemEventName)
        {
            AppInfoCache storage = new AppInfoCache();

            AppInfo appInfo = storage.GetAppInfoByAppId(appId, requestToAppName);
            if (appInfo != null)
            {
                appInfo.PrintIntegration = true;
                appInfo.ProcessName = processName;
                // Creates the print folder now, so the stored location exists when the entry is
                // saved.
                appInfo.PrintIntegrationLocation = GetPrintIntegrationDir(appInfo);
                // RegisterWindowMessage returns the same id in every process that registers the
                // same string, so both sides can derive it from the AppId. A return of 0 means
                // failure.
                appInfo.PrintIntegrationMessage = RegisterWindowMessage(appInfo.AppId + "PrintMessage");
                appInfo.PrintNamedSystemEventName = namedSystemEventName;

                storage.AddUpdateCachedAppInfo(appInfo);
            }
            return appInfo;
        }
        #endregion
    }
}
