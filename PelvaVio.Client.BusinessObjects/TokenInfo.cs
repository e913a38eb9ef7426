/*
 * Fetches a token from the vault service and builds a delegated protocol from it, tagging that
 * protocol with the LockToken unique id.
 */
using System;

using Csla;
using BelnoRen.Exceptions;
using BelnoRen.Proto;
using PelvaVio.Client.BusinessObjects;
using PelvaVio.Client.Web.Interfaces;
using PelvaVio.Core;
using PelvaVio.Core.Log;

namespace PelvaVio.Client.BusinessObjects
{
    [Serializable()]
    public class TokenInfo : ReadOnlyBase<TokenInfo>
    {
        #region Init

        private PelvaVio.Client.Web.Interfaces.TokenInfoReply _reply;
        /// <summary>
        /// Captured when the object is created and given to each protocol as its LockToken.
        /// </summary>
        private readonly string _deviceId = LockToken.UniqueId;

        private TokenInfo()
        {
        }

        #endregion //Init

        public string Token { get { return this._reply.Token; } }
        
        public BelnoRen.Rest.DelegatedProtocol CreateDelegatedProtocol()
        {
            string email = BusinessObjects.UserInfo.Get().Email;
            // Fetches a new TokenInfo instead of using this instance's reply, and parses its token
            // text as JSON into a DelegationTokenResponse.
            DelegationTokenResponse response = ProtoSerializer.TransformJsonStringToMessage<DelegationTokenResponse>(Get().Token);

            // Reads the user's email through UserInfo.Get and pairs it with the token response and
            // a new ServerCfgBase.
            BelnoRen.Rest.UserCfg cfg = new BelnoRen.Rest.UserCfg(BusinessObjects.UserInfo.Get().Email, response, new BelnoRen.Rest.ServerCfgBase());
            cfg.LockToken = this._deviceId;

            return new BelnoRen.Rest.DelegatedProtocol(cfg);
        }

        public static TokenInfo Get()
        {
            return DataPortal.Fetch<TokenInfo>(null);
        }

        protected override void DataPortal_Fetch(object criteria)
        {
            this._reply = PelvaVio.ServiceManager.Instance.Get<IVaultApplicationClient>().GetToken();
        }

        protected override object GetIdValue()
        {
            // The token text itself is the id.
            return this._reply.Token;
        }
    }
}
