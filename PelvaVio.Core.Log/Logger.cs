using System;

namespace PelvaVio.Core.Log
{
	/// <summary>
	/// Static logger for callers that keep no ILog of their own.
	/// </summary>
	public static class Logger
	{
		private static readonly ILog Log = LogManager.GetLogger(typeof(Logger));

		public static void Error(Exception exception)
		{
			Log.Error(exception);
		}
	}
}
