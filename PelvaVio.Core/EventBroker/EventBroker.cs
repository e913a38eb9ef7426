using System;
using System.Reflection;
using System.Threading;
using System.Collections.Generic;
using PelvaVio.Core.Log;
using Resources = PelvaVio.Core.EventBroker.Resources;

namespace PelvaVio.Core.EventBroker
{
    /// <summary>
    /// An event broker that uses .NET events.
    /// </summary>
    [ServiceImplementation(ServiceLocation.Client | ServiceLocation.Server, ServiceConfiguration.Any, typeof(IEventBroker), Priority = ServiceLoadPriority.High)]
    internal class EventBroker : IEventBroker
    {
        /// <summary>
        /// Topic names are matched without case, so subscribers and publishers that differ only in
        /// case share one topic.
        /// </summary>
        private Dictionary<string, EventTopic> topics = new Dictionary<string, EventTopic>(StringComparer.InvariantCultureIgnoreCase);
        private object _lock = new object();
        /// <summary>
        /// Non-public instance methods are included, so private handler methods can carry
        /// EventSubscription.
        /// </summary>
        private static readonly BindingFlags BINDING_SET = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.InvokeMethod;
        private static EventBroker instance = new EventBroker();

        /// <summary>
        /// Register a instantiated object as a publisher.
        /// Use EventPublish attribute to publish events.
        /// </summary>
        /// <param name="publisher">The publisher.</param>
        public void RegisterPublisher(object publisher)
        {
            if (publisher == null) throw new ArgumentNullException();
            
            // Only public events are searched, so a non-public event with EventPublication is
            // ignored.
            foreach (EventInfo info in publisher.GetType().GetEvents())
            {
                object[] attrs = info.GetCustomAttributes(typeof(EventPublication), false);
                foreach (EventPublication publication in attrs)
                {
                    // The publication subscribes to the event at once, so any raise from then on
                    // reaches the topic.
                    GetTopic(publication.Topic).AddPublisher(publisher, info, publication.Silent);
                }
            }
        }

        /// <summary>
        /// Registers a instantiated object as a subscriber.
        /// Use EventSubscription attribute to subscribe.
        /// </summary>
        /// <param name="subscriber">The subscriber.</param>
        public void RegisterSubscriber(object subscriber)
        {
            // A null subscriber throws NullReferenceException here, not ArgumentNullException as
            // with publishers.
            foreach (MethodInfo info in subscriber.GetType().GetMethods(BINDING_SET))
            {
                object[] attrs = info.GetCustomAttributes(typeof(EventSubscription), false);
                foreach (EventSubscription subscription in attrs)
                {
                    GetTopic(subscription.Topic).AddSubscriber(subscriber, info);
                }
            }
        }

        /// <summary>
        /// Unregister a instantiated object as a subscriber.
        /// Use EventSubscription attribute to subscribe.
        /// </summary>
        /// <param name="subscriber">The subscriber.</param>
        public void UnregisterSubscriber(object subscriber)
        {
            foreach (MethodInfo info in subscriber.GetType().GetMethods(BINDING_SET))
            {
                object[] attrs = info.GetCustomAttributes(typeof(EventSubscription), false);
                foreach (EventSubscription subscription in attrs)
                {
                    // Removes every subscription this object holds on the topic, including those
                    // from other methods. A topic that was never used is still created.
                    GetTopic(subscription.Topic).RemoveSubscriber(subscriber);
                }
            }
        }

        /// <summary>
        /// Unregisters a instantiated object as a publisher.
        /// </summary>
        /// <param name="publisher">The publisher.</param>
        public void UnregisterPublisher(object publisher)
        {
            if (publisher == null) throw new ArgumentNullException();
            foreach (EventInfo info in publisher.GetType().GetEvents())
            {
                object[] attrs = info.GetCustomAttributes(typeof(EventPublication), false);
                foreach (EventPublication publication in attrs)
                {
                    GetTopic(publication.Topic).RemovePublisher(publisher);
                }
            }
        }

        /// <summary>
        /// Creates topics on first use, under the lock so two threads cannot add the same key.
        /// </summary>
        private EventTopic GetTopic(string topic)
        {
            EventTopic result;
            lock (_lock)
            {
                result = null;
                if (!topics.TryGetValue(topic, out result))
                {
                    result = new EventTopic(topic);
                    topics.Add(topic, result);
                }
                return result;
            }
        }

        /// <summary>
        /// Publishing never creates topics; an unknown topic means no subscribers, so nothing is
        /// sent.
        /// </summary>
        private EventTopic GetTopicIfExist(string topic)
        {
            EventTopic result;
            lock (_lock)
            {
                result = null;
                topics.TryGetValue(topic, out result);
                return result;
            }
        }

        /// <summary>
        /// Publishes the specified topic.
        /// </summary>
        /// <typeparam name="T">The type to filter on.</typeparam>
        /// <param name="topic">The topic.</param>
        /// <param name="sender">The sender.</param>
        /// <param name="args">The args.</param>
        public void Publish<T>(string topic, object sender, EventArgs args)
        {
            Publish<T>(topic, sender, args, false, false);
        }

        /// <summary>
        /// Publishes the specified topic.
        /// </summary>
        /// <typeparam name="T">The type to filter on.</typeparam>
        /// <param name="topic">The topic.</param>
        /// <param name="sender">The sender.</param>
        /// <param name="args">The args.</param>
        /// <param name="background">if set to <c>true</c> [background].</param>
        public void Publish<T>(string topic, object sender, EventArgs args, bool background)
        {
            Publish<T>(topic, sender, args, background, false);
        }

        /// <summary>
        /// Publishes the specified topic.
        /// </summary>
        /// <typeparam name="T">The type to filter on.</typeparam>
        /// <param name="topic">The topic.</param>
        /// <param name="sender">The sender.</param>
        /// <param name="args">The args.</param>
        /// <param name="background">if set to <c>true</c> [background].</param>
        /// <param name="silent">if set to <c>true</c>, disable debug logging of event fires.</param>
        public void Publish<T>(string topic, object sender, EventArgs args, bool background, bool silent)
        {
            // Foreground publish runs all subscribers on the caller's thread before returning.
            if (!background)
            {
                EventTopic eTopic = GetTopicIfExist(topic);
                if (eTopic != null)
                    eTopic.Fire<T>(sender, args, silent);
            }
            else
            {
                // Each background publish starts a new thread, and failures go to
                // ExceptionHandling because nothing else would see them.
                new Thread(delegate()
                {
                    try
                    {
                        Publish<T>(topic, sender, args, false, silent);
                    }
                    catch (Exception e)
                    {
                        ExceptionHandling.Instance.OnError(e);
                    }
                }).Start();                
            }
        }

        private delegate void EventReceiver(object sender, object args);
    }
}
