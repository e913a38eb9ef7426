/*
 * Abstract notice on the MenuChangeEvent topic. Subscribers call back into ShowHideMenu,
 * EnableMenu and SetMenuText, which a derived type implements to act on the menu item named by a
 * key.
 */
using System;
using PelvaVio.Core.EventBroker;
using ServiceManager = PelvaVio.ServiceManager;

namespace PelvaVio.Client.Common.Interfaces.Events
{
	public abstract class MenuOpeningEvent : EventArgs
	{
		public const string EventTopic = "event://PelvaVio/MenuChangeEvent";

		protected MenuOpeningEvent()
		{
		}

		public static void Publish(object sender, MenuOpeningEvent evnt)
		{
			ServiceManager.Instance.Get<IEventBroker>().Publish<EventHandler<MenuOpeningEvent>>(EventTopic, sender, evnt, false, false); // Don't cancel it and don't process asynchronously
		}

		public abstract void ShowHideMenu(string menuKey, bool show);
		public abstract void EnableMenu(string menuKey, bool enable);
		public abstract void SetMenuText(string menuKey, string text);
	}
}
