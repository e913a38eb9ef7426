/*
 * Wraps a changed set of client notifications for event publication, holding its own copy of the
 * list and counting the unread entries on each read of TotalUnread.
 */
namespace PelvaVio.Client.Common.Interfaces.Events
{
    using PelvaVio;
    using PelvaVio.Client.BusinessObjects;
    using System.Collections.Generic;
    using PelvaVio.Core.EventBroker;

    public class ClientNotificationsChangedEventArgs : DataEventArgs<IList<ClientNotification>>
    {
        public const string EventTopic = "event://PelvaVio/ClientNotificationsChanged";

        /// <summary>
        /// The caller's list is copied, so later edits to it do not reach subscribers; a null list
        /// makes the List constructor throw.
        /// </summary>
        public ClientNotificationsChangedEventArgs(IList<ClientNotification> contents)
            : base(new List<ClientNotification>(contents)) { }

        public int TotalUnread
        {
            get
            {
                var totalUnreadCount = 0;
                foreach (var clientNotification in Data)
                {
                    // Each unread notification adds one: three items with one read give 2.
                    totalUnreadCount += clientNotification.HasRead ? 0 : 1;
                }

                return totalUnreadCount;
            }
        }
    }
}
