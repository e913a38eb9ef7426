/*
 * Asks subscribers for the current user context: Publish sends a private instance through the
 * broker, a handler sets CurrentContext, and Publish reads the answer back once the broker call
 * returns.
 */
using System;
using PelvaVio.Core.EventBroker;

namespace PelvaVio.Client.Common.Interfaces.Events
{
    public class RequestCurrentContextEventArgs : EventArgs
    {
        // the event's topic
        public const string EventTopic = "event://PelvaVio/RequestCurrentContext";

        private bool _handled;

        private IUserContext _context;

        private RequestCurrentContextEventArgs()
        {}

        public IUserContext CurrentContext
        {
            set { _context = value; _handled = _context != null; }
        }

        public static bool Publish(out IUserContext ctx)
        {
            ctx = null;
            RequestCurrentContextEventArgs me = new RequestCurrentContextEventArgs();
            IEventBroker broker = PelvaVio.ServiceManager.Instance.Get<IEventBroker > ();
            broker.Publish<EventHandler<RequestCurrentContextEventArgs>>(EventTopic, null, me);
            // Only a non-null context from the last setter counts, because setting null clears the
            // handled flag. With no handler or only null answers, ctx stays null and the result is
            // false.
            if (me._handled) ctx = me._context;
            return me._handled;
        }

    }
}
