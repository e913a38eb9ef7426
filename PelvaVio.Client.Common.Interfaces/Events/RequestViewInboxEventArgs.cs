using System;
using PelvaVio.Core.EventBroker;
using ServiceManager = PelvaVio.ServiceManager;

namespace PelvaVio.Client.Common.Interfaces.Events
{
	public enum InboxState
	{
		Enabled,
		Disabled,
		Popup,
		/// <summary>Any inbox may be the target.</summary>
		All,
		/// <summary>058's toolbar attach ("no sticky note, disallow moving to it"): the inbox is not allowed.</summary>
		Redirect = Disabled,
		// Names other parts use for the same states.
		Allow = Enabled,
		NoAccess = Disabled,
		/// <summary>The inbox may be read and written (049's ScannerDlg: create and read access).</summary>
		FullAccess = Enabled,
		AllowAllInbox = All
	}

	public class InboxDetails
	{
		/// <summary>
		/// By default the inbox is disabled.
		/// </summary>
		public InboxDetails() : this(false)
		{
		}

		protected InboxState _allowInbox = InboxState.Disabled;

		public InboxDetails(bool enabled)
		{
			// A bool only maps to Enabled or Disabled; Popup can be set only through AllowInbox.
			_allowInbox = enabled ? InboxState.Enabled : InboxState.Disabled;
		}

		public InboxState AllowInbox
		{
			get { return _allowInbox; }

			set { _allowInbox = value; }
		}
	}

	public class RequestViewInboxEventArgs : EventArgs
	{
		/// <summary>
		/// The empty folder name stands for the inbox root.
		/// </summary>
		private const string Root = "";
		public const string EventTopic = "event://PelvaVio/RequestViewInboxEventArgs";

		private string _folder;

		public RequestViewInboxEventArgs() : this(Root)
		{
		}

		public RequestViewInboxEventArgs(string folder)
		{
			_folder = folder;
		}

		public static IEventDispatcher Dispatcher
		{
			get { return new EventDispatcher<RequestViewInboxEventArgs>(EventTopic); }
		}

		/// <summary>
		/// Null is not normalised, so subscribers get whatever folder the publisher passed.
		/// </summary>
		public string InitialFolder
		{
			get { return _folder; }
			set { _folder = value; }
		}

		public static void Publish(object sender)
		{
			Publish(sender, Root);
		}

		public static void Publish(object sender, string initialFolder)
		{
			// Uses the generic EventHandler signature, so subscribers must match EventHandler of
			// this type rather than a custom delegate.
			ServiceManager.Instance.Get<IEventBroker>().Publish<EventHandler<RequestViewInboxEventArgs>>(EventTopic, sender, new RequestViewInboxEventArgs(initialFolder));
		}
	}
}
