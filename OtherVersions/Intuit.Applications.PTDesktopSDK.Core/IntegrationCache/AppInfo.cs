/*
 * Serializable record of one external application's integration settings, which the cache
 * identifies by AppId plus PTAppName. String fields default to empty rather than null.
 */
using System;

namespace Intuit.Applications.PTDesktopSDK.Core.IntegrationCache
{
    [Serializable()]
    public class AppInfo
    {
        public string AppId = string.Empty;
        public bool ClientDataAccessAllowed;
        public string DisplayName = string.Empty;
        public string PrintIntegrationLocation = string.Empty;
        public string ProcessName = string.Empty;
        public string PrintNamedSystemEventName = string.Empty;
        public ProductType PTAppName;
        public bool PrintIntegration;
        public int PrintIntegrationMessage;
    }
}
