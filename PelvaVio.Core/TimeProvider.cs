namespace PelvaVio.Core
{
	using System;

	/// <summary>
	/// Source of the current time.
	/// </summary>
	public static class TimeProvider
	{
		public static DateTime Now
		{
			get { return DateTime.Now; }
		}
	}
}
