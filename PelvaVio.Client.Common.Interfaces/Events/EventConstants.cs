/*
 * Holds the event-broker topic string that requests closing the database.
 */
using PelvaVio.Core.EventBroker;

namespace PelvaVio.Client.Common.Interfaces.Events
{
	public static class EventConstants
	{
		public const string CloseDatabase = @"event://PelvaVio/QuickBooks/CloseDatabase";
	}
}
