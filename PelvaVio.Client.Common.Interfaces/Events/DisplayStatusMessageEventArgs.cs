/*
 * Sends a status message to listeners on the display-status topic. StatusMessageDetail holds the
 * text and a warning flag and can't change after construction; DisplayStatusMessageEventArgs wraps
 * it as its DataEventArgs payload for publishing through the broker.
 */
using System;
using PelvaVio.Core.EventBroker;

namespace PelvaVio.Client.Common.Interfaces.Events
{
	public class StatusMessageDetail : EventArgs
	{
		private readonly string _information;
		private readonly bool _isWarning;
		public StatusMessageDetail(string information, bool warning)
		{
			_information = information;
		    _isWarning = warning;
		}

		public string Information
		{
			get { return _information; }
		}

		public bool IsWarning
		{
			get { return _isWarning; }
		}
	}

	public class DisplayStatusMessageEventArgs : DataEventArgs<StatusMessageDetail>
	{
		public const string EventTopic = "event://PelvaVio/DisplayStatusMessage";

		public DisplayStatusMessageEventArgs(StatusMessageDetail details) : base(details)
		{
		}

		public static void Publish(object sender, StatusMessageDetail details)
		{
			ServiceManager.Instance.Get<IEventBroker>().Publish<EventDelegate>(EventTopic, sender, new DisplayStatusMessageEventArgs(details));
		}

		/// <summary>
		/// Same as the two-argument overload but forwards background as the broker's extra
		/// argument; the shorter overload leaves that argument out of its call.
		/// </summary>
		public static void Publish(object sender, StatusMessageDetail details, bool background)
		{
			ServiceManager.Instance.Get<IEventBroker>().Publish<EventDelegate>(EventTopic, sender, new DisplayStatusMessageEventArgs(details), background);
		}
		public delegate void EventDelegate(object sender, DisplayStatusMessageEventArgs args);
	}
}
