/*
 * Keeps a sign-in view in step with the connection state. The constructor registers on the event
 * broker and replays the current connection details at once, so the view shows the present status
 * before any ConnectionChanged event arrives. Each change passes network and sign-in status to
 * ISignIn.SetNetworkStatus and, when signed in, turns off the sign-up notification setting. SignIn
 * and InvalidateSession wrap connection-manager calls with event-handler signatures. Dispose
 * unregisters from the broker.
 */
using System;
using PelvaVio.Core.EventBroker;
using PelvaVio.Client.Common.Interfaces.Events;
using PelvaVio.Core.Log;
using PelvaVio.Core;
using PelvaVio.Client.BusinessObjects;

namespace PelvaVio.Client.Common.Interfaces
{
    public class SignInHandler : IDisposable
    {
        private static readonly ILog Logger = PelvaVio.Core.Log.LogManager.GetLogger();

        private ISignIn _signIn;

        public SignInHandler(ISignIn signIn)
        {
            _signIn = signIn;

            ServiceManager.Instance.Get<IEventBroker>().RegisterSubscriber(this);

            IConnectionManager smConnect = PelvaVio.ServiceManager.Instance.Get<IConnectionManager>();

            // The handler is called directly rather than through the broker, so only this instance
            // receives this initial status.
            OnConnectionChanged(this, new ConnectionChangedEventArgs(smConnect.ConnectionDetails));
        }

        [EventSubscription("event://PelvaVio/ConnectionChanged")]
        public void OnConnectionChanged(object sender, ConnectionChangedEventArgs args)
        {
            DispatchNetworkStatus(args.Data.NetworkStatus, args.Data.SignInStatus);
            TurnOfSignUpNotificationIfSignedIn(args.Data.SignInStatus);
        }

        private void TurnOfSignUpNotificationIfSignedIn(SignInStatus status)
        {
            // Only SignedIn turns the sign-up setting off; every other status leaves it unchanged.
            if (status == SignInStatus.SignedIn)
            {
                // Any failure creating Signup or writing the setting is ignored, so status
                // handling still completes.
                try
                {   
                    Signup su = Signup.New();
                    su.SetShowSignUpRegistry(false);
                }
                catch
                {}
            }
        }

        public void SignIn(object sender, EventArgs e)
        {
            IConnectionManager smConnect = PelvaVio.ServiceManager.Instance.Get<IConnectionManager>();

            try
            {
                // Cancellation is swallowed without reporting; any other exception goes to
                // ExceptionHandling.
                smConnect.SignIn();
            }
            catch (OperationCanceledException)
            {}
            catch (Exception exception)
            {
                ExceptionHandling.Instance.OnError(exception);
            }
        }

        public void InvalidateSession(object sender, EventArgs e)
        {
            IConnectionManager smConnect = PelvaVio.ServiceManager.Instance.Get<IConnectionManager>();

            try
            {
                // Error handling matches SignIn: cancellation is silent, and other exceptions are
                // reported.
                smConnect.InvalidateSession();
            }
            catch (OperationCanceledException)
            {}
            catch (Exception exception)
            {
                ExceptionHandling.Instance.OnError(exception);
            }
        }

        public void Dispose()
        {
            ServiceManager.Instance.Get<IEventBroker>().UnregisterSubscriber(this);
        }

        private void DispatchNetworkStatus(NetworkStatus status, SignInStatus signIn)
        {
            // Calls _signIn.SetNetworkStatus with the network and sign-in status through
            // EventUtils, using the synchronous invoke type.
            PelvaVio.Core.Status.EventUtils.BeginInvoke("event://PelvaVio/ConnectionChanged", PelvaVio.Core.Status.EventUtils.ControlInvokeType.SynchronousInvoke, new SetNetworkStatusDelegate(_signIn.SetNetworkStatus),
                                                      new object[] { status, signIn });
        }
    }
}
