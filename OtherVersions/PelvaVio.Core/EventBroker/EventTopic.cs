using System;
using System.Collections.Generic;
using System.Reflection;

namespace PelvaVio.Core.EventBroker
{
	/// <summary>
	/// Represents a single topic in an event broker bus.  This should only be used internally
	/// to the event broker.
	/// </summary>
	internal class EventTopic
	{
		private string topic;

		private List<Publication> publications = new List<Publication>();
		private List<Subscription> subscriptions = new List<Subscription>();
		private object _object = new object();
		private PelvaVio.Core.Log.ILog Logger = PelvaVio.Core.Log.LogManager.GetLogger();

        /// <summary>
        /// Creates an instance of the channel object.
        /// </summary>
        public EventTopic(string topic)
        {
            this.topic = topic;
        }

		/// <summary>
		/// Adds a publisher to the list.  valid publishers should have methods that
		/// can be attached to the given event as in the event broker.  This method also
		/// performs garbage collection before adding the new entity to the list.
		/// </summary>
		public void AddPublisher(object publisher, EventInfo info, bool silent)
		{
			lock (_object)
			{
				// Cleaning under the same lock as the add prunes entries whose weakly held target
				// has been collected, so the lists do not grow with dead objects.
				Clean();
				publications.Add(new Publication(this, publisher, info, silent));
			}
		}

        public void AddPublisher(object publisher, EventInfo info)
        {
            AddPublisher(publisher, info, false);
        }

		/// <summary>
		/// Adds a subscriber to the list.  Valid subscribers need only have a single argument (in addition to a return type) that defines
		/// the target event they are listening for. 
		/// </summary>
		public void AddSubscriber(object subscriber, MethodInfo info)
		{
			lock (_object)
			{
				Clean();
				subscriptions.Add(new Subscription(subscriber, info));
			}
		}

		/// <summary>
		/// Removes all publications of the given publisher and detaches them from its events.
		/// </summary>
		public void RemovePublisher(object publisher)
		{
			lock (_object)
			{
				// Iterates backwards so RemoveAt does not skip the next element.
				for (int i = publications.Count - 1; i >= 0; i--)
				{
					Publication pub = publications[i];
					if (pub.Publisher == publisher)
					{
						publications.RemoveAt(i);
						try
						{
							// Failures while detaching from the publisher's event are ignored so
							// the remaining publications are still removed.
							pub.Dispose();
						}
						catch { }
					}
				}
			}
		}

		/// <summary>
		/// Removes a single subscriber from the list
		/// </summary>
		public void RemoveSubscriber(object subscriber)
		{
			lock (_object)
			{
				for (int i = subscriptions.Count - 1; i >=0; i--)
				{
					if (subscriptions[i].Subscriber == subscriber)
						subscriptions.RemoveAt(i);
				}
			}
		}

		/// <summary>
		/// Broadcasts an identified event to all subscribers that are listening synchronously
		/// </summary>
		public void Fire<T>(object sender, EventArgs args)
		{
			this.Fire<T>(sender, args, false);
		}
		/// <summary>
		/// Broadcasts an identified event to all subscribers that are listening synchronously
		/// </summary>
		public void Fire<T>(object sender, EventArgs args, bool silent)
		{
			// Works on a snapshot taken under the lock, so handlers may subscribe or unsubscribe
			// during dispatch without breaking enumeration; a subscriber removed meanwhile can
			// still receive this event.
			Subscription[] subs = SafeArray;
			if(!silent)
				Logger.DebugFormat("{0} dispatching to {1} listeners", topic, subs.Length);

			foreach (Subscription sub in subs)
			{	
				sub.Fire<T>(sender, args);
			}
		}

        public void Fire(EventInfo info, object sender, EventArgs args)
        {
            Fire(info, sender, args, false);
        }
		/// <summary>
		/// Called by a Publication when its publisher raises the event; the EventInfo is passed
		/// through but subscribers receive the args without a cast.
		/// </summary>
		public void Fire(EventInfo info, object sender, EventArgs args, bool silent)
        {
            Subscription[] subs = SafeArray;
            if (!silent)
                Logger.DebugFormat("{0} dispatching to {1} listeners", topic, subs.Length);
            foreach (Subscription sub in subs)
            {
                sub.Fire(info, sender, args);
            }
        }

		/// <summary>
		/// Retrieves a secure array of the subscription list to prevent during-enumeration modification.
		/// </summary>
		private Subscription[] SafeArray
		{
			get
			{
				Subscription[] subs;
				lock (_object)
				{
					subs = subscriptions.ToArray();
				}
				return subs;
			}
		}

		/// <summary>
		/// THis method goes through all the publishers and subscriber, and removes the ones that are not valid
		/// (returns null targets).  It should not be necessary to call clean outside this class
		/// </summary>
		private void Clean()
		{
			// Only removes entries whose target was collected; a live object stays until
			// explicitly unregistered.
			for (int i = publications.Count - 1; i >= 0; i--)
			{
				if (publications[i].Publisher == null)
					publications.RemoveAt(i);
			}
			for (int i = subscriptions.Count - 1; i >= 0; i--)
			{
				if (subscriptions[i].Subscriber == null)
					subscriptions.RemoveAt(i);
			}
		}
	}
}
