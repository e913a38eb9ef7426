using System;

namespace PelvaVio.Core.EventBroker
{
	/// <summary>
	/// This attribute can be supplied to any method that should be subscribed to an event on the broker.  If the
	/// target is not instance-based or otherwise specified, the Subscription attribute is never used.  To attach
	/// a method as an event subscription, simply call the broker service's
	/// IEventBroker.RegisterSubscriber(this);
	/// </summary>
	[AttributeUsage(AttributeTargets.Method, AllowMultiple=true)]
	public class EventSubscription : Attribute
	{
		private Uri topic;

		/// <summary>
		/// Constructor that accepts the topic to subscribe to.
		/// </summary>
		public EventSubscription(string topic)
		{
			// The topic must be an absolute URI or the constructor throws UriFormatException when
			// the attribute is read.
			this.topic = new Uri(topic);
		}

		/// <summary>
		/// A string that contains the topic that should be subscribed to.  Uses URI formatting
		/// </summary>
		public string Topic
		{
			// Uri.ToString returns a normalised form, so the lowercased scheme and host make
			// casing differences in topic names harmless.
			get { return topic.ToString(); }
		}
	}
	/// <summary>
	/// This attribute can be supplied to any event that should be listenable on the broker. Since Events
	/// cannot be attached to from other classes, this will allow other classes to attach to public
	/// events.  In addition to this attribute, the programmer must call
	/// the broker service's RegisterPublisher method:
	/// IEventBroker.RegisterPublisher(this);
	/// </summary>
	[AttributeUsage(AttributeTargets.Event)]
	public class EventPublication : Attribute
	{
		private Uri topic;
		private bool _silent;

		/// <summary>
		/// Constructor that accepts the topic to publish to.
		/// </summary>
		public EventPublication(string topic)
		{
			// Same absolute URI requirement as EventSubscription; publishers and subscribers must
			// agree after URI normalisation for topics to match.
			this.topic = new Uri(topic);
			_silent = false;
		}

        public EventPublication(string topic, bool silent)
            : this(topic)
        {
            // Silent only suppresses the dispatch log line in EventTopic; delivery is unchanged.
            _silent = silent;
        }

		/// <summary>
		/// A string that contains the topic the event is published to. Uses URI formatting
		/// </summary>
		public string Topic
		{
			get { return topic.ToString(); }
		}

        /// <summary>
        /// Determines whether event tracking logging would be silent.
        /// </summary>
        public bool Silent
        {
            get { return _silent; }
        }
	}
}
