using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace PelvaVio.Client.DocManager.UI.Utils
{
	/// <summary>
	/// Disposes the given objects (the temp files of an opened document) once the process that
	/// shows them has exited.
	/// </summary>
	internal class DisposeOnProcessExit : IDisposable
	{
		System.Threading.Timer _timer;
		Process _owner;
		private readonly List<IDisposable> Objects;

		public DisposeOnProcessExit(Process owner, params IDisposable[] objs)
		{
			_owner = owner;

			_owner.Exited += new EventHandler(process_Exited);
			Objects = new List<IDisposable>(objs);
			// Polls once a minute, first after one minute, as a fallback for when Exited is
			// not raised.
			_timer = new System.Threading.Timer(HasExited, null, new TimeSpan(0, 1, 0), new TimeSpan(0, 1, 0));
			Objects.Add(_timer);
		}

		void process_Exited(object sender, EventArgs e)
		{
			Dispose();
		}

		// The process occasionally exits without raising Exited.
		void HasExited(object state)
		{
			if (_owner.HasExited)
				Dispose();
		}

		#region IDisposable Members

		public void Dispose()
		{
			foreach (IDisposable obj in Objects)
			{
				obj.Dispose();
			}
		}
		#endregion
	}
}
