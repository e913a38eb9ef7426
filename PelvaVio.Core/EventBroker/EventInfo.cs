using System;

namespace PelvaVio.Core.EventBroker
{
    /// <summary>
    /// Defines a event publication by topic.
    /// </summary>
    [AttributeUsage(AttributeTargets.Event)]
    public class EventPublication : Attribute
    {
        private Uri topic;
        private bool _silent;

        /// <summary>
        /// Defines a event publication by topic.
        /// </summary>
        /// <param name="topic">The topic for the publication.</param>
        public EventPublication(string topic)
        {
            // The topic must be an absolute URI or the attribute throws UriFormatException. Topic
            // returns the URI's normal form, which can differ from the text given.
            this.topic = new Uri(topic);
            _silent = false;
        }

        /// <summary>
        /// Defines a event publication by topic.
        /// </summary>
        /// <param name="topic">The topic for the publication.</param>
        public EventPublication(string topic, bool silent)
            : this(topic)
        {
            _silent = silent;
        }

        /// <summary>
        /// Retrieves the topic for the publication.
        /// </summary>
        /// <value>The topic.</value>
        public string Topic
        {
            get { return topic.ToString(); }
        }

        /// <summary>
        /// Returns whether the publication is silent or not.
        /// </summary>
        /// <value>True if silent, false if not.</value>
        public bool Silent
        {
            get { return _silent; }
        }
    }

    /// <summary>
    /// Defines a subscription to a event by topic.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public class EventSubscription : Attribute
    {
        private Uri topic;

        /// <summary>
        /// Defines a subscription to a event by topic.
        /// </summary>
        /// <param name="topic">The topic to subscribe.</param>
        public EventSubscription(string topic)
        {
            this.topic = new Uri(topic);
        }

        /// <summary>
        /// Retrieves the topic for the subscription.
        /// </summary>
        /// <value>The topic.</value>
        public string Topic
        {
            get { return topic.ToString(); }
        }
    }
}
