/*
 * Exposes a COM-visible SDK entry point that reads and drives the client's sign-in state through
 * the connection manager service, keeps a client id, and opens application contexts. Logon blocks
 * the calling thread and polls the sign-in status once a second until it settles or a bound runs
 * out. Unlock stores the client id, and Open applies it to the connection again before it creates
 * each context, so Unlock should come before Open.
 */
using System.Threading;
using System.Runtime.InteropServices;
using Interop.PelvaVio.Client.SDK;
using PelvaVio.Client.Common.Interfaces;
using PelvaVio.Client.SDK.Implementation;
using PelvaVio.Client.SDK.Implementation.Communications;
using PelvaVio.Client.SDK.Implementation.ObjectModel;
using IApplicationContext = Interop.PelvaVio.Client.SDK.IApplicationContext;

namespace PelvaVio.Client.SDK.UI.Implementation
{
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible (true)]
    public class BelnoRenClientSDK : ComInstanceBase, IBelnoRenClientSDK
    {
        /// <summary>
        /// Set only by Unlock; until then Open passes null to Connection.SetClientId.
        /// </summary>
        private string _clientId;
        #region IBelnoRenClientSDK Members

        public Interop.PelvaVio.Client.SDK.ClientConnectionState ConnectionState
        {
            get { return Connection.ConnectionState; }
        }

        public void InitiateLogon()
        {
            ServiceManager.Get<IConnectionManager>().RequestSignIn(true);
        }

        /// <summary>
        /// Returns at once with the current state when the network is not Up; otherwise it waits in
        /// two phases, described below, and then reports Connection.ConnectionState.
        /// </summary>
        public Interop.PelvaVio.Client.SDK.ClientConnectionState Logon()
        {
            var statusLeft = 100;
            if (ServiceManager.Get<IConnectionManager>().ConnectionDetails.NetworkStatus == NetworkStatus.Up)
            {
                var status = ServiceManager.Get<IConnectionManager>().ConnectionDetails.SignInStatus;
                // Sign-in is not requested again while one is already in progress.
                if (status != SignInStatus.InProgress)
                    ServiceManager.Get<IConnectionManager>().RequestSignIn(true);

                // First phase: at most 100 polls, about 100 seconds, waiting for sign-in to start
                // or finish.
                while (statusLeft-- > 0 && status != SignInStatus.InProgress && status != SignInStatus.SignedIn)
                {
                    Thread.Sleep(1000);
                    status = ServiceManager.Get<IConnectionManager>().ConnectionDetails.SignInStatus;
                }

                // Sign-in never started, so the long second wait is skipped.
                if (status != SignInStatus.InProgress && status != SignInStatus.SignedIn)
                    return ConnectionState;
                
                // Second phase: at most 10000 polls, so roughly 10000 seconds while the status
                // stays InProgress.
                statusLeft = 10000;
                while (statusLeft-- > 0 && status == SignInStatus.InProgress)
                {
                    Thread.Sleep(1000);
                    status = ServiceManager.Get<IConnectionManager>().ConnectionDetails.SignInStatus;
                }
            }
            return ConnectionState;
        }
        
        public void Unlock(string clientId)
        {
            Connection.SetClientId(clientId);
            _clientId = clientId;
        }

        public void Unload()
        {
        }


        public IApplicationContext Open(string applicationType, string applicationId, string suggestedTitle)
        {
            Connection.SetClientId(_clientId);
            return new ApplicationContext(applicationType, applicationId, suggestedTitle);
        }

        public Interop.PelvaVio.Client.SDK.ISDKVersion SDKVersion
        {
            get { return new SDKVersion(); }
        }

        #endregion
    }
}
