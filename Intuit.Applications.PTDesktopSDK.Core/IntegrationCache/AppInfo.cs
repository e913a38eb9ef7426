/*
 * Serializable record of one external app's cached settings: its ID, product type and display
 * name, whether it may access client data, and its print-integration setup. AppInfoCache persists
 * lists of these as encrypted XML.
 */
using System;

namespace Intuit.Applications.PTDesktopSDK.Core.IntegrationCache
{
    [Serializable]
    public class AppInfo
    {
        public string AppId = String.Empty;
        public ProductType PTAppName;
        public string DisplayName = String.Empty;
        public bool ClientDataAccessAllowed = false;
        public bool PrintIntegration = false;
        public int PrintIntegrationMessage =  0;
        public string PrintIntegrationLocation = String.Empty;
        public string ProcessName = String.Empty;
        public string PrintNamedSystemEventName = String.Empty;
    }
}
