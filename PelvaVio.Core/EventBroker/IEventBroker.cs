/*
 * Contract for a topic-based broker: objects register and unregister as publishers or subscribers,
 * and Publish<T> sends a sender and args on a named topic, with overloads that add background and
 * silent flags.
 */
using System;
using PelvaVio.Core.Log;

namespace PelvaVio.Core.EventBroker
{
    public interface IEventBroker
    {
        void RegisterPublisher(object publisher);
        void RegisterSubscriber(object subscriber);
        void UnregisterPublisher(object publisher);
        void UnregisterSubscriber(object subscriber);
        void Publish<T>(string topic, object sender, EventArgs args);
        void Publish<T>(string topic, object sender, EventArgs args, bool background);
        void Publish<T>(string topic, object sender, EventArgs args, bool background, bool silent);
    }
}
