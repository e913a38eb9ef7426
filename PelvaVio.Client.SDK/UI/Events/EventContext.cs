/*
 * Routes events by their argument type. Each EventArgs type gets its own subscription list,
 * created on first use. Subscribe returns a handle that removes the handler when it is
 * unsubscribed or disposed. Fire delivers to every live handler of that type, and by default
 * reports handler exceptions by firing an ErrorEventArgs event on the same context.
 */
using System;
using System.Collections.Generic;
using System.IO;
using PelvaVio.Core.Log;

namespace PelvaVio.Client.SDK.UI.Events
{
    public class EventContext
    {
        private static readonly ILog Logger = LogManager.GetLogger();
        private readonly Dictionary<Type, EventSubscriptions> _events;

        /// <summary>
        /// Clears _handler after removing it, so a second Unsubscribe or Dispose does nothing.
        /// </summary>
        private class EventSubscription<T> : EventSubscription
            where T : EventArgs
        {
            private EventHandler<T> _handler;
            public EventSubscription(EventContext ctx, EventHandler<T> h) : base(ctx)
            {
                _handler = h;
            }
            protected override void Remove()
            {
                if (_handler != null)
                {
                    Context.Unsubscribe(_handler);
                    _handler = null;
                }
            }
        }

        public static readonly EventContext Global = new EventContext();

        public EventContext()
        {
            _events = new Dictionary<Type, EventSubscriptions>();
        }

        /// <summary>
        /// The list holds handlers only weakly. The returned subscription keeps the delegate alive,
        /// so the caller should keep that subscription.
        /// </summary>
        public EventSubscription Subscribe<T>(EventHandler<T> myDelegate) where T : EventArgs
        {
            ByEvent<T>().Listeners += myDelegate;
            return new EventSubscription<T>(this, myDelegate);
        }

        private void Unsubscribe<T>(EventHandler<T> myDelegate) where T : EventArgs
        {
            ByEvent<T>().Listeners -= myDelegate;
        }

        public void Fire<T>(object sender, T eventArgs) where T : EventArgs
        {
            ByEvent<T>().Fire(sender, eventArgs, OnError);
        }

        public void Fire<T>(object sender, T eventArgs, EventHandler<ErrorEventArgs> onError) where T : EventArgs
        {
            ByEvent<T>().Fire(sender, eventArgs, onError);
        }

        /// <summary>
        /// Passes a null error handler, so an exception thrown by an ErrorEventArgs handler is only
        /// logged and never re-reported in a loop.
        /// </summary>
        private void OnError(object sender, ErrorEventArgs e)
        {
            try
            {
                Fire(sender, e, null);
            }
            catch (Exception ex)
            {
                Logger.Warn(ex);
            }
        }

        /// <summary>
        /// The lock covers both lookup and insert, so concurrent first use creates one list per
        /// type. The cast holds because the key typeof(T) is only ever paired with
        /// EventSubscriptions&lt;T&gt;.
        /// </summary>
        private EventSubscriptions<T> ByEvent<T>() where T : EventArgs
        {
            EventSubscriptions es;
            lock (_events)
            {
                if (!_events.TryGetValue(typeof(T), out es))
                    _events.Add(typeof(T), es = new EventSubscriptions<T>());
            }
            return (EventSubscriptions<T>)es;
        }
    }
}
