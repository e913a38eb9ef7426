/*
 * Keeps the publishers and subscribers of one named topic and fans each firing out to a snapshot
 * of the subscribers. Publications and subscriptions are added and removed under one lock object,
 * and each add first purges entries whose Publisher or Subscriber now reads null. Firing copies
 * the subscription list under that lock, then calls each subscription outside it, and logs the
 * listener count unless silent is set.
 */
using System;
using System.Reflection;
using System.Collections.Generic;
using PelvaVio.Core.EventBroker;
using PelvaVio.Core.Log;
using Resources = PelvaVio.Core.EventBroker.Resources;

namespace PelvaVio.Core.EventBroker
{
    class EventTopic
    {
        private string topic;
        private Log.ILog Logger = LogManager.GetLogger();
        private List<Publication> publications = new List<Publication>();
        private List<Subscription> subscriptions = new List<Subscription>();
        /// <summary>
        /// Guards both lists; every read or change of them here goes through this lock, including
        /// the snapshot used for firing.
        /// </summary>
        private object _object = new object();

        public EventTopic(string topic)
        {
            this.topic = topic;
        }

        public void AddPublisher(object publisher, EventInfo info, bool silent)
        {
            lock (_object)
            {
                // Purging on add keeps entries whose Publisher or Subscriber reads null from
                // piling up.
                Clean();
                publications.Add(new Publication(this, publisher, info, silent));
            }
        }

        public void AddPublisher(object publisher, EventInfo info)
        {
            AddPublisher(publisher, info, false);
        }

        public void AddSubscriber(object subscriber, MethodInfo info)
        {
            lock (_object)
            {
                Clean();
                subscriptions.Add(new Subscription(subscriber, info));
            }
        }

        public void RemovePublisher(object publisher)
        {
            lock (_object)
            {
                // Walks backwards so RemoveAt does not shift the items still to visit; every
                // publication of this publisher is removed, not just the first.
                for (int i = publications.Count - 1; i >= 0; i--)
                {
                    Publication p = publications[i];
                    if (p.Publisher == publisher)
                    {
                        publications.RemoveAt(i);
                        // Dispose detaches the topic's handler from the publisher's event; any
                        // failure there is ignored so the removal still completes.
                        try
                        {
                            p.Dispose();
                        }
                        catch { }
                    }
                }
            }
        }

        public void RemoveSubscriber(object subscriber)
        {
            lock (_object)
            {
                for (int i = subscriptions.Count - 1; i >= 0; i--)
                {
                    if (subscriptions[i].Subscriber == subscriber)
                    {
                        subscriptions.RemoveAt(i);
                    }
                }
            }
        }

        public void Fire<T>(object sender, EventArgs args)
        {
            Fire<T>(sender, args, false);
        }

        public void Fire<T>(object sender, EventArgs args, bool silent)
        {
            // The snapshot is taken under the lock, so handlers can add or remove subscribers
            // during the loop without altering it, and the lock is not held while they run.
            Subscription[] fireList = SafeArray;

            if (!silent)
                Logger.DebugFormat("{0} dispatching to {1} listeners", topic, fireList.Length);

            foreach (Subscription subscription in fireList)
            {
                subscription.Fire<T>(sender, args);
            }
        }

        public void Fire(EventInfo info, object sender, EventArgs args)
        {
            Fire(info, sender, args, false);
        }

        /// <summary>
        /// Reached from Publication when a registered event is raised; silent carries that
        /// publication's flag.
        /// </summary>
        public void Fire(EventInfo info, object sender, EventArgs args, bool silent)
        {
            Subscription[] fireList = SafeArray;

            if (!silent)
                Logger.DebugFormat("{0} dispatching to {1} listeners", topic, fireList.Length);

            foreach (Subscription subscription in fireList)
            {
                subscription.Fire(info, sender, args);
            }
        }

        private Subscription[] SafeArray
        {
            get
            {
                lock (_object)
                {
                    return subscriptions.ToArray();
                }
            }
        }

        private void Clean()
        {
            for (int i = publications.Count - 1; i >= 0; i--)
            {
                if (publications[i].Publisher == null)
                {
                    publications.RemoveAt(i);
                }
            }
            for (int i = subscriptions.Count - 1; i >= 0; i--)
            {
                if (subscriptions[i].Subscriber == null)
                {
                    subscriptions.RemoveAt(i);
                }
            }
        }
    }
}
