using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;
using PelvaVio.Core;

namespace PelvaVio.Core.EventBroker
{
	/// <summary>
	/// Defines a simple event broker that uses the System.Reflection APIs to define event topics.
	/// </summary>
	[ServiceImplementation(ServiceLocation.Client, ServiceConfiguration.Singleton, typeof(IEventBroker), Priority = ServiceLoadPriority.Lowest)]
	internal class EventBroker : IEventBroker
	{
		private delegate void EventReceiver(object sender, object args);

		/// <summary>Defines a handy constant for reflection filtering of methods</summary>
		private static readonly BindingFlags BINDING_SET = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.InvokeMethod;

		private Dictionary<string, EventTopic> topics =
			new Dictionary<string, EventTopic>(StringComparer.InvariantCultureIgnoreCase);
		private object _lock = new Object();

		/// <summary>
		/// Registers an object instance with the event broker as a publisher of events.  This instance
		/// can define any number of events and they will be automatically registered.
		/// </summary>
		/// <exception cref="System.ArgumentNullException">If publisher is null.</exception>
		public void RegisterPublisher(object publisher)
		{
			if (publisher == null)
				throw new ArgumentNullException();

			// Only public events are scanned, unlike subscribers, whose non-public methods are
			// found too.
			foreach (EventInfo info in publisher.GetType().GetEvents())
			{
				foreach (EventPublication subscription in info.GetCustomAttributes(typeof(EventPublication), false))
				{
					GetTopic(subscription.Topic).AddPublisher(publisher, info, subscription.Silent);
				}
			}
		}

		/// <summary>
		/// Registers an object as a subscriber for any number of events.  Methods marked with the EventSubscription
		/// attribute are considered for potential event broadcast.
		/// </summary>
		public void RegisterSubscriber(object subscriber)
		{
			// Non-public instance methods count as well, so private handlers marked with
			// EventSubscription are subscribed. A null subscriber throws NullReferenceException
			// here rather than ArgumentNullException.
			foreach (MethodInfo method in subscriber.GetType().GetMethods(BINDING_SET))
			{
				foreach (EventSubscription subscription in method.GetCustomAttributes(typeof(EventSubscription), false))
				{
					// A method with several EventSubscription attributes is added once per topic;
					// registering the same object twice adds duplicate subscriptions and the
					// handler runs twice per event.
					GetTopic(subscription.Topic).AddSubscriber(subscriber, method);
				}
			}
		}

		/// <summary>
		/// Unregisters an object as a subscriber.
		/// </summary>
		public void UnregisterSubscriber(object subscriber)
		{
			foreach (MethodInfo method in subscriber.GetType().GetMethods(BINDING_SET))
			{
				foreach (EventSubscription subscription in method.GetCustomAttributes(typeof(EventSubscription), false))
				{
					// Removes every subscription of this object on the topic, not just the one for
					// this method, so repeated attributes on one topic are harmless.
					GetTopic(subscription.Topic).RemoveSubscriber(subscriber);
				}
			}
		}

        /// <summary>
        /// Removes all of the events associated with a given publisher
        /// </summary>
		public void UnregisterPublisher(object publisher)
		{
			if (publisher == null)
				throw new ArgumentNullException();
			
			foreach (EventInfo info in publisher.GetType().GetEvents())
			{
				foreach (EventPublication subscription in info.GetCustomAttributes(typeof(EventPublication), false))
				{
					// Detaches the broker's handler from the publisher's event as well as dropping
					// the publication.
					GetTopic(subscription.Topic).RemovePublisher(publisher);
				}
			}
		}

		/// <summary>
		/// Broadcasts an event to any registered suscribers. This call is synchronous
		/// and will not return until all event handlers are called.
		/// </summary>
		public void Publish<T>(string topic, object sender, EventArgs args)
		{
			this.Publish<T>(topic, sender, args, false, false);
		}

		/// <summary>
		/// Broadcasts an event to any registered suscribers.
		/// </summary>
		/// <param name="background">If true, this method will return immediately
		/// and not wait for event handlers to be called.</param>
		public void Publish<T>(string topic, object sender, EventArgs args, bool background)
		{
			this.Publish<T>(topic, sender, args, background, false);
		}

        /// <summary>
        /// Broadcasts an event to any registered suscribers.
        /// </summary>
        public void Publish<T>(string topic, object sender, EventArgs args, bool background, bool silent)
        {
            // Synchronous path: handler exceptions propagate to the caller and stop delivery to
            // the subscribers after the failing one.
            if (!background)
            {
                // Uses the lookup that never creates a topic, so publishing to a topic nobody
                // registered is a silent no-op and does not grow the dictionary.
                EventTopic topicObj = GetTopicIfExist(topic);
                if (topicObj == null)
                    return;

                topicObj.Fire<T>(sender, args, silent);
            }
            else
            {
                // Each background publish starts a new thread; ordering between background
                // publishes is not guaranteed, and exceptions go to ExceptionHandling instead of
                // the caller.
                new Thread(
                    delegate()
                    {
                        try
                        {
                            this.Publish<T>(topic, sender, args, false, silent);
                        }
                        catch (Exception ex)
                        {
                            ExceptionHandling.Instance.OnError(ex);
                        }
                    }).Start();  
            }   
        }

		private EventTopic GetTopic(string topic)
		{
			EventTopic et, result;
			// The dictionary is not thread-safe, so lookups and inserts share one lock; topics are
			// never removed once created.
			lock (_lock)
			{
				et = null;
				if (!topics.TryGetValue(topic, out et))
				{
					et = new EventTopic(topic);
					topics.Add(topic, et);
				}
				result = et;
			}
			return result;
		}

		private EventTopic GetTopicIfExist(string topic)
		{
			EventTopic et, result;
			lock (_lock)
			{
				et = null;
				topics.TryGetValue(topic, out et);
				result = et;
			}
			return result;
		}
	}
}
