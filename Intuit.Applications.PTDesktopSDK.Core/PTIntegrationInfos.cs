/*
 * Wraps a list of AppInfo records as an indexable collection of PTIntegrationInfo objects. Each
 * entry is converted once in the constructor, and Count and GetIntegrationInfo read only from that
 * converted list.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

using Intuit.Applications.PTDesktopSDK.Core.Interface;
using Intuit.Applications.PTDesktopSDK.Core.IntegrationCache;

namespace Intuit.Applications.PTDesktopSDK.Core
{
    [Guid("AF238AB6-34FB-47DF-98A3-C3EB8EFA4A1C")]
    public class PTIntegrationInfos : IPTIntegrationInfos
    {
        public List<PTIntegrationInfo> clientList = new List<PTIntegrationInfo>();

        public PTIntegrationInfos(List<AppInfo> appInfos)
        {
            clientList.Clear();

            // A null input gives an empty collection with Count 0 rather than an exception.
            if (appInfos == null)
            {
                return;
            }

            foreach (AppInfo appInfo in appInfos)
            {
                var cInfo = new PTIntegrationInfo(appInfo);
                clientList.Add(cInfo);
            }
        }

        #region IPTIntegrationInfos Members

        public int Count
        {
            get { return clientList.Count; }
        }

        /// <summary>
        /// Index must be 0 to Count-1; otherwise the List indexer throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public IPTIntegrationInfo GetIntegrationInfo(int index)
        {
            return clientList[index];
        }

        #endregion
    }
}
