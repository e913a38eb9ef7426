/*
 * Keeps a cached list of client notifications and publishes a change event when the total or
 * unread count moves. A poll is started by connection-idle broker events, by reading Count or
 * CountUnread, and by read-state changes. Each poll calls ClientNotification.Fetch, and the
 * results come back through the static fetched event into SetNewClientNotifications. The
 * constructor attaches to the broker and to two static events, which hold references to this
 * instance, so Dispose must run to detach them.
 */
using System;
using System.Collections.Generic;
using PelvaVio.Client.BusinessObjects;
using PelvaVio.Client.Common.Interfaces;
using PelvaVio.Client.Common.Interfaces.Events;
using PelvaVio.Core.EventBroker;
using PelvaVio.Core.Log;

namespace PelvaVio.Client.Common.Implementation
{
    [ServiceImplementation(ServiceLocation.Private, ServiceConfiguration.Both, typeof (IClientNotificationPoll))]
    internal class ClientNotificationPolling : IClientNotificationPoll, IDisposable
    {
        private static readonly ILog Logger = LogManager.GetLogger();
        /// <summary>
        /// One hour: the shortest gap between polls started by idle events or count reads.
        /// </summary>
        private static readonly TimeSpan IDLE_POLL_DURATION = new TimeSpan(1, 0, 0);
        /// <summary>
        /// Starting one hour in the past makes the first idle check or count read poll almost at
        /// once.
        /// </summary>
        private DateTime _lastPoll = DateTime.Now - IDLE_POLL_DURATION;
        private IList<ClientNotification> _lastNotifications = new List<ClientNotification>();
        
        public ClientNotificationPolling()
        {
            ServiceManager.Get<IEventBroker>().RegisterPublisher(this);
            ServiceManager.Get<IEventBroker>().RegisterSubscriber(this);
            ClientNotification.ReadItemsChanged += ClientNotification_ReadItemsChanged;
            ClientNotification.ClientNotficationsFetched += ClientNotification_ClientNotficationsFetched;
        }

        #region IDisposable Members

        public void Dispose()
        {
            ServiceManager.Get<IEventBroker>().UnregisterPublisher(this);
            ServiceManager.Get<IEventBroker>().UnregisterSubscriber(this);            
            ClientNotification.ReadItemsChanged -= ClientNotification_ReadItemsChanged;
            ClientNotification.ClientNotficationsFetched -= ClientNotification_ClientNotficationsFetched;
        }

        #endregion

        #region IClientNotificationPoll Members

        [EventPublication("event://PelvaVio/ClientNotificationsChanged")]
        public event EventHandler<ClientNotificationsChangedEventArgs> OnClientNotificationsChanged;

        [EventSubscription("event://PelvaVio/ConnectionIdle")]
        private void OnConnectionIdle(Object sender, ConnectionIdleEventArgs e)
        {
            // For example, with the last poll at 10:00, an idle event at 10:59 does nothing and
            // one at 11:01 polls.
            if (_lastPoll + IDLE_POLL_DURATION < DateTime.Now)
                Poll();
        }
        
        public int Count
        {
            get
            {
                // The handler ignores its arguments, so nulls are fine. The count returned is the
                // cached one, so a fetch started here only shows up in it if Fetch delivers its
                // results synchronously.
                OnConnectionIdle(null, null);
                return _lastNotifications.Count;
            }
        }
        
        int IClientNotificationPoll.CountUnread
        {
            get
            {
                OnConnectionIdle(null, null);
                return CountUnread(_lastNotifications);
            }
        }

        public void Poll()
        {
            try
            {
                // The timestamp is set before fetching, so a failed fetch still holds off the next
                // idle-driven attempt for a full hour. Failures are logged, not rethrown.
                _lastPoll = DateTime.Now;
                ClientNotification.Fetch();
            }
            catch (Exception err)
            {
                Logger.Error(err);
            }
        }

        #endregion

        private void ClientNotification_ReadItemsChanged(object sender, EventArgs e)
        {
            // A change in read state forces a poll at once, whatever the hour gap.
            Poll();
        }

        private void ClientNotification_ClientNotficationsFetched(object sender, ClientNotification.ClientNotficationsFetchedEventArgs e)
        {
            SetNewClientNotifications(e.Notifications);
        }
        
        private void SetNewClientNotifications(IList<ClientNotification> items)
        {
            // Results fetched by any caller also reset the idle timer.
            _lastPoll = DateTime.Now;

            int oldTotal = _lastNotifications.Count;
            int oldUnread = CountUnread(_lastNotifications);
            
            _lastNotifications = new List<ClientNotification>(items);
            
            int newTotal = _lastNotifications.Count;
            int newUnread = CountUnread(_lastNotifications);

            // Only counts are compared, so swapping one item for another with the same read state
            // raises no event. For example, old 5 total and 2 unread against new 5 and 1 does
            // raise it.
            if (newTotal != oldTotal || newUnread != oldUnread)
            {
                if (OnClientNotificationsChanged != null)
                {
                    // The event carries the list as received, not the copy stored in
                    // _lastNotifications.
                    var e = new ClientNotificationsChangedEventArgs(items);
                    OnClientNotificationsChanged(this, e);
                }
            }
        }
        
        private int CountUnread(IEnumerable<ClientNotification> items)
        {
            int count = 0;
            foreach (ClientNotification item in items)
                count += item.HasRead ? 0 : 1;
            return count;
        }
    }
}
