/*
 * Binds one subscriber object to a handler method and fires it on demand. The subscriber is held
 * only through a weak reference, so the subscription does not keep it alive. Each fire builds a
 * delegate of the requested handler type for the method and passes it to EventUtils.BeginInvoke
 * with the sender and args. When the args carry a user context, delivery happens only to
 * subscribers whose own context matches it.
 */
using System;
using System.Reflection;
using PelvaVio.Core.Log;

namespace PelvaVio.Core.EventBroker
{
    class Subscription
    {
        public Subscription(object subscriber, MethodInfo methodInfo)
        {
            this.methodInfo = methodInfo;
            this.subscriber = new WeakReference(subscriber);
        }

        public object Subscriber
        {
            get { return subscriber.Target; }
        }

        public void Fire<T>(object sender, EventArgs e)
        {
            Fire(typeof(T), sender, e);
        }

        public void Fire(EventInfo info, object sender, EventArgs e)
        {
            Fire(info.EventHandlerType, sender, e);
        }

        private void Fire(Type type, object sender, EventArgs e)
        {
            // A collected subscriber yields null, and the fire is skipped without notice.
            object s = Subscriber;

            if (s != null)
            {
                IHaveUserContext networkingMessage = e as IHaveUserContext;
                IHaveUserContext receiver = s as IHaveUserContext;
                if (networkingMessage != null)
                { // The network message needs to know where its going and what for...
                    if (receiver == null) // Why are you registering a network context as a vanilla subscriber?
                    {
                        Logger.WarnFormat("Context event subscribed without a context on {0}", new object[] { s });
                        return;
                    }
                    IUserContext context = networkingMessage.Context;
                    IUserContext receiverContext = receiver.Context;
                    // If both contexts are null, the event goes through; otherwise both must be
                    // set and equal.
                    if (context != null || receiverContext != null)
                        if (context == null || receiverContext == null || !context.Equals(receiverContext))
                            return;      // Wrong user context for this subscriber
                }
                // The delegate type must match the signature of methodInfo, or CreateDelegate
                // throws.
                Delegate subscriberDelegate = Delegate.CreateDelegate(type, s, methodInfo);
                PelvaVio.Core.Status.EventUtils.BeginInvoke(subscriberDelegate, sender, e);
            }
        }

        private static readonly ILog Logger = LogManager.GetLogger();
        private MethodInfo methodInfo;
        private WeakReference subscriber;
    }
}
