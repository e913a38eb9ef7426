#region Using Directives

using System;

#endregion

namespace PelvaVio.Core.EventBroker
{
    /// <summary>
    /// Defines an event broker to drive events across a client platform, and optionally the server.
    /// </summary>
    public interface IEventBroker
    {
        /// <summary>
        /// Registers an object that publishes events.
        /// </summary>
        /// <param name="publisher">The publishing object.</param>
        void RegisterPublisher(object publisher);

        /// <summary>
        /// Registers an object that subscribes to events.
        /// </summary>
        /// <param name="subscriber">The subscribing object.</param>
        void RegisterSubscriber(object subscriber);

        /// <summary>
        /// Unregisters a previously registered publisher.
        /// </summary>
        /// <param name="publisher">The publishing object.</param>
        void UnregisterPublisher(object publisher);

        /// <summary>
        /// Unregisters a previously registered subscriber.
        /// </summary>
        /// <param name="subscriber">The subscribing object.</param>
        void UnregisterSubscriber(object subscriber);

        /// <summary>
        /// Publishes an event on a topic.
        /// </summary>
        /// <typeparam name="T">Delegate type of the event.</typeparam>
        /// <param name="topic">Topic of the event.</param>
        /// <param name="sender">Object sending the event.</param>
        /// <param name="args">Arguments of the event.</param>
        void Publish<T>(string topic, object sender, EventArgs args);

        /// <summary>
        /// Publishes an event on a topic.
        /// </summary>
        /// <typeparam name="T">Delegate type of the event.</typeparam>
        /// <param name="topic">Topic of the event.</param>
        /// <param name="sender">Object sending the event.</param>
        /// <param name="args">Arguments of the event.</param>
        /// <param name="background">Whether to publish on a background thread.</param>
        void Publish<T>(string topic, object sender, EventArgs args, bool background);

        /// <summary>
        /// Publishes an event on a topic.
        /// </summary>
        /// <typeparam name="T">Delegate type of the event.</typeparam>
        /// <param name="topic">Topic of the event.</param>
        /// <param name="sender">Object sending the event.</param>
        /// <param name="args">Arguments of the event.</param>
        /// <param name="background">Whether to publish on a background thread.</param>
        /// <param name="silent">Whether to publish silently.</param>
        void Publish<T>(string topic, object sender, EventArgs args, bool background, bool silent);
    }

    /// <summary>
    /// Dispatcher for an Event.
    /// </summary>
    public interface IEventDispatcher
    {
        /// <summary>
        /// Dispatches the Event with the Sending Object and EventArgs.
        /// </summary>
        /// <param name="sender">Object Sending them Event.</param>
        /// <param name="args">Args of Event.</param>
        void Dispatch(object sender, EventArgs args);
    }

    /// <summary>
    /// Interface for a user context.
    /// </summary>
    public interface IHaveUserContext
    {
        /// <summary>
        /// Get the current UserContext from an EventArgs.
        /// </summary>
        IUserContext Context { get; }
    }
}
