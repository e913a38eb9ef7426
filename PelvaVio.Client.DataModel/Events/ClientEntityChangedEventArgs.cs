using System;

using BelnoRen.Core;
using PelvaVio.Client.DataModel.Accounting;
using PelvaVio.Core.EventBroker;

namespace PelvaVio.Client.DataModel.Events
{
    /// <summary>
    /// Defines event arguments for the Client Entity Changed event.
    /// </summary>
    public class ClientEntityChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Contains the event's topic.
        /// </summary>
        public const string EventTopic = "event://PelvaVio/ClientEntityChangedEvent";

        public readonly ClientEntityChangeType Type;
        public readonly ClientEntity Client;

        public ClientEntityChangedEventArgs(ClientEntityChangeType type, ClientEntity client)
        {
            Type = type;
            Client = client;
        }

        #region Publish

        /// <summary>
        /// Publishes the Client Entity Changed event.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="type">Client entity change type.</param>
        /// <param name="details">The client entity details.</param>
        public static void Publish(object sender, ClientEntityChangeType type, ClientEntity details)
        {
            try
            {
                // The final argument is passed to the broker's Publish as true; what it controls
                // is defined by IEventBroker.
                ServiceManager.Instance.Get<IEventBroker>()
                    .Publish<EventHandler<ClientEntityChangedEventArgs>>(EventTopic, sender, new ClientEntityChangedEventArgs(type, details), true);
            }
            catch (BelnoRen.ServiceDoesNotExistException)
            {
                // signing out does raise this event. In the event our ServiceManager does not have 
                // an instance of IEventBroker we don't care, so we'll ignore it.
            }
        }

        #endregion
    }
}
