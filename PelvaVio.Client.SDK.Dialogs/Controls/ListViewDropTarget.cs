/*
 * ListView that raises FileDrop for files dropped on it, relaying the event from a FileDropTarget
 * that is created only after the window handle exists. The public event attaches the relay to that
 * target when the first listener arrives and detaches it after the last listener leaves. If
 * listeners subscribe before the target exists, the setup step attaches the relay once the target
 * is created.
 */
using PelvaVio.Client.SDK.Dialogs.Utilities;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace PelvaVio.Client.SDK.Dialogs.Controls
{
	public class ListViewDropTarget : ListView
	{
		private FileDropTarget _dropTarget;

		#region Public Events

		private EventHandler<FileDropEventArgs> _fileDrop;
		public event EventHandler<FileDropEventArgs> FileDrop
		{
			add
			{
				if (_fileDrop == null)
				{	// Add new listener
					if (_dropTarget != null)
						_dropTarget.FileDrop += _dropTarget_FileDrop;
				}

				OnFileDrop += value;
			}
			remove
			{
				OnFileDrop -= value;

				if (_fileDrop == null)
				{	// Remove last listener
					if (_dropTarget != null)
						_dropTarget.FileDrop -= _dropTarget_FileDrop;
				}
			}
		}

		private void _dropTarget_FileDrop(object sender, FileDropEventArgs e)
		{
			_fileDrop(sender, e);
		}

		private event EventHandler<FileDropEventArgs> OnFileDrop
		{
			add
			{
				EventHandler<FileDropEventArgs> disatch2;
				EventHandler<FileDropEventArgs> disatch1 = _fileDrop;
				// Lock-free update: combine with the value read, and store the result only if the
				// field still holds that value; otherwise retry with the newer value that
				// CompareExchange returned.
				do
				{
					disatch2 = disatch1;
					EventHandler<FileDropEventArgs> value2 = (EventHandler<FileDropEventArgs>)Delegate.Combine(disatch2, value);
					disatch1 = System.Threading.Interlocked.CompareExchange(ref _fileDrop, value2, disatch2);
				} while ((object)disatch1 != (object)disatch2);
			}
			remove
			{
				EventHandler<FileDropEventArgs> disatch2;
				EventHandler<FileDropEventArgs> disatch1 = _fileDrop;
				do
				{
					disatch2 = disatch1;
					EventHandler<FileDropEventArgs> value2 = (EventHandler<FileDropEventArgs>)Delegate.Remove(disatch2, value);
					disatch1 = System.Threading.Interlocked.CompareExchange(ref _fileDrop, value2, disatch2);
				} while ((object)disatch1 != (object)disatch2);
			}
		}

		#endregion Public Events

		#region Constructor
		
		/// <summary>
		/// Constructor
		/// </summary>
		public ListViewDropTarget()
		{
			/* Must wait until the handle is created before assigning
			 * the drop target.  Otherwise, dialog is not modal. */
			_dropTarget = null;
			this.HandleCreated += new EventHandler(ListViewDropTarget_HandleCreated);
		}

		void ListViewDropTarget_HandleCreated(object sender, EventArgs e)
		{
			// BeginInvoke posts target creation to the message queue, so it runs after handle
			// creation has finished.
			this.BeginInvoke((EventHandler)ListViewDropTarget_SetDropTarget, new Object[] { this, EventArgs.Empty });
		}

		void ListViewDropTarget_SetDropTarget(object sender, EventArgs e)
		{
			try
			{
				_dropTarget = new FileDropTarget(this);

				if (_fileDrop != null)
					_dropTarget.FileDrop += _dropTarget_FileDrop;
			}
			catch (Exception ex)
			{
				// If the constructor throws, _dropTarget stays null and no drop is relayed; the
				// error is only logged.
				PelvaVio.Core.Log.LogManager.GetLogger().Error(ex.ToString());
			}
		}
		#endregion Constructor
	}
}
