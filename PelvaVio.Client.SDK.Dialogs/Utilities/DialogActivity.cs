using System;
using System.Windows.Forms;
using PelvaVio.Core.Log;

namespace PelvaVio.Client.SDK.Dialogs.Utilities
{
	/// <summary>
	/// Disables the top-level window and shows a wait cursor until disposed; meant for a using
	/// block around work.
	/// </summary>
	public class DialogActivity : IDisposable
	{
		static readonly ILog Logger = LogManager.GetLogger();

		bool _disposed;
		readonly bool _disables;
		readonly Control _parent;
		readonly Cursor _oldCursor;
		readonly IDisposable _task;

		public DialogActivity(Control control)
			: this(control, true)
		{ }

		public DialogActivity(Control control, bool disables)
		{
			if (null == control)
				throw new ArgumentNullException();

			_disables = disables;
			_disposed = false;
			// Make sure the whole dialog is disabled. The controls within this
			// control may be in a different parent control, so we'll use the
			// top most control - in this case a form or a custom dialog.
			_parent = control.TopLevelControl;
			// A control not yet placed in a form has no TopLevelControl, so the outermost parent
			// is walked to instead.
			if (null == _parent)
			{
				_parent = control;
				while (null != _parent.Parent)
				{
					_parent = _parent.Parent;
				}
			}

			if (_disables)
			{
				_oldCursor = _parent.Cursor;
				_parent.Cursor = Cursors.WaitCursor;
				_parent.Enabled = false;
			}

			// The log label prefers the control's Text, then its Name, then ToString().
			_task = Logger.Start("Executing task {0} in {1}", !string.IsNullOrEmpty(control.Text) ? control.Text : !string.IsNullOrEmpty(control.Name) ? control.Name : control.ToString(), _parent);
		}

		public void Dispose()
		{
			if (!_disposed)
			{
				try
				{
					if (_disables)
					{
						// _disposed is set only when disabling, so with disables false the log
						// task is disposed again on every Dispose call.
						_disposed = true;
						_parent.Enabled = true;
						_parent.Cursor = _oldCursor;
					}
				}
				catch (Exception err)
				{
					Logger.Warn(err);
				}
				finally
				{
					_task.Dispose();
				}
			}
		}
	}
}
