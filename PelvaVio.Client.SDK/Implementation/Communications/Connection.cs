using PelvaVio.Client.Common.Interfaces;

namespace PelvaVio.Client.SDK.Implementation.Communications
{
    public static class Connection
    {
        /// <summary>
        /// Builds a flag set, starting from Connected, where each flag is a problem: SignedOut
        /// means not signed in, NetworkDown means not online. When both conditions are fine, no flag is
        /// added.
        /// </summary>
        public static Interop.PelvaVio.Client.SDK.ClientConnectionState ConnectionState
        {
            get
            {
                var details = ServiceManager.Get<IConnectionManager>().ConnectionDetails;
                var connection = Interop.PelvaVio.Client.SDK.ClientConnectionState.Connected;
                const Interop.PelvaVio.Client.SDK.ClientConnectionState signedin =
                    Interop.PelvaVio.Client.SDK.ClientConnectionState.SignedOut;
                const Interop.PelvaVio.Client.SDK.ClientConnectionState network =
                    Interop.PelvaVio.Client.SDK.ClientConnectionState.NetworkDown;
                if (details.SignInStatus != SignInStatus.SignedIn)
                    connection |= signedin;
                if (details.NetworkStatus != NetworkStatus.Online)
                    connection |= network;
                return connection;
            }
        }
        public static void SetClientId(string clientId)
        {
            ConnectionManager.Instance.SetClientId(clientId);
        }
    }
}
