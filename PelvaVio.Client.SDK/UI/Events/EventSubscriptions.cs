/*
 * Holds the handlers for one event argument type as weak references, so this list alone does not
 * keep a handler delegate, or its target, alive. Removing and firing both prune entries whose
 * delegates have been collected. Fire copies the live handlers under the lock and invokes them
 * after releasing it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using PelvaVio.Core.Log;

namespace PelvaVio.Client.SDK.UI.Events
{
    /// <summary>
    /// This non-generic base lets EventContext store the lists for different argument types in one
    /// dictionary.
    /// </summary>
    class EventSubscriptions { }

    internal class EventSubscriptions<T> : EventSubscriptions where T : EventArgs
    {
        private static readonly ILog Logger = LogManager.GetLogger();
        private readonly List<WeakReference<EventHandler<T>>> _listeners;

        public EventSubscriptions()
        {
            _listeners = new List<WeakReference<EventHandler<T>>>();
        }

        public event EventHandler<T> Listeners
        {
            add
            {
                // Null handlers are ignored on both add and remove.
                if (value == null) return;
                lock (_listeners)
                {
                    _listeners.Add(new WeakReference<EventHandler<T>>(value));
                }
            }
            remove
            {
                if (value == null) return;
                lock (_listeners)
                {
                    // Walks backwards so that RemoveAt never shifts entries not yet visited. Every
                    // entry equal to the value is dropped, so a delegate added twice is removed in
                    // one call, and dead entries are dropped along the way.
                    for (var i = _listeners.Count - 1; i >= 0; i--)
                    {
                        EventHandler<T> itor;
                        if (!_listeners[i].TryGetTarget(out itor) || itor.Equals(value))
                        {
                            _listeners.RemoveAt(i);
                        }
                    }
                }
            }
        }

        public void Fire(object sender, T args, EventHandler<ErrorEventArgs> onError)
        {
            var actives = new List<EventHandler<T>>();
            lock(_listeners)
            {
                // The backward walk makes handlers fire newest first: after adding A then B,
                // actives holds B, A.
                for (var i =_listeners.Count -1 ;i>=0;i--)
                {
                    EventHandler<T> itor;
                    if(!_listeners[i].TryGetTarget(out itor))
                    {
                        _listeners.RemoveAt(i);
                        continue;
                    }
                    actives.Add(itor);
                }
            }
            Logger.DebugFormat("Firing event {0} for {1} listener(s).", typeof (T), actives.Count);
            foreach (var t in actives)
            {
                try
                {
                    // ThreadAbortException is rethrown and cancellation is silently ignored. Any
                    // other exception is logged and passed to onError, and the remaining handlers
                    // still run.
                    t(sender, args);
                }
                catch (ThreadAbortException)
                {
                    throw;
                }
                catch (OperationCanceledException)
                {
                }
                catch (Exception ex)
                {
                    Logger.Error(ex);
                    // The sender given to onError is this list, not the original sender.
                    if (onError != null)
                        onError(this, new ErrorEventArgs(ex));
                }
            }
        }
    }
}
