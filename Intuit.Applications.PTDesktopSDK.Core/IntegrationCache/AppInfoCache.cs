/*
 * Stores a list of AppInfo records for each product type as DES-encrypted XML and provides lookup,
 * insert-or-replace and filtering over that list. Lookups and updates re-read the whole file each
 * time, and updates rewrite it in full, so no records are held in memory between calls. Read,
 * write and folder failures are logged at Debug level and become an empty list or a skipped write
 * rather than exceptions.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Xml.Serialization;
using System.IO;
using NLog;
using System.Reflection;

namespace Intuit.Applications.PTDesktopSDK.Core.IntegrationCache
{
    class AppInfoCache
    {        
        XmlSerializer serializer = new XmlSerializer(typeof(List<AppInfo>));
        
        /// <summary>
        /// DES takes an 8-byte key and an 8-byte IV. Reading and writing must use this same pair,
        /// or existing files fail to decrypt and read back as empty lists.
        /// </summary>
        byte[] key = new byte[] { 1, 2, 3, 4, 5, 6, 7, 8 };
        byte[] iv = new byte[] { 8, 7, 6, 5, 4, 3, 2, 1 };

        public AppInfoCache()
        {
            AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(MyResolveEventHandler);         
        }

        static private Assembly MyResolveEventHandler(object sender, ResolveEventArgs args)
        {
            // Resolve every request except resources dlls to this assembly
            bool boolIsResourcesDll = false;
            if (args != null && args.Name != null)
            {
                string argsLongName = args.Name.Substring(0, args.Name.IndexOf(","));
                boolIsResourcesDll = argsLongName.EndsWith(".resources");
            }
            // If the request is for a resources dll, return null.
            if (boolIsResourcesDll == false)
            {
                return typeof(AppInfoCache).Assembly;
            }
            return null;
        }

        /// <summary>
        /// FileMode.Create truncates the old file, and FlushFinalBlock writes the padded last block
        /// before the streams close. A failure is only logged, so callers cannot tell that the
        /// write was lost.
        /// </summary>
        private void writeCache(string cacheFile, List<AppInfo> cachedAppInfos)
        {
            try
            {
                DESCryptoServiceProvider cryptDES = new DESCryptoServiceProvider();
              
                using (FileStream writer = new FileStream(cacheFile, FileMode.Create, FileAccess.Write))
                using (CryptoStream crypStream = new CryptoStream(writer, cryptDES.CreateEncryptor(key, iv), CryptoStreamMode.Write))                
                {
                    serializer.Serialize(crypStream, cachedAppInfos);
                    crypStream.FlushFinalBlock();          
                }                
            }
            catch (Exception e)
            {
                m_Logger.LogException(LogLevel.Debug, "Error writing cache file: " + cacheFile, e);
            }
        }

        #region File Management
        /// <summary>
        /// Creates the folder if it is missing, so callers can open the returned path directly.
        /// </summary>
        public string GetAppCacheFileName(ProductType productType)
        {
            string CacheFolder = GetCacheFolder(productType);

            if (!Directory.Exists(CacheFolder))
            {
                Directory.CreateDirectory(CacheFolder);
            }

            return Path.Combine(CacheFolder, "PTDesktop.ptc");
        }

        /// <summary>
        /// The three listed product types use the machine-wide common data folder, and all others
        /// use the per-user local data folder, under one shared subpath.
        /// </summary>
        private string GetCacheFolder(ProductType productType)
        {
            if(productType == ProductType.Lacerte2013 || productType == ProductType.ProSeries2013 || productType == ProductType.ProSeriesBasic2013)
                return Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + Path.DirectorySeparatorChar + "Intuit" + Path.DirectorySeparatorChar + "PTDesktop";
            else
            return Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + Path.DirectorySeparatorChar + "Intuit" + Path.DirectorySeparatorChar + "PTDesktop";
        }

        /// <summary>
        /// A missing file gives an empty list. If decrypting, parsing or the cast fails, the
        /// still-empty list is returned because the assignment comes after Deserialize, and the
        /// next update then overwrites that file with just its own entry.
        /// </summary>
        private List<AppInfo> readCache(string cacheFile)
        {
            List<AppInfo> cachedAppInfos = new List<AppInfo>();
            // If file doesn't exists, return empty list.
          
              if (!File.Exists(cacheFile))
                  return cachedAppInfos;
          
              try
              {
                  DESCryptoServiceProvider cryptDES = new DESCryptoServiceProvider();
             
                  using (FileStream reader = new FileStream(cacheFile, FileMode.Open, FileAccess.Read))
                  using (CryptoStream crypStream = new CryptoStream(reader, cryptDES.CreateDecryptor(key, iv), CryptoStreamMode.Read))                  
                  {
                      object appInfoobj = serializer.Deserialize(crypStream);
                      cachedAppInfos = (List<AppInfo>)appInfoobj;                      

                      return cachedAppInfos;
                  }                             
              }            
              catch (Exception e)
              {
                  m_Logger.LogException(LogLevel.Debug, "Error reading cache AppInfo file: " + cacheFile, e);
              }
          
              return cachedAppInfos;
           }
        #endregion

        #region methods to get/update/create AppInfo

        internal List<AppInfo> GetAppInfoCache(ProductType productType)
        {
            try
            {
                string cacheFileName = GetAppCacheFileName(productType);
                return readCache(cacheFileName);
            }
            catch (Exception e)
            {
                m_Logger.LogException(LogLevel.Debug, "Error in getting cached AppInfos", e);
                return new List<AppInfo>();
            }

        }

        /// <summary>
        /// Only the ID, display name and product type are set, so every flag starts false. The
        /// object is returned even if the save failed.
        /// </summary>
        internal AppInfo CreateNewAppInfo(String appId, ProductType ptAppName, String displayName)
        {
            // Create AppInfo object
            AppInfo appInfo = new AppInfo();
            appInfo.AppId = appId;
            appInfo.DisplayName = displayName;
            appInfo.PTAppName = ptAppName;

            AddUpdateCachedAppInfo(appInfo);
            return appInfo;
        }

        internal AppInfo GetAppInfoByAppId(string appId, ProductType ptAppName)
        {
            return GetAppInfoByAppId(null, appId, ptAppName);
        }

        /// <summary>
        /// A null list loads the file for ptAppName. AddUpdateCachedAppInfo passes its own list, so
        /// the match it gets back is the same object it then removes. IDs are compared trimmed and
        /// case-sensitively, so " A1 " matches "A1" but "a1" does not. The first entry with the
        /// same product type is returned, otherwise null.
        /// </summary>
        internal AppInfo GetAppInfoByAppId(List<AppInfo> AppInfos, string appId, ProductType ptAppName)
        {
            if (AppInfos == null)
            {
                AppInfos = GetAppInfoCache(ptAppName); 
            }

            foreach (AppInfo appInfo in AppInfos)
            {
                if (appInfo.AppId.Trim().Equals(appId.Trim()) && appInfo.PTAppName.Equals(ptAppName))
                    return appInfo;
            }
            return null;
        }

        /// <summary>
        /// An existing entry is removed and the new object appended, so an updated record moves to
        /// the end before the whole list is written back.
        /// </summary>
        internal void AddUpdateCachedAppInfo(AppInfo appInfo)
        {
            try
            {
                List<AppInfo> cachedAppInfos = GetAppInfoCache(appInfo.PTAppName);
                AppInfo parsedAppInfo = GetAppInfoByAppId(cachedAppInfos, appInfo.AppId, appInfo.PTAppName);

                if (parsedAppInfo == null)
                {
                    cachedAppInfos.Add(appInfo);
                }
                else
                {
                    cachedAppInfos.Remove(parsedAppInfo);
                    cachedAppInfos.Add(appInfo);
                }
                writeCache(GetAppCacheFileName(appInfo.PTAppName), cachedAppInfos);
            }
            catch (Exception e)
            {
                m_Logger.LogException(LogLevel.Debug, "Error in updating a cached AppInfo", e);
            }
        }
        #endregion

        /// <summary>
        /// Filtering is needed because one file holds every product type that maps to the same
        /// folder, such as the three types that share the common data folder.
        /// </summary>
        public List<AppInfo> GetAppInfosByInternalApp(ProductType internalApp)
        {
            List<AppInfo> filteredAppInfos = new List<AppInfo>();
            List<AppInfo> cachedAppInfos = GetAppInfoCache(internalApp);
            foreach (AppInfo appInfo in cachedAppInfos)
            {
                if(appInfo.PTAppName == internalApp)
                    filteredAppInfos.Add(appInfo);
            }
            return filteredAppInfos;
        }

        /// <summary>
        /// Its Debug-level messages are dropped under LogConfiguration's non-debug rule, which
        /// passes only Error and above.
        /// </summary>
        private static NLog.Logger m_Logger = NLog.LogManager.GetCurrentClassLogger();
    }
   
}
