using System;
using System.Collections.Concurrent;
using System.Linq;
using PelvaVio.Client.BusinessObjects;
using PelvaVio.Client.Common.Interfaces;
using PelvaVio.Client.Common.Interfaces.Events;
using PelvaVio.Core;
using PelvaVio.Core.EventBroker;
using Xunit;
using Assert = Xunit.Assert;

namespace PelvaVio.Client.Tests
{
    /// <summary>
    /// Client messages polling: 021's ClientNotificationPolling asks the server (GetClientMessages
    /// through the facade) and publishes the change on the event broker; marking notices read
    /// polls again and counts them read.
    /// </summary>
    [Collection("Services")]
    public class NotificationTests : IDisposable
    {
        private readonly SignedInClient _client = new SignedInClient(ServiceLocation.ClientInstance);
        private readonly Listener _events = new Listener();

        public NotificationTests()
        {
            ServiceManager.Get<IEventBroker>().RegisterSubscriber(_events);
        }

        public void Dispose()
        {
            ServiceManager.Get<IEventBroker>().UnregisterSubscriber(_events);
            _client.Dispose();
        }

        [Fact]
        public void NoticeInTheStoreReachesTheClientUnreadAndCountsReadOnceMarked()
        {
            _client.Server.Store.AddMessage("Maintenance tonight", "The vault is down from 22:00.");
            IClientNotificationPoll poll = ServiceManager.Get<IClientNotificationPoll>();

            Assert.Equal(1, poll.Count);
            Assert.Equal(1, poll.CountUnread);
            ClientNotificationsChangedEventArgs changed;
            // The change reaches the listener through the broker rather than this call, so the
            // test waits up to the client's timeout for it instead of taking it at once.
            Assert.True(_events.Changes.TryTake(out changed, SignedInClient.Timeout), "waiting for the change");
            Assert.Equal("Maintenance tonight", changed.Data.Single().Title);

            ClientNotification.MarkAsRead(ClientNotification.Fetch());

            Assert.Equal(0, poll.CountUnread);
        }

        private sealed class Listener
        {
            /// <summary>
            /// Unbounded, so adding from the handler never blocks.
            /// </summary>
            public readonly BlockingCollection<ClientNotificationsChangedEventArgs> Changes = new BlockingCollection<ClientNotificationsChangedEventArgs>();

            [EventSubscription("event://PelvaVio/ClientNotificationsChanged")]
            public void OnChanged(object sender, ClientNotificationsChangedEventArgs args)
            {
                Changes.Add(args);
            }
        }
    }
}
