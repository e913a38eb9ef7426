/*
 * Carries a client name and selected folder as the payload of the
 * connected-desktop-selected-client event. Publish wraps the given ConnectedDesktopSelectedClient
 * in a new DataEventArgs subclass and sends it on EventTopic with the caller as sender.
 */
using PelvaVio.Core.EventBroker;

namespace PelvaVio.Client.Common.Interfaces.Events
{
	/// <summary>
	/// Mutable data holder whose two properties start null and are not checked before publishing.
	/// </summary>
	public sealed class ConnectedDesktopSelectedClient
	{
		public string ClientName { get; set; }
		public string SelectedFolder { get; set; }
	}

	public sealed class ConnectedDesktopSelectedClientEventArgs : DataEventArgs<ConnectedDesktopSelectedClient>
	{
		public const string EventTopic = "event://PelvaVio/ConnectedDesktopSelectedClientEvent";

		public delegate void EventDelegate(object sender, ConnectedDesktopSelectedClientEventArgs args);

		public ConnectedDesktopSelectedClientEventArgs(ConnectedDesktopSelectedClient clientInfo) : base(clientInfo) { }

		public static void Publish(object sender, ConnectedDesktopSelectedClient clientInfo)
		{
			ServiceManager.Instance.Get<IEventBroker>().Publish<EventDelegate>(EventTopic, sender, new ConnectedDesktopSelectedClientEventArgs(clientInfo));
		}
	}
}
