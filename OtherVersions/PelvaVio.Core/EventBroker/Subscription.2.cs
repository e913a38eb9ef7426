#region Using Directives

using System;
using System.Reflection;
using System.Windows.Forms;
using PelvaVio.Core.Log;

using PelvaVio.Core.Status;

#endregion

namespace PelvaVio.Core.EventBroker
{
    #region Subscription

    /// <summary>
    /// Class used to declare each Subscription we make to an EventTopic we are listening to. 
    /// No need to do custom event handling since these are handled by the Event functions.
    /// </summary>
    class Subscription
    {
        #region Subscription.Data

        /// <summary>
        /// The Method that is called (function)
        /// </summary>
        private MethodInfo methodInfo;

        /// <summary>
        /// For normal functions, this is the subscribing object, 
        /// but not so for static methods.
        /// </summary>
        private WeakReference subscriber;

        #endregion

        #region Subscription.Constructors

        /// <summary>
        /// SubScription initialization, a special interface 
        /// for an EventDispatcher to listen to an EventTopic.
        /// </summary>
        /// <param name="subscriber">The object set to subscribe.</param>
        /// <param name="methodInfo">Describes a Method call to do.</param>
        public Subscription(object subscriber, MethodInfo methodInfo)
        {
            this.methodInfo = methodInfo;
            // The subscriber is held weakly, so a subscription does not keep its object alive.
            // Once that object is collected, Fire does nothing.
            this.subscriber = new WeakReference(subscriber);
        }

        #endregion

        #region Subscription.Properties
        private static readonly ILog Logger = LogManager.GetLogger();

        /// <summary>
        /// Gets the current subscribing Object.
        /// </summary>
        public Object Subscriber
        {
            get { return subscriber.Target; }
        }

        #endregion

        #region Subscription.Methods

        /// <summary>
        /// Fires off an Event FOR this Subscription with a delegate type.
        /// </summary>
        /// <param name="sender">Object to notify of Event.</param>
        /// <param name="e">Event to be fired of.</param>
        /// <typeparam name="T">Delegate type of the handler.</typeparam>
        public void Fire<T>(object sender, EventArgs e)
        {
            Fire(typeof (T), sender, e);
        }

        /// <summary>
        ///  Fires off an Event FOR this Subscription with EventInfo.
        /// </summary>
        /// <param name="info">Info about event.</param>
        /// <param name="sender">Object to notify of Event.</param>
        /// <param name="e">Event to be fired of.</param>
        public void Fire(EventInfo info, object sender, EventArgs e)
        {
            Fire(info.EventHandlerType, sender, e);
        }

        private void Fire(Type type, object sender, EventArgs e)
        {
            // The weak target is read once into a local so it cannot be collected between the null
            // check and the delegate creation.
            object d = Subscriber;
            if (d != null)
            {
                IHaveUserContext ctxEvt = e as IHaveUserContext;
                IHaveUserContext ctxSub = d as IHaveUserContext;

                if (ctxEvt != null)
                {
                    // An event that carries a user context is never delivered to a subscriber that
                    // cannot state a user context.
                    if (ctxSub == null)
                    {
                        Logger.WarnFormat("Context event subscribed without a context on {0}", d);
                        return;
                    }

                    IUserContext evtContext = ctxEvt.Context;
                    IUserContext subContext = ctxSub.Context;

                    // If both contexts are null, the event is delivered. If exactly one is null,
                    // or the two differ, the event is dropped, so a subscriber only gets events
                    // for its own user.
                    if (evtContext != null || subContext != null)
                    {
                        if (evtContext == null || subContext == null)
                        {
                            return;
                        }
                        else if (!evtContext.Equals(subContext))
                        {
                            return;
                        }
                    }
                }

                // The delegate is bound to the strong local reference, and the handler is queued
                // through BeginInvoke instead of being called inline.
                Delegate dlg = Delegate.CreateDelegate(type, d, methodInfo);
                EventUtils.BeginInvoke(dlg, sender, e);
            }
        }




        #endregion
    }

    #endregion
}
