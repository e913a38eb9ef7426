/*
 * Binds one event of one publisher object to a topic. The constructor hooks Notify onto the event,
 * and each raise is forwarded to the topic's Fire together with the event's info. The publisher is
 * held only weakly, so the topic does not keep it alive, and Publisher reads null once it has been
 * collected.
 */
using System;
using System.Reflection;

namespace PelvaVio.Core.EventBroker
{
    class Publication : IDisposable
    {
        private EventInfo eventInfo;
        private WeakReference publisher;
        private EventTopic eventTopic;
        private bool _silent;

        public Publication(EventTopic eventTopic, object publisher, EventInfo eventInfo, bool silent)
        {
            _silent = silent;
            this.eventInfo = eventInfo;
            this.publisher = new WeakReference(publisher);
            this.eventTopic = eventTopic;
            this.eventInfo.AddEventHandler(publisher, NotifyDelegate);
        }

        public object Publisher
        {
            get
            {
                return publisher.Target;
            }
        }

        public void Notify(object sender, EventArgs args)
        {
            eventTopic.Fire(eventInfo, sender, args, _silent);
        }

        public void Dispose()
        {
            object obj = Publisher;
            if (obj != null)
            {
                // A freshly built delegate still equals the one that was added, because delegate
                // equality compares target and method, so this call removes it.
                eventInfo.RemoveEventHandler(obj, NotifyDelegate);
            }
        }

        private Delegate NotifyDelegate
        {
            get
            {
                return Delegate.CreateDelegate(
                    eventInfo.EventHandlerType, 
                    this,
                    GetType().GetMethod("Notify"));
            }
        }
    }
}
