/*
 * Blocks an RPC call until a sign-in in progress completes. Subscribing to ConnectionChanged in
 * the constructor lets OnNetworkChange turn each status into one of three manual-reset events.
 * Wait first passes the current connection state through the same handler, so a sign-in already
 * under way is seen. Dispose must follow to unsubscribe.
 */
using System;
using System.Threading;
using PelvaVio.Client.Common.Interfaces;
using PelvaVio.Client.Common.Interfaces.Events;
using PelvaVio.Core.EventBroker;

namespace PelvaVio.Client.Web.Implementation.RpcService
{
    class WaitForSignInComplete : IDisposable
    {
        private readonly ManualResetEvent _mreSigningIn;
        private readonly ManualResetEvent _mreSignedIn;
        private readonly ManualResetEvent _mreCanceled;

        public WaitForSignInComplete()
        {
            ServiceManager.Get<IEventBroker>().RegisterSubscriber(this);

            _mreSigningIn = new ManualResetEvent(false);
            _mreSignedIn = new ManualResetEvent(false);
            _mreCanceled = new ManualResetEvent(false);
        }

        public void Dispose()
        {
            ServiceManager.Get<IEventBroker>().UnregisterSubscriber(this);
        }

        [EventSubscription("event://PelvaVio/ConnectionChanged")]
        private void OnNetworkChange(object sender, ConnectionChangedEventArgs args)
        {
            // SignedIn sets both events, so the first wait in Wait also passes when sign-in
            // finished before Wait began. Every other status counts as cancellation.
            if (args.Data.SignInStatus == SignInStatus.SigningIn)
            {
                _mreSigningIn.Set();
            }
            else if (args.Data.SignInStatus == SignInStatus.SignedIn)
            {
                _mreSigningIn.Set();
                _mreSignedIn.Set();
            }
            else
            {
                _mreCanceled.Set();
            }
        }

        public void Wait()
        {
            OnNetworkChange(this, new ConnectionChangedEventArgs(ServiceManager.Get<IConnectionManager>().ConnectionDetails));
            // First stage: waits up to 10000 ms for sign-in to start. If the status stays at
            // anything other than SigningIn or SignedIn, this times out.
            if (!_mreSigningIn.WaitOne(10000, false))
            {
                throw new TimeoutException();
            }

            // The initial handler call may have set the cancel event from the status before
            // sign-in, so it is cleared before the second wait.
            _mreCanceled.Reset();
            // If the status is already SignedIn, or has moved to another status, Wait returns
            // without the second wait.
            if (ServiceManager.Get<IConnectionManager>().ConnectionDetails.SignInStatus == SignInStatus.SigningIn)
            {
                // Second stage: waits up to 2 * 60 * 1000 = 120000 ms for completion or
                // cancellation. A cancellation returns normally; only a timeout throws.
                if (WaitHandle.WaitAny(new[] {_mreCanceled, _mreSignedIn}, 2 * 60 * 1000, false) == WaitHandle.WaitTimeout)
                {
                    throw new TimeoutException();
                }
            }
        }
    }
}
