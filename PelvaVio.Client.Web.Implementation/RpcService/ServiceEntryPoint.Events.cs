/*
 * Second part of ServiceEntryPoint: its constructor and Dispose, plus handlers that turn event
 * broker notifications into IPC signals for the SDK clients registered through Connect.
 * Registering with the broker in the constructor is what makes the EventSubscription methods
 * receive events, so Dispose unregisters before it disposes the broadcast.
 */
using PelvaVio.Client.Common.Interfaces;
using PelvaVio.Client.Common.Interfaces.Events;
using PelvaVio.Client.Communications.IpcSignals;
using PelvaVio.Client.Communications.Proto;
using PelvaVio.Client.Web.Interfaces;
using PelvaVio.Core.EventBroker;

namespace PelvaVio.Client.Web.Implementation.RpcService
{
    partial class ServiceEntryPoint
    {
        internal ServiceEntryPoint(FactoryMethod<AuthenticationToken> tokenFactory)
        {
            _connections = new IpcSignalBroadcast();
            _tokenFactory = tokenFactory;

            // From this point the instance is a live subscriber, and Dispose must run to remove
            // it.
            ServiceManager.Get<IEventBroker>().RegisterSubscriber(this);
        }

        #region IDisposable Members
        public void Dispose()
        {
            ServiceManager.Get<IEventBroker>().UnregisterSubscriber(this);
            _connections.Dispose();
        }
        #endregion

        #region Remoting Events

        [EventSubscription("event://PelvaVio/ConnectionChanged")]
        private void OnNetworkChange(object sender, ConnectionChangedEventArgs args)
        {
            // Only the signal type is sent; the event arguments are not forwarded.
            _connections.Send(IpcSignalType.ConnectionChanged);
        }

        [EventSubscription("event://PelvaVio/UploadComplete")]
        private void OnUploadComplete(object sender, UploadCompleteEventArgs args)
        {
            _connections.Send(IpcSignalType.TransferComplete);
        }

        [EventSubscription("event://PelvaVio/ConnectionIdle")]
        private void OnConnectionIdle(object sender, ConnectionIdleEventArgs args)
        {
            // Idle events go to the broadcast's Idle method rather than being sent as a signal.
            _connections.Idle();
        }

        #endregion
    }
}
