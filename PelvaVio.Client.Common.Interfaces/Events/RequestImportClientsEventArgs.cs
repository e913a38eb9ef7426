/*
 * Import-clients request built on ApplicationActionEvent, which gets its topic from the
 * GetEventTopic override.
 */
namespace PelvaVio.Client.Common.Interfaces.Events
{
	public class RequestImportClientsEventArgs : ApplicationActionEvent<RequestImportClientsEventArgs>
	{
		public const string EventTopic = "event://PelvaVio/RequestImportClients";
		protected override string GetEventTopic()
		{
			return EventTopic;
		}
	}
}
