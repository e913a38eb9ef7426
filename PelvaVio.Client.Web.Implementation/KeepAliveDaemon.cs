/*
 * Pings the web service with a GetToken call every ten minutes on its own thread. The thread
 * starts as soon as the singleton is constructed and is stopped by the exit request event.
 */
using System;
using System.Threading;
using PelvaVio.Client.Common.Interfaces;
using PelvaVio.Client.Common.Interfaces.Events;
using PelvaVio.Core;
using PelvaVio.Core.EventBroker;
using PelvaVio.Core.Log;
using BelnoRen;

namespace PelvaVio.Client.Web.Implementation
{
    [ServiceImplementation(ServiceLocation.InProc, ServiceConfiguration.Singleton, typeof(KeepAliveDaemon))]
    public class KeepAliveDaemon
    {
        private const int IntervalMilliseconds = 600000; //10 minutes.

        private static readonly ILog Logger = LogManager.GetLogger();
        private readonly Thread _thread;

        public KeepAliveDaemon()
        {
            // Registers with the event broker so OnExitRequest receives the exit event.
            ServiceManager.Instance.Get<IEventBroker>().RegisterSubscriber(this);
            _thread = new Thread(PeriodicPing);
            _thread.Start();
        }

        public void PeriodicPing()
        {
            while (true)
            {
                // The sleep comes first, so the first ping happens ten minutes after start.
                Thread.Sleep(IntervalMilliseconds);

                try
                {
                    // This blocks until the call completes, because InvokeWebMethod waits for the
                    // result.
                    ServiceManager.Get<IConnectionManager>().InvokeWebMethod("GetToken");
                }
                catch (InvalidUsernameOrPassword e)
                {
                    // A rejected account publishes an invalidate-session event; any other error is
                    // only logged, and the loop continues.
                    Logger.Error(e);
                    InvalidateSessionEventArgs.Publish();
                }
                catch (Exception e)
                {
                    Logger.Error(e);
                }
            }
        }

        [EventSubscription("event://PelvaVio/ExitRequest")]
        public void OnExitRequest(object sender, ExitRequestEventArgs exitArgs)
        {
            // The thread is not marked as background, so the exit event aborts it here.
            _thread.Abort();
        }
    }
}
