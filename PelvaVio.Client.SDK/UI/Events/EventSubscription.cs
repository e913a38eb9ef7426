/*
 * The handle returned by a subscription. Unsubscribe and the explicit Dispose both call the
 * subclass's Remove, so a using block ends the subscription.
 */
using System;

namespace PelvaVio.Client.SDK.UI.Events
{
    public abstract class EventSubscription : IDisposable
    {
        protected readonly EventContext Context;
        protected EventSubscription(EventContext ctx)
        {
            Context = ctx;
        }

        public void Unsubscribe()
        {
            Remove();
        }

        protected abstract void Remove();

        void IDisposable.Dispose()
        {
            Unsubscribe();
        }
    }
}
