/*
 * Read-write copy of five AppInfo fields for callers of the integration list. Values are copied
 * once at construction, so later changes to either object do not affect the other.
 */
using System;
using System.Runtime.InteropServices;
using Intuit.Applications.PTDesktopSDK.Core.Interface;
using Intuit.Applications.PTDesktopSDK.Core.IntegrationCache;

namespace Intuit.Applications.PTDesktopSDK.Core
{

    [Guid("EE475FC2-FFCD-453B-8CC7-FEF3CC3D670B")]
    public class PTIntegrationInfo : IPTIntegrationInfo
    {
        /// <summary>
        /// Throws NullReferenceException if appInfo is null, for example when the source list holds
        /// a null entry.
        /// </summary>
        public PTIntegrationInfo(AppInfo appInfo)
        {
            AppId = appInfo.AppId;
            DisplayName = appInfo.DisplayName;
            ClientDataAccessAllowed = appInfo.ClientDataAccessAllowed;
            PrintIntegration = appInfo.PrintIntegration;
            PrintIntegrationLocation = appInfo.PrintIntegrationLocation;
        }

        public string AppId { get; set; }
        public string DisplayName { get; set; }
        public bool ClientDataAccessAllowed { get; set; }
        public bool PrintIntegration { get; set; }
        public string PrintIntegrationLocation { get; set; }
    }
}
