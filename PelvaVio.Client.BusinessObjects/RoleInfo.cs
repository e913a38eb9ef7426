/*
 * Wraps one role reply from the vault service and answers folder read, write, delete and create
 * checks for one app context. Instances come either from Get, which fetches the reply for a single
 * app context id, or from RoleInfoList through the internal constructor. Administrators get full
 * access; other users are checked against folder security entries indexed by folder id on first
 * use.
 */
using System;
using System.Collections.Generic;

using PelvaVio.Core;

using Csla;
using Csla.Serialization;
using PelvaVio.Client.BusinessObjects;
using PelvaVio.Client.Web.Interfaces;
using BelnoRen.Client;
using BelnoRen.Exceptions;
using PelvaVio.Shared.DataLayer.Criteria.Interfaces.CommonTypes;

namespace PelvaVio.Client.BusinessObjects
{
    [Serializable()]
    public class RoleInfo : ReadOnlyBase<RoleInfo>
    {
        #region Init

        private PelvaVio.Client.Web.Interfaces.RoleInfoReply _reply;
        private Dictionary<string, FolderSecurity> _security;
        private AppContextInfo _info;

        /// <summary>
        /// AllAccess passes true and NoAccess passes false to the FolderSecurity constructor;
        /// GetSecurity returns them for administrators and for folders without an entry.
        /// </summary>
        private static FolderSecurity AllAccess(string folder)
        {
            return new FolderSecurity(folder, true);
        }

        private static FolderSecurity NoAccess(string folder)
        {
            return new FolderSecurity(folder, false);
        }

        /// <summary>
        /// Used by RoleInfoList to wrap each item of a reply that lists several roles.
        /// </summary>
        internal RoleInfo ( RoleInfoReply reply )
        {
            this._reply = reply;
        }

        private RoleInfo()
        {
        }

        #endregion Init

        #region Private methods

        [Serializable]
        private class Criteria
        {
            private string _appContextId;

            public Criteria(string appContextId)
            {
                this._appContextId = appContextId;
            }

            public string Id
            {
                get { return this._appContextId; }
            }
        }

        /// <summary>
        /// Builds the id lookup once, on first use; when the reply lists an id twice, the first
        /// entry wins.
        /// </summary>
        private void BuildCache()
        {
            if (this._security != null) return;

            this._security = new Dictionary<string, FolderSecurity>();
            foreach (FolderSecurity item in _reply.FolderSecurity)
            {
                if (!this._security.ContainsKey(item.Id))
                {
                    this._security.Add(item.Id, item);
                }
            }
        }

        private FolderSecurity GetSecurity(string id)
        {
            // A null or empty id gets no access, even for administrators.
            if (string.IsNullOrEmpty(id)) 
                return NoAccess(string.Empty);

            if (this.Administrator) 
                return AllAccess(id);

            // A failure while building or reading the lookup is logged and treated like an unknown
            // folder, giving no access.
            try
            {
                this.BuildCache();
                FolderSecurity value = null;
                if (this._security.TryGetValue(id, out value))
                {
                    return value;
                }
            }
            catch ( System.Exception ex)
            {
                PelvaVio.Core.Log.LogManager.GetLogger().Error(ex);
            }
            return NoAccess(id);
        }

        #endregion //Private Methods

        #region Public Methods

        public AppContextInfo AppContextInfo
        {
            get 
            {
                // Created on first read and then reused.
                if (this._info == null)
                    this._info = new AppContextInfo(_reply.AppContext);

                return this._info;
            }
        }

        public string Id
        {
            get { return _reply.AppContext.Id; }
        }

        public bool Administrator
        {
            get { return _reply.Administrator; }
        }

        public bool User
        {
            get { return _reply.User; }
        }

        public bool CanRead(string folder)
        {
            return this.GetSecurity(folder).Read;
        }

        public bool CanWrite(string folder)
        {
            return this.GetSecurity(folder).Write;
        }

        public bool CanDelete(string folder)
        {
            return this.GetSecurity(folder).Delete;
        }

        public bool CanCreate(string folder)
        {
            return this.GetSecurity(folder).Create;
        }

        public static RoleInfo Get(string appContextId)
        {
            return DataPortal.Fetch<RoleInfo>(new Criteria(appContextId));
        }

        protected override void DataPortal_Fetch(object criteria)
        {
            RoleInfosRequest request = new RoleInfosRequest();
            Criteria roleInfos = criteria as Criteria;

            request.AppContextId = roleInfos.Id;

            RoleInfosReply reply = PelvaVio.ServiceManager.Instance.Get<IVaultApplicationClient>().GetRoleInfo(request);

            // The reply must be present and hold exactly one item; otherwise a server
            // communication error is raised.
            ServerCommunicationErrorException.Assert(reply != null);
            ServerCommunicationErrorException.Assert(reply.Items != null);
            ServerCommunicationErrorException.Assert(reply.Items.Length == 1);

            this._reply = reply.Items[0];
        }

        protected override object GetIdValue()
        {
            return this.Id;
        }
        #endregion //Public Methods
    }
}
