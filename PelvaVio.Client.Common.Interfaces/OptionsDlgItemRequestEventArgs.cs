/*
 * Gathers options-dialog items from subscribers. Publish sends one instance on the broker, each
 * subscriber calls Add on it, and the collected items are returned as an array after the broker
 * call returns.
 */
using System;
using System.Collections.Generic;
using PelvaVio.Core.EventBroker;

namespace PelvaVio.Client.Common.Interfaces
{
    public class OptionsDlgItemRequestEventArgs : EventArgs
    {
        public delegate void EventDelegate(object sender, OptionsDlgItemRequestEventArgs args);

        public const string EventTopic = "event://PelvaVio/OptionsDlgItemRequest";

        private List<IOptionsDlgItem> _items = new List<IOptionsDlgItem>();

        public IOptionsDlgItem[] Items
        {
            // Returns a new array on each read, so changes to the returned array do not reach the
            // internal list.
            get { return _items.ToArray(); }
        }

        public void Add(IOptionsDlgItem item)
        {
            _items.Add(item);
        }

        public static IEventDispatcher Dispatcher
        {
            get { return new EventDispatcher<OptionsDlgItemRequestEventArgs>(EventTopic); }
        }

        public static IOptionsDlgItem[] Publish(object sender)
        {
            OptionsDlgItemRequestEventArgs args = new OptionsDlgItemRequestEventArgs();

            PelvaVio.ServiceManager.Instance.Get<IEventBroker>().Publish<EventDelegate>(EventTopic, sender, args);

            // Items appear in the order subscribers added them; the array is empty if none did.
            return args.Items;
        }
    }
}
