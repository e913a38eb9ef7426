/*
 * Event argument types for sign-on and sign-off, each with a fixed broker topic, a matching
 * handler delegate and a static Publish that sends a new, empty argument object through the event
 * broker taken from the service manager.
 */
using System;

namespace PelvaVio.Client.Web.Interfaces
{
    [Serializable]
    public class SignOnEventArgs : EventArgs
    {
        public const string EventTopic = @"event://PelvaVio/SignOn";
        
        public delegate void EventDelegate(object sender, SignOnEventArgs args);
        public static void Publish( object sender )
        {
            ServiceManager.Instance.Get< PelvaVio.Core.EventBroker.IEventBroker >().Publish< EventDelegate >( EventTopic, sender, new SignOnEventArgs() );
        }
    }

    [Serializable]
    public class SignOffEventArgs : EventArgs
    {
        public const string EventTopic = @"event://PelvaVio/SignOff";
        
        public delegate void EventDelegate(object sender, SignOffEventArgs args);
        public static void Publish(object sender)
        {
            // Mirrors the sign-on Publish, and only the topic and delegate type differ.
            ServiceManager.Instance.Get<PelvaVio.Core.EventBroker.IEventBroker>().Publish<EventDelegate>(EventTopic, sender, new SignOffEventArgs());
        }
    }
}
