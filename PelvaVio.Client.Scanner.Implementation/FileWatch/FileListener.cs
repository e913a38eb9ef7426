/*
 * Listens for three system-wide named events and a shutdown signal on a single queued worker. When
 * the second event ("Inbox") fires it publishes a request to view the inbox, and the other two are
 * only logged. The constructor registers the listener as an event publisher and defers Run until
 * the loader reports LoadComplete. If Run throws, the handler logs the error, waits five seconds
 * and queues Run again, so the wait loop restarts until the queue shuts down.
 */
using System;
using System.IO;
using System.Threading;
using BelnoRen;
using BelnoRen.Client;
using PelvaVio.Client.BusinessObjects;
using PelvaVio.Client.Common.Interfaces.Events;
using PelvaVio.Client.Common.Interfaces;
using PelvaVio.Client.Scanner.Implementation.FileWatch;
using PelvaVio.Client.Scanner.Interfaces;
using PelvaVio.Core;
using PelvaVio.Core.EventBroker;
using PelvaVio.Core.Log;
using PelvaVio.Core.Queues;
using PelvaVio.Core.Services;

namespace PelvaVio.Client.Scanner.Implementation.FileWatch
{
    [ServiceImplementation(ServiceLocation.All, ServiceConfiguration.Singleton, typeof (FileListener))]
    internal class FileListener : BasePCQueue
    {
        private static ILog Logger = LogManager.GetLogger();

        public FileListener()
            : base( 1, 1 )
        {
            ServiceManager.Instance.Get<IEventBroker>().RegisterPublisher(this);
            // Run is not queued here but only after loading completes, so no inbox request is
            // published before the rest of the client is loaded.
            Loader.Instance.LoadComplete += Enqueue_Run;
        }

        private void Enqueue_Run(object sender, EventArgs e)
        {
            _queue.Enqueue(Run);
        }

        /// <summary>
        /// Restart path: the five-second sleep spaces out retries, and a QueueShutdownException
        /// means the queue is closing, so no further restart is attempted.
        /// </summary>
        protected override void OnUnhandledException(object sender, Exception e)
        {
            Logger.Error(e.Message, e);
            Thread.Sleep(5000);
            try
            {
                Enqueue_Run(this, new EventArgs());
            }
            catch (QueueShutdownException)
            {
                // hey, we tried...really
            }
        }

        private void Run(IShutdownState shutdown)
        {
            Thread.Sleep(1000);

            bool scanCreated;
            bool inboxCreated;
            bool attachCreated;
            // Named events are shared across processes; createdNew is false when another process
            // already holds an event with that name.
            using (EventWaitHandle scanSignal = new EventWaitHandle(false, EventResetMode.AutoReset, "PelvaVio.Client.ScanReceived", out scanCreated))
            using (EventWaitHandle inboxSignal = new EventWaitHandle(false, EventResetMode.AutoReset, "PelvaVio.Client.Inbox", out inboxCreated))
            using (EventWaitHandle attachSignal = new EventWaitHandle(false, EventResetMode.AutoReset, "PelvaVio.Client.AttachInbox", out attachCreated))
            {
                // Each event that already existed is set once, so the loop handles it immediately;
                // for the inbox event that means one view-inbox request right after startup.
                if (!scanCreated)
                    scanSignal.Set();
                if (!inboxCreated)
                    inboxSignal.Set();
                if (!attachCreated)
                    attachSignal.Set();

                var lastDetected = Path.Combine(ClientConstants.GetScanDirectory, "LastScannedItem.txt");

                // The order of this array is the meaning of WaitAny's result: 0 scan, 1 inbox, 2
                // attach, 3 shutdown.
                WaitHandle[] array = {scanSignal, inboxSignal, attachSignal, shutdown.ShutdownSignal};
                
                 // WaitAny returns the lowest signalled index, and the loop ends as soon as it
                 // returns 3, so shutdown wins over an event signalled at the same moment.
                 for (int index = WaitHandle.WaitAny(array); index != 3; index = WaitHandle.WaitAny(array))
                {   
                    switch(index) {
                        case 0: { Logger.Error("Received PelvaVio.Client.ScanReceived and ignored."); continue; }
                        case 1: { RequestViewInboxEventArgs.Publish(GetType()); continue; }
                        case 2: { Logger.Error("Received PelvaVio.Client.AttachInbox and ignored.");  continue;}
                    }
                }
            }
        }
    }
}
