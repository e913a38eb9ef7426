/*
 * Request with no payload on the SignupDlgRequest topic. Publish sends a new instance from the
 * given sender through the service manager's broker, and Dispatcher returns a new dispatcher for
 * that topic on each read.
 */
using System;
using PelvaVio.Core.EventBroker;
using ServiceManager = PelvaVio.ServiceManager;

namespace PelvaVio.Client.Common.Interfaces.Events
{
	public class SignupDlgEventArgs : EventArgs
	{
		public static IEventDispatcher Dispatcher
		{
			get { return new EventDispatcher<SignupDlgEventArgs>(EventTopic); }
		}

		public delegate void EventDelegate(object sender, SignupDlgEventArgs args);

		public const string EventTopic = "event://PelvaVio/SignupDlgRequest";

		public static void Publish(object sender)
		{
			ServiceManager.Instance.Get<IEventBroker>().Publish<EventDelegate>(EventTopic, sender, new SignupDlgEventArgs());
		}

		public SignupDlgEventArgs()
		{
		}
	}
}
