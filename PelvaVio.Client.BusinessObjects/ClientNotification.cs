/*
 * Wraps messages sent by the server with a read flag that is kept locally in the options
 * configuration. Fetch pulls the messages through the application client service and marks each
 * one read if its id is in the stored read list. It then raises ClientNotficationsFetched with the
 * list. MarkAsRead overwrites that stored list and raises ReadItemsChanged. Both static events are
 * raised with a null sender.
 */
using System;
using System.Collections.Generic;
using PelvaVio.Client.Web.Interfaces;
using PelvaVio.Core.Configuration;
using PelvaVio.Core.Utils;

namespace PelvaVio.Client.BusinessObjects
{
    [Serializable]
    public sealed class ClientNotification
    {
        public class ClientNotficationsFetchedEventArgs : EventArgs
        {
            private readonly IList<ClientNotification> _notifications;

            public ClientNotficationsFetchedEventArgs(IList<ClientNotification> notifications)
            {
                _notifications = notifications;
            }

            public IList<ClientNotification> Notifications
            {
                // Returns a new copy on each read, so a handler cannot change the list that Fetch
                // returns or that other handlers see.
                get { return new List<ClientNotification>(_notifications); }
            }
        }

        private bool _hasRead;
        private ClientMessageReply _reply;

        private ClientNotification(ClientMessageReply reply, bool hasRead)
        {
            _hasRead = hasRead;
            _reply = reply;
        }

        public bool HasRead
        {
            get { return _hasRead; }
        }
        public string Id
        {
            get { return _reply.Id; }
        }
        public DateTime Time
        {
            // CreatedUtc is treated as UTC by pairing it with a zero offset before it is converted
            // to local time.
            get { return DateTimeOffsetConversion.LocalizeDateTimeOffset(new DateTimeOffset(_reply.CreatedUtc, TimeSpan.Zero)); }
        }
        public string Title
        {
            get { return _reply.Title; }
        }
        public string Message
        {
            get { return _reply.Message; }
        }
        public bool AccountOrUserSpecific
        {
            get { return _reply.AccountOrUserSpecific; }
        }

        public static void MarkAsRead(IEnumerable<ClientNotification> items)
        {
            // The stored list is replaced, not extended: after this call only the ids passed in
            // now count as read.
            var lastReadMessages = new List<string>();
            foreach (var notification in items)
            {
                // Account- or user-specific messages are never stored, so Fetch always reports
                // them as unread.
                if (!notification.AccountOrUserSpecific)
                    lastReadMessages.Add(notification.Id);
            }
            var optionsConfig = OptionsConfig.Fetch();
            optionsConfig.LastReadMessages = lastReadMessages.ToArray();
            optionsConfig.Save();

            FireReadItemsChanged(EventArgs.Empty);
        }

        public static event EventHandler ReadItemsChanged;

        public static event EventHandler<ClientNotficationsFetchedEventArgs>
            ClientNotficationsFetched;

        public static IList<ClientNotification> Fetch()
        {
            var clientNotifications = new List<ClientNotification>();

            ClientMessagesReply reply = Proxy.GetClientMessages();
            OptionsConfig config = OptionsConfig.Fetch();
            var readMessages = new Dictionary<string, bool>();
            // Dictionary.Add throws if the stored list holds the same id twice.
            foreach (var id in config.LastReadMessages)
                readMessages.Add(id, true);
            foreach (var msg in reply.Items)
            {
                // Read state is a lookup by message id; any message whose id is not stored comes
                // back unread.
                clientNotifications.Add(new ClientNotification(msg, readMessages.ContainsKey(msg.Id)));
            }            

            FireClientNotficationsFetched(new ClientNotficationsFetchedEventArgs(clientNotifications));

            return clientNotifications;
        }
        
        /// <summary>
        /// Resolved from the service manager on each access rather than held in a field.
        /// </summary>
        private static IVaultApplicationClient Proxy { get { return ServiceManager.Instance.Get<IVaultApplicationClient>(); } }

        private static void FireReadItemsChanged(EventArgs e)
        {
            if (ReadItemsChanged != null)
                ReadItemsChanged(null, e);
        }

        private static void FireClientNotficationsFetched(ClientNotficationsFetchedEventArgs e)
        {
            if (ClientNotficationsFetched != null)
                ClientNotficationsFetched(null, e);
        }
    }
}
