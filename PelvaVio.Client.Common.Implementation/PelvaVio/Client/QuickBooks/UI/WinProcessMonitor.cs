/*
 * Watches for running processes with one fixed name by polling on a background thread, and
 * publishes a broker event when one appears or disappears. The loader's LoadComplete event
 * registers this publisher and starts the thread. Its UnloadStarted event unregisters it and stops
 * the thread. Each poll does a mark-and-sweep over ProcessList. Unmarked entries are reported
 * closed and removed. Unknown processes that have a main window are reported new and added. Every
 * change to ProcessList happens on the polling thread.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using PelvaVio.Client.Common.Interfaces;
using PelvaVio.Client.Common.Interfaces.Events;
using PelvaVio.Core;
using PelvaVio.Core.EventBroker;
using PelvaVio.Core.Log;

namespace PelvaVio.Client.QuickBooks.UI
{
    [ServiceImplementation(ServiceLocation.Internal, ServiceConfiguration.ClientAndServer, typeof(WinProcessMonitor))]
    internal class WinProcessMonitor
    {
        private static ILog Logger = LogManager.GetLogger();

        /// <summary>
        /// Known processes keyed by process id. It is only read and changed by PollProcessList and
        /// the two private On methods it calls, so it needs no lock.
        /// </summary>
        private readonly Dictionary<int, KnownProcessEventArgs> ProcessList;

        /// <summary>
        /// Set by Instance_UnloadStarted. Because PollProcessList waits on this event between
        /// polls, setting it ends the loop and also cuts short any wait in progress.
        /// </summary>
        private readonly ManualResetEvent _shutdown = new ManualResetEvent(false);
        private readonly Thread _worker;

        public WinProcessMonitor()
        {
            ProcessList = new Dictionary<int, KnownProcessEventArgs>();
            Loader.Instance.LoadComplete += Instance_LoadComplete;
            Loader.Instance.UnloadStarted += Instance_UnloadStarted;

            // Created here but only started on LoadComplete, after the publisher has been
            // registered, so no event is raised before the broker knows this instance.
            _worker = new Thread(PollProcessList);
            _worker.Name = "PollProcessList";
            _worker.IsBackground = true;          //  auto end the thread if we get killed
            _worker.SetApartmentState(ApartmentState.STA);
        }

        void Instance_LoadComplete(object sender, EventArgs e)
        {
            ServiceManager.Get<IEventBroker>().RegisterPublisher(this);
            _worker.Start();
        }

        void Instance_UnloadStarted(object sender, EventArgs e)
        {
            ServiceManager.Get<IEventBroker>().UnregisterPublisher(this);
            _shutdown.Set();
            // Gives a poll in progress up to one minute to notice the signal and return, and only
            // then falls back to Abort.
            if (!_worker.Join(TimeSpan.FromMinutes(1)))
            {
                _worker.Abort();
            }
        }

        private void PollProcessList()
        {
            // WaitOne(2500) returns false after 2.5 seconds without a signal, so a poll runs every
            // 2.5 seconds, the first one after the first wait. It returns true once _shutdown is
            // set, which ends the loop.
            while (!_shutdown.WaitOne(2500))
            {
                try
                {
                    // Clears every mark. The loop below sets it again for each process still
                    // found, and whatever stays cleared is treated as closed.
                    foreach (var kp in ProcessList.Values)
                    {
                        kp.StillRunning = false;
                    }

                    foreach (var process in Process.GetProcessesByName("QBW32"))
                    {
                        try
                        {
                            // Processes with no main window are skipped. If a known process's
                            // handle drops to zero, it stays unmarked, is reported closed, and is
                            // reported new again once it has a window.
                            if (string.IsNullOrEmpty(process.ProcessName) || process.MainWindowHandle == IntPtr.Zero)
                                continue;
                            KnownProcessEventArgs known;
                            if (!ProcessList.TryGetValue(process.Id, out known))
                                OnNewProcess(known = new KnownProcessEventArgs(process), process);
                            known.StillRunning = true;
                        }
                        catch (Exception ex)
                        {
                            Logger.Error(ex);
                        }
                    }

                    // Iterates over a copy because OnProcessClosed removes entries from
                    // ProcessList.
                    foreach (var kp in new List<KnownProcessEventArgs>(ProcessList.Values))
                    {
                        if (!kp.StillRunning)
                            OnProcessClosed(kp);
                    }
                }
                catch (Exception ex)
                {
                    Logger.Error(ex);
                }
            }
        }

        [EventPublication("event://PelvaVio/ProcessFoundEvent", true)]
        public event EventHandler<ProcessEventArgs> NewProcessFound;

        private void OnNewProcess(KnownProcessEventArgs known, Process proc)
        {
            try
            {
                var handler = NewProcessFound;
                if (handler != null)
                    handler(this, known);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
            finally
            {
                // Adding in finally records the process even if a subscriber throws, so the same
                // process is not announced again on the next poll. TryGetValue in the caller keeps
                // Add from seeing a duplicate id.
                ProcessList.Add(known.ProcessId, known);
            }
        }

        private class KnownProcessEventArgs : ProcessEventArgs
        {

            /// <summary>
            /// Name and window handle are each read in their own try. A process that exits or
            /// refuses access mid-read still yields an entry, with the field that failed left unset
            /// by this constructor.
            /// </summary>
            public KnownProcessEventArgs(Process p)
                : base(p.Id, string.Empty, IntPtr.Zero)
            {
                try
                {
                    _name = p.ProcessName;
                }
                catch
                {
                }
                try
                {
                    _hwnd = p.MainWindowHandle;
                }
                catch
                {
                }
            }

            public bool StillRunning
            {
                get { return _running; }
                set { _running = value; }
            }
        }

        [EventPublication("event://PelvaVio/ProcessClosedEvent", true)]
        public event EventHandler<ProcessEventArgs> ProcessClosed;

        private void OnProcessClosed(KnownProcessEventArgs process)
        {
            try
            {
                var handler = ProcessClosed;
                if (handler != null)
                    handler(this, process);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
            finally
            {
                // Removing in finally drops the entry even when a handler throws, so a closed
                // process is reported only once.
                ProcessList.Remove(process.ProcessId);
            }
        }
    }
}
