/*
 * A client-local singleton that queues application events and publishes them on a background
 * worker. The constructor creates the queue and subscribes to the event broker. The worker pool is
 * created only when startup completes, so events queued before then wait in the queue. Dispose
 * unsubscribes and then stops the pool.
 */
using System;
using PelvaVio.Client.Common.Interfaces.Events;
using PelvaVio.Client.ContextManagement.Interfaces;
using PelvaVio.Core;
using PelvaVio.Core.EventBroker;
using PelvaVio.Core.Log;
using PelvaVio.Core.Queues;

namespace PelvaVio.Client.ContextManagement.Implementation {
    [ServiceImplementation(ServiceLocation.ClientLocal, ServiceConfiguration.Singleton, typeof(IInformDispatcher), Priority = ServiceLoadPriority.Low)]
    public class InformDispatcher : IInformDispatcher, IDisposable {
        static readonly ILog Logger = LogManager.GetLogger();

        private ProducerConsumer _queue;
        private PCThreadPool _pool;
        object _lock = new object();

        InformDispatcher() {
            _queue = new ProducerConsumer("InformDispatcher");
            ServiceManager.Instance.Get<IEventBroker>().RegisterSubscriber(this);
        }

        [EventSubscription("event://PelvaVio/StartComplete")]
        public void OnStartupComplete(object sender, StartupCompleteEventArgs args) {
            if (null == _queue) return;
            if (null == _queue) return;

            lock (_lock) {
                // Uses one consumer thread, so queued commands run one at a time. Unhandled errors
                // go to the global exception handler.
                _pool = new PCThreadPool(_queue, 1, new PCThreadPool.OnUnhandledException(OnUnhandledException), null);
                _pool.Silent = true;
            }
        }

        private void OnUnhandledException(object sender, Exception e) {
            ExceptionHandling.Instance.OnError(e);
        }

        #region IDisposable Members

        public void Dispose() {
            ServiceManager.Instance.Get<IEventBroker>().UnregisterSubscriber(this);

            if (null != _queue) {
                _queue = null;
            }

            if (null != _pool) {
                _pool.Shutdown(false);
                // Asks for a graceful shutdown and waits up to 30 seconds. If the pool has not
                // finished by then, it forces shutdown and waits with no limit.
                if (!_pool.Join(new TimeSpan(0,0,30))) {
                    _pool.Shutdown(true);
                    _pool.Join();
                }
            }
        }

        #endregion

        #region IInformDispatcher Members

        public void InformApplicationEvent(HostInfo host, IApplicationEvent evnt) {
            lock (_lock) {
                // Each event is wrapped in a ProcessEvent command that the pool's worker runs.
                _queue.Enqueue(new ProcessEvent(host, evnt));
            }
        }

        #endregion
    }
}
