/*
 * Keeps a set of listener ids, stores them as user properties under one storage path, and signals
 * each listener through named events "{id}.{signal}". The constructor loads the stored ids. Add
 * and Remove change the in-memory set and the store together, and Send fires one event per
 * listener. Idle prunes listeners whose "{id}.LOCK" mutex shows that no monitor holds it.
 * Disposing sends ServerExit to every listener.
 */
using System;
using System.Collections.Generic;
using PelvaVio.Core.Configuration;

namespace PelvaVio.Client.Communications.IpcSignals
{
    public class IpcSignalBroadcast : IDisposable
    {
        private static readonly string STORAGE_PATH = "IpcBroadcast";
        private static readonly TimeSpan PRUNE_INTERVAL = new TimeSpan(1, 0, 0);

        /// <summary>
        /// Only the keys matter, so this works as a set. It is also the lock object for every
        /// access.
        /// </summary>
        private readonly Dictionary<string, bool> _listeners;
        private DateTime _lastPrunning;

        public IpcSignalBroadcast()
        {
            _lastPrunning = DateTime.Now;
            _listeners = new Dictionary<string, bool>();
            
            foreach (IPropertyItem item in Config.GetUserProperties(STORAGE_PATH).Items)
            {
                _listeners.Add(item.Name, true);
            }
        }

        public void Dispose()
        {
            Send(IpcSignalType.ServerExit);
        }

        private IConfigurationManager Config
        {
            get { return ServiceManager.Get<IConfigurationManager>(); }
        }

        private IEnumerable<string> SafeList
        {
            get
            {
                lock (_listeners)
                {
                    // A copy is taken under the lock so Send and Idle can iterate while Add or
                    // Remove change the dictionary, including Idle's own Remove calls.
                    return new List<string>(_listeners.Keys);
                }
            }
        }

        public void Add(string id)
        {
            lock (_listeners) { _listeners[id] = true; }

            Config.SetUserProperty(STORAGE_PATH, new PropertyItem(id, string.Empty));
        }

        public void Remove(string id)
        {
            lock (_listeners) { _listeners.Remove(id); }

            Config.DeleteUserItem(STORAGE_PATH, id);
        }

        public void Send(IpcSignalType message)
        {
            Send(SafeList, message);
        }

        internal static void Send(IEnumerable<string> targets, IpcSignalType message)
        {
            foreach (string id in targets)
            {
                // For example, id "abc" and ServerExit give "abc.ServerExit", the name a monitor
                // whose instance key is "abc" waits on.
                string name = string.Format("{0}.{1}", id, message);
                using (var handle = new System.Threading.EventWaitHandle(false,
                    System.Threading.EventResetMode.ManualReset, name))
                {
                    handle.Set();
                }
            }
        }

        public void Idle()
        {
            DateTime now = DateTime.Now;
            // Pruning runs at most once per hour; between those times the call does nothing.
            if ((now - _lastPrunning) > PRUNE_INTERVAL)
            {
                _lastPrunning = now;

                bool orphaned, created;
                foreach (string id in SafeList)
                {
                    orphaned = true;
                    using (
                        var mutex = new System.Threading.Mutex(false, string.Format("{0}.LOCK", id), out created))
                    {
                        try
                        {
                            // A freshly created mutex means no other process had it open, so the
                            // listener stays orphaned. Otherwise, getting the mutex without
                            // waiting means no live owner holds it.
                            if (!created)
                            {
                                if (orphaned = mutex.WaitOne(0, false))
                                    mutex.ReleaseMutex();
                            }
                        }
                        catch (System.Threading.AbandonedMutexException)
                        {
                            // An abandoned mutex is acquired when this exception is thrown, so it
                            // is released and the listener is treated as orphaned.
                            mutex.ReleaseMutex();
                            orphaned = true;
                        }
                    }
                    if (orphaned)
                        Remove(id);
                }
            }
        }
    }
}
