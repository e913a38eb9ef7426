/*
 * Turns named operating-system events into broker events on a background thread, which starts only
 * once the loader raises LoadComplete. Run fetches the home view once, then waits on a stop signal
 * and two named events and publishes a request for each signal. Dispose unsubscribes and stops the
 * thread.
 */
using PelvaVio.Client.Common.Interfaces;
using PelvaVio.Client.Common.Interfaces.Events;
using PelvaVio.Core.Log;
using PelvaVio.Core.EventBroker;
using PelvaVio.Core.Services;

using System;
using System.Threading;

namespace PelvaVio.Client.Common.UI.Taskpad {
    [PelvaVio.ServiceImplementation(ServiceLocation.Local, ServiceConfiguration.Instantiate | ServiceConfiguration.Manual, typeof(RequestBelnoRenHomeHandler))]
    class RequestBelnoRenHomeHandler : IDisposable {
        static readonly ILog Logger = LogManager.GetLogger();
        private readonly ManualResetEvent _stop;
        private readonly System.Threading.Thread _waitForSignal;

        public RequestBelnoRenHomeHandler() {
            ServiceManager.Get<IEventBroker>().RegisterSubscriber(this);

            _stop = new ManualResetEvent(false);
            _waitForSignal = new Thread(Run) { IsBackground = true, };
            _waitForSignal.SetApartmentState(ApartmentState.MTA);
            PelvaVio.Core.Loader.Instance.LoadComplete += delegate(object sender, EventArgs args) {
                _waitForSignal.Start();
            };
        }

        public void Dispose() {
            ServiceManager.Get<IEventBroker>().UnregisterSubscriber(this);
            // The stop signal must be set before Join, because Run's loop ends only when the stop
            // handle is signalled.
            _stop.Set();
            _waitForSignal.Join();
        }
        
        private void Run() {
            try {
                // Refresh the data once.
                TaskpadHomeView.Fetch(true);
            } catch { }
            // Both handles are named, so any process opening the same name can signal them. The
            // show-view handle is manual-reset and stays signalled until it is reset below, while
            // the home handle resets itself after each wake.
            var pageForceRefresh = new EventWaitHandle(false, EventResetMode.ManualReset, "event://PelvaVio/ShowClientViewEvent");
            var eventWaitHandle = new System.Threading.EventWaitHandle(false, EventResetMode.AutoReset, "event://PelvaVio/BelnoRenHome");
            var handles = new WaitHandle[]{ _stop, eventWaitHandle, pageForceRefresh, };
            int which;
            // WaitAny returns the lowest signalled index, so a set stop signal (index 0) wins over
            // the others and ends the loop. After twelve quiet hours it returns
            // WaitHandle.WaitTimeout (258), which matches no case and simply restarts the wait.
            while ((which = System.Threading.EventWaitHandle.WaitAny(handles, TimeSpan.FromHours(12), false)) != 0) {
                try {
                    switch (which) {
                        case 1: {
                                RequestBelnoRenHomeEventArgs.Publish(new object());
                                break;
                            }
                        case 2: {
                            // The manual-reset handle has to be reset in the finally block;
                            // otherwise WaitAny would return 2 again at once and loop without
                            // pause.
                            try {
                                var status = PelvaVio.ServiceManager.Get<PelvaVio.Client.Common.Interfaces.IConnectionManager>().ConnectionDetails;
                                // A connected client that is not signed in is also asked to sign
                                // in before the view is shown.
                                if (status.NetworkStatus == PelvaVio.Client.Common.Interfaces.NetworkStatus.Connected && status.SignInStatus == PelvaVio.Client.Common.Interfaces.SignInStatus.NotSignedIn) {
                                    RequestSignInEventArgs.Publish();
                                }
                                ShowClientViewEventArgs.Publish(new object());
                            }
                            finally {pageForceRefresh.Reset();}
                                break; }
                    }
                } catch (Exception err) {
                    Logger.Error(err);
                }
            }
            eventWaitHandle.Close();
            pageForceRefresh.Close();
        }

        [EventSubscription("event://PelvaVio/BelnoRenHome")]
        private void OnShowHome(object sender, RequestBelnoRenHomeEventArgs e) {
            try {
                new BelnoRenHomeDlg.Context().Spawn();
            } catch (Exception err) {
                Logger.Warn(err);
            }
        }
    }
}
