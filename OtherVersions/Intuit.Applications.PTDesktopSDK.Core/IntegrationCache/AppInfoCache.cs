/*
 * Stores the AppInfo list in one DES-encrypted, BinaryFormatter-serialized file under the common
 * application data folder. Each operation reads the whole file, and each update rewrites it in
 * full. AddUpdateCachedAppInfo loads the list, replaces or appends the entry matching AppId and
 * PTAppName, then writes the list back. Read failures are logged at Debug level and become an
 * empty list, so a missing or unreadable file looks the same as an empty cache.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security.Cryptography;

using NLog;

namespace Intuit.Applications.PTDesktopSDK.Core.IntegrationCache
    {
    class AppInfoCache
        {
        private static Logger m_Logger = LogManager.GetCurrentClassLogger();
        readonly System.Xml.Serialization.XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(typeof(List<AppInfo>));

        /// <summary>
        /// DES uses 8-byte keys and IVs. writeCache and readCache must use this same pair, or the
        /// file cannot be decrypted.
        /// </summary>
        byte[] key = new byte[] { 1, 2, 3, 4, 5, 6, 7, 8 };
        byte[] iv = new byte[] { 12, 21, 39, 44, 11, 6, 73, 88 };

        /// <summary>
        /// Every construction adds this handler to the process-wide AssemblyResolve event.
        /// </summary>
        public AppInfoCache()
            {
            AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(MyResolveEventHandler);
            }

        /// <summary>
        /// Returns null for satellite ".resources" assemblies so resource lookup falls back
        /// normally. Any other unresolved name, such as the assembly name recorded in the cache
        /// stream, resolves to this assembly.
        /// </summary>
        static Assembly MyResolveEventHandler(object sender, ResolveEventArgs args)
            {
            if (!new AssemblyName(args.Name).Name.EndsWith(".resources", StringComparison.OrdinalIgnoreCase))
                {
                return typeof(AppInfoCache).Assembly;
                }
            return null;
            }

        /// <summary>
        /// Returning null lets the formatter load an allowed type by its recorded name. Allowed
        /// types are AppInfo, its array, ProductType, and a List whose element is AppInfo. Any
        /// other type name throws SerializationException, which readCache catches and turns into an
        /// empty list.
        /// </summary>
        private sealed class AppInfoBinder : SerializationBinder
            {
            public override Type BindToType(string assemblyName, string typeName)
                {
                if (typeName == typeof(AppInfo).FullName ||
                    typeName == typeof(AppInfo[]).FullName ||
                    typeName == typeof(ProductType).FullName ||
                    typeName.StartsWith("System.Collections.Generic.List`1[[" + typeof(AppInfo).FullName + ",", StringComparison.Ordinal))
                    {
                    return null;
                    }
                throw new SerializationException("Unexpected type in cache file: " + typeName);
                }
            }


        #region PrivateMethods

        /// <summary>
        /// FileMode.Create truncates any existing file. FlushFinalBlock writes the last padded DES
        /// block; without it the file would end mid-block and fail to decrypt. Errors are only
        /// logged at Debug level, so callers see no failure.
        /// </summary>
        private void writeCache(string cacheFile, List<AppInfo> cachedAppInfos)
            {
            try
                {
                DESCryptoServiceProvider des = new DESCryptoServiceProvider();

                using (FileStream sourceStream = new FileStream(cacheFile, FileMode.Create, FileAccess.Write))
                    {
                    CryptoStream encryptBinaryStream = new CryptoStream(sourceStream, des.CreateEncryptor(key, iv), CryptoStreamMode.Write);

                    BinaryFormatter binaryFormatter = new BinaryFormatter();
                    binaryFormatter.Serialize(encryptBinaryStream, cachedAppInfos);
                    encryptBinaryStream.FlushFinalBlock();
                    }
                }
            catch (Exception ex)
                {
                m_Logger.LogException(LogLevel.Debug, "Error writing cache file: " + cacheFile, ex);
                }
            }

        /// <summary>
        /// Builds the cache path and creates its directory if missing, so even read paths can
        /// create folders.
        /// </summary>
        public String GetAppCacheFileName()
        {
            var roaming = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
            string directory = roaming + Path.DirectorySeparatorChar + "Intuit" + Path.DirectorySeparatorChar + "PTDesktop";
            if (Directory.Exists(directory) == false)
            {
                Directory.CreateDirectory(directory);
            }

            return Path.Combine(directory, "PTDesktop.ptc");
        }

        /// <summary>
        /// A missing file returns an empty list without logging. Decryption, binder and cast
        /// failures are logged and also return an empty list, so callers can always iterate the
        /// result.
        /// </summary>
        private List<AppInfo> readCache(string cacheFile)
            {
            List<AppInfo> deserializedClients = new List<AppInfo>();

            if (File.Exists(cacheFile) == false)
                {
                return deserializedClients;
                }

            try
                {
                DESCryptoServiceProvider des = new DESCryptoServiceProvider();
                using (FileStream decryptedStream = new FileStream(cacheFile, FileMode.Open, FileAccess.Read))
                    {
                    CryptoStream decryptBinaryStream = new CryptoStream(decryptedStream, des.CreateDecryptor(key, iv), CryptoStreamMode.Read);

                    BinaryFormatter binaryFormatter = new BinaryFormatter();
                    binaryFormatter.Binder = new AppInfoBinder();
                    object obj = binaryFormatter.Deserialize(decryptBinaryStream);
                    // Throws InvalidCastException if the root object is not a List of AppInfo; the
                    // catch below absorbs it.
                    List<AppInfo> returnvalue = (List<AppInfo>)obj;
                    return returnvalue;
                    }
                }
            catch (Exception ex)
                {
                m_Logger.LogException(LogLevel.Debug, "Error reading cache AppInfo file: " + cacheFile, ex);
                }

            return deserializedClients;
            }

        #endregion

        #region InternalMethods
        /// <summary>
        /// Also catches exceptions from GetAppCacheFileName, such as directory creation failures,
        /// which happen outside readCache's try block.
        /// </summary>
        internal List<AppInfo> GetAppInfoCache()
            {
            try
                {
                string appCacheFile = GetAppCacheFileName();
                return readCache(appCacheFile);
                }
            catch (Exception ex)
                {
                m_Logger.LogException(LogLevel.Debug, "Error in getting cached AppInfos", ex);
                return new List<AppInfo>();
                }
            }

        /// <summary>
        /// Only id, name and product are set; other fields keep their defaults (false, 0, empty).
        /// The record is saved to the file before it is returned.
        /// </summary>
        internal AppInfo CreateNewAppInfo(string appId, ProductType ptAppName, string displayName)
            {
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
        /// Linear search that loads from the file when the list is null. Both ids are trimmed and
        /// compared case-sensitively: " App1 " matches "App1", but "app1" does not. A null appId
        /// throws NullReferenceException.
        /// </summary>
        internal AppInfo GetAppInfoByAppId(List<AppInfo> AppInfos, string appId, ProductType ptAppName)
            {
            if (AppInfos == null)
                {
                AppInfos = GetAppInfoCache();
                }

            foreach (AppInfo appInfo in AppInfos)
                {
                if (appInfo.AppId.Trim().Equals(appId.Trim()) &&
                    appInfo.PTAppName.Equals(ptAppName))
                    {
                    return appInfo;
                    }
                }
            return null;
            }

        /// <summary>
        /// Remove uses reference equality because AppInfo does not override Equals, so it removes
        /// the exact object just found. The replacement is appended, which moves updated entries to
        /// the end. Any failure, including a null appInfo, is logged and swallowed.
        /// </summary>
        internal void AddUpdateCachedAppInfo(AppInfo appInfo)
            {
            try
                {
                List<AppInfo> AppInfos = GetAppInfoCache();
                AppInfo localAppInfo = GetAppInfoByAppId(AppInfos, appInfo.AppId, appInfo.PTAppName);
                if (localAppInfo == null)
                    {
                    AppInfos.Add(appInfo);
                    }
                else
                    {
                    AppInfos.Remove(localAppInfo);
                    AppInfos.Add(appInfo);
                    }

                writeCache(GetAppCacheFileName(), AppInfos);
                }
            catch (Exception ex)
                {
                m_Logger.LogException(LogLevel.Debug, "Error in updating a cached AppInfo", ex);
                }
            }

        #endregion

        #region PublicMethods
        /// <summary>
        /// Returns a new list filtered by product, built from freshly deserialized records, so
        /// changes to it do not reach the file.
        /// </summary>
        public List<AppInfo> GetAppInfosByInternalApp(ProductType internalApp)
            {

            List<AppInfo> appInfos = new List<AppInfo>();
            List<AppInfo> AppInfos = GetAppInfoCache();
            foreach (AppInfo appInfo in AppInfos)
                {
                if (appInfo.PTAppName == internalApp)
                    {
                    appInfos.Add(appInfo);
                    }
                }
            return appInfos;
            }
        #endregion
        }
    }
