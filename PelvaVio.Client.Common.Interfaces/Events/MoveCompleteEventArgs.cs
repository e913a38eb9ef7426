/*
 * Announces a finished document move. MoveDetails wraps a MoveDocument read-only, and Publish
 * packs it into MoveCompleteEventArgs as the DataEventArgs payload, sent on EventTopic with true
 * as the extra broker argument.
 */
using System;
using PelvaVio.Core.EventBroker;
using PelvaVio.Client.BusinessObjects;

namespace PelvaVio.Client.Common.Interfaces.Events
{
	/// <summary>
	/// The wrapped MoveDocument is set once in the constructor; a null is stored as given.
	/// </summary>
	public class MoveDetails
	{
		private MoveDocument _information;
		public MoveDetails(MoveDocument information)
		{
			_information = information;
		}

		public MoveDocument Information
		{
			get { return _information; }
		}
	}

	public class MoveCompleteEventArgs : DataEventArgs<MoveDetails>
	{
		public const string EventTopic = "event://PelvaVio/MoveComplete";
		public delegate void EventDelegate(object sender, MoveCompleteEventArgs args);

		public MoveCompleteEventArgs(MoveDetails details) : base(details) { }

		public static void Publish(object sender, MoveDetails details)
		{
			ServiceManager.Instance.Get<IEventBroker>().Publish<EventDelegate>(EventTopic, sender, new MoveCompleteEventArgs(details), true);
		}

		public EventHandler OnViewHandler()
		{
			return null;
		}
	}
}
