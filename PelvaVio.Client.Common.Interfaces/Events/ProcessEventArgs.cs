/*
 * Abstract base for process notices on the found or closed topics, holding the process id, name
 * and main window handle. StillRunning starts true in the constructor, and only derived types can
 * change the protected fields.
 */
using System;

namespace PelvaVio.Client.Common.Interfaces.Events
{
	public abstract class ProcessEventArgs : EventArgs
	{
		public const string FoundEvent = "event://PelvaVio/ProcessFoundEvent";
		public const string ClosedEvent = "event://PelvaVio/ProcessClosedEvent";
		protected int _id;
		protected string _name;
		protected IntPtr _hwnd;
		protected bool _running;

		protected ProcessEventArgs(int id, string name, IntPtr hwnd)
		{
			_id = id;
			_name = name;
			_hwnd = hwnd;

			_running = true;
		}

		public int ProcessId
		{
			get { return _id; }
		}

		public string Name
		{
			get { return _name; }
		}

		public IntPtr MainWindow
		{
			get { return _hwnd; }
		}

		public bool StillRunning
		{
			get { return _running; }
		}
	}
}
