// Written for this project (the BelnoRen client SDK did not come with the parts): a user's access to
// the vault's REST API: the delegation token the vault issued, and the server.
using System;
using BelnoRen.Proto;

namespace BelnoRen.Rest
{
    public sealed class UserCfg
    {
        private readonly ServerCfgBase _server;

        /// <summary>
        /// The configuration of <paramref name="userEmail"/> with the token of
        /// <paramref name="delegationToken"/> (an error it carries is thrown).
        /// </summary>
        public UserCfg(string userEmail, DelegationTokenResponse delegationToken, ServerCfgBase server)
        {
            if (delegationToken == null)
                throw new ArgumentNullException("delegationToken");
            if (server == null)
                throw new ArgumentNullException("server");
            if (delegationToken.HasError && !delegationToken.Error.Success)
                throw delegationToken.Error.AsException();

            UserEmail = String.IsNullOrEmpty(userEmail) ? delegationToken.Message.UserEmail : userEmail;
            AccessToken = delegationToken.Message.Token;
            _server = server;
        }

        public string UserEmail { get; private set; }

        /// <summary>The delegation token, sent with each request.</summary>
        public string AccessToken { get; private set; }

        /// <summary>The REST API's root.</summary>
        public Uri RootUri
        {
            get { return _server.RootUri; }
            set { _server.RootUri = value; }
        }

        /// <summary>This device's id, sent so that the server can tell which device holds a lock.</summary>
        public string LockToken { get; set; }

        /// <summary>The push channel socket of this client, sent so that the server skips it when notifying.</summary>
        public string PusherSocket { get; set; }

        public TimeSpan Timeout { get { return _server.Timeout; } }

        /// <summary>The Authorization header: Basic base64(email:token).</summary>
        public string BasicAuthorization
        {
            get
            {
                return "Basic " + Convert.ToBase64String(System.Text.Encoding.ASCII.GetBytes(UserEmail + ":" + AccessToken));
            }
        }
    }
}
