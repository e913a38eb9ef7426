/*
 * Exposes total and unread notification counts from polling.
 */
namespace PelvaVio.Client.Common.Interfaces
{
	public interface IClientNotificationPoll
	{
		int Count { get; }
		int CountUnread { get; }
	}
}
