using System;

namespace PelvaVio.Core
{
	/// <summary>
	/// Announces that the client enters read-only mode (the server is in maintenance), so that the
	/// user interface can say so.
	/// </summary>
	public sealed class ReadOnlyModeHandler
	{
		public static readonly ReadOnlyModeHandler Instance = new ReadOnlyModeHandler();

		public event EventHandler OnEntering;

		public void Enter()
		{
			EventHandler handler = OnEntering;
			if (handler != null)
				handler(this, EventArgs.Empty);
		}
	}
}
