/*
 * Forwards an event-log write to EventLogging.WriteEvent and swallows any exception it throws, so
 * a failed log write never reaches the caller.
 */
using System;
using System.Configuration.Install;
using System.Diagnostics;
using System.Resources;

using BelnoRen;
using BelnoRen.Messages;

namespace BelnoRen.Server
{
	partial class Server
	{
		internal static void WriteEvent(string eventLog, string eventSource, int category, EventLogEntryType eventType, long eventId, object[] arguments, Exception error)
		{
			try {
				EventLogging.WriteEvent(eventLog, eventSource, category, eventType, eventId, arguments, error);
			} catch (Exception) {
			}
		}
	}
}
