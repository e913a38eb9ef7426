/*
 * Carries a host and an application context for a database open. Publish sends the instance on the
 * OpenDatabase topic through the event broker.
 */
using PelvaVio.Core.EventBroker;
using PelvaVio.Client.Common.Interfaces.Events;
using System;

namespace PelvaVio.Client.ContextManagement.Interfaces
{
    [Serializable]
    public class OpenDatabase : DataContextEventArgs<HostInfo, IApplicationContext>
    {
        public const string EventTopic = "event://PelvaVio/QuickBooks/OpenDatabase";

        public readonly HostInfo Host;
        
        public delegate void EventDelegate(object sender, OpenDatabase args);

        public OpenDatabase(HostInfo host, IApplicationContext details) : base(host, details)
        {
            // Host is also kept in its own public field, besides being passed to the base class.
            Host = host;
        }

        public void Publish(object sender)
        {
            ServiceManager.Instance.Get<IEventBroker>().Publish<EventDelegate>(EventTopic, sender, this);
        }
    }
}
