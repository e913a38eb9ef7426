/*
 * Holds the limits and version numbers the vault service reports, read from a single fetched
 * reply; Default supplies fixed fallback values when no reply is used.
 */
using System;

using Csla;
using PelvaVio.Core;
using PelvaVio.Client.BusinessObjects;
using PelvaVio.Client.Web.Interfaces;

namespace PelvaVio.Client.BusinessObjects
{
    [Serializable()]
    public class ServerInfo : ReadOnlyBase<ServerInfo>
    {
        #region Init

        private PelvaVio.Client.Web.Interfaces.ServerInfoReply _reply;
        /// <summary>
        /// Fallback values: a chunk threshold of 10*1024*1024 (10,485,760), a compression threshold
        /// of 4096, and a maximum file size of 10*1024*1024*1024 (10,737,418,240). The item and
        /// disk-usage limits are the type maximums, and the version is 0.0.
        /// </summary>
        public static readonly ServerInfo Default = new ServerInfo(){ _reply = new ServerInfoReply() { ChunkThreshold = 10 * 1024 * 1024, CompressionThreshold = 4096, DiskUsageWarningThreshold=long.MaxValue, MaxFileSize=10L*1024L*1024L*1024L, MajorVersion=0, MaxItems=int.MaxValue, MinorVersion=0 }};

        private ServerInfo()
        {
        }


        #endregion //Init

        public long ChunkThreshold { get { return this._reply.ChunkThreshold; } }
        public long CompressionThreshold { get { return this._reply.CompressionThreshold; } }
        public int MajorVersion { get { return this._reply.MajorVersion; } }
        public int MaxItems { get { return this._reply.MaxItems; } }
        public int MinorVersion { get { return this._reply.MinorVersion; } }
        public double DiskUsageWarningThreshold { get { return this._reply.DiskUsageWarningThreshold; } }
        public long MaxFileSize { get { return this._reply.MaxFileSize; } }

        public static ServerInfo Get()
        {
            return DataPortal.Fetch<ServerInfo>(null);
        }

        protected override void DataPortal_Fetch(object criteria)
        {
            this._reply = PelvaVio.ServiceManager.Instance.Get<IVaultApplicationClient>().GetServerInfo();
        }

        protected override object GetIdValue()
        {
            // A constant id, so every ServerInfo has the same identity.
            return "unique.serverinfo";
        }
    }
}
