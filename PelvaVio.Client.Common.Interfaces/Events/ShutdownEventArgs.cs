/*
 * Data-free event args that supply only the Shutdown topic name.
 */
using System;

namespace PelvaVio.Client.Common.Interfaces.Events
{
	public class ShutdownEventArgs : EventArgs
	{
		public const string EventTopic = "event://PelvaVio/Shutdown";

		public ShutdownEventArgs()
		{
		}
	}
}
