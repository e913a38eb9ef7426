/*
 * Runs modal UI tasks: each constructor registers a TaskStrategy for a task type with the factory
 * from the service manager. TaskLogic shows a dialog through an IViewController and completes with
 * whether the user pressed OK. DialogContext drives a Form and CommonDialogContext a CommonDialog;
 * each keeps the open dialog in a field that its Disposed handler clears.
 */
using System;
using System.Windows.Forms;
using PelvaVio.Core.Log;
using ServiceManager = PelvaVio.ServiceManager;

namespace PelvaVio.Client.Common.Interfaces.Tasks
{
	public abstract partial class UIManager<CTX> where CTX : IUITaskContext
	{
		protected interface IViewController
		{
			bool Show(CTX context);

			void Focus();

			bool Cancel();
		}

		protected UIManager(string taskType, IViewController dialogCtx)
		{
			ServiceManager.Instance.Get<IUITaskFactory>().Register(taskType, new TaskStrategy(dialogCtx));
		}

		/// <summary>
		/// With a topic given, tasks of this type can be published to other handlers by Dispatch
		/// instead of shown here.
		/// </summary>
		protected UIManager(string taskType, IViewController dialogCtx, string eventTopic)
		{
			ServiceManager.Instance.Get<IUITaskFactory>().Register(taskType, new TaskStrategy(dialogCtx, eventTopic));
		}

		protected class DialogContext : IViewController
		{
			public delegate Form CreateProc(CTX argument);

			private Form _dialog;

			private readonly CreateProc _proc;

			public DialogContext(CreateProc proc)
			{
				_proc = proc;
			}

			/// <summary>
			/// Shows the created form modally and returns true only for DialogResult.OK. The using
			/// block disposes the form on close, which fires the Disposed handler and resets
			/// _dialog, so Focus and Cancel then do nothing.
			/// </summary>
			public bool Show(CTX context)
			{
				using (_dialog = _proc(context))
				{
					if (context.Owner == null)
					{
						// This will ensure that a task with no known owner
						// displays a window in the taskbar.
						_dialog.ShowInTaskbar = true;
						// Gives an ownerless window a minimize box exactly when it has a maximize
						// box.
						_dialog.MinimizeBox = _dialog.MaximizeBox;
					}
					_dialog.Disposed += _dialog_Disposed;

					return _dialog.ShowDialog(context.Owner) == DialogResult.OK;
				}
			}

			void _dialog_Disposed(object sender, EventArgs e)
			{
				_dialog = null;
			}

			public void Focus()
			{
				if (_dialog == null)
				{
					return;
				}
				if (_dialog.IsDisposed)
				{
					return;
				}
				try
				{
					// Called from a thread other than the form's, so the restore and activate are
					// posted to the UI thread, where errors are logged.
					if (_dialog.InvokeRequired)
					{
						_dialog.BeginInvoke(new MethodInvoker(() =>
						{
							try
							{
								if (_dialog.WindowState == FormWindowState.Minimized)
								{
									_dialog.WindowState = FormWindowState.Normal;
								}
								_dialog.Activate();
							}
							catch (Exception e)
							{
								LogManager.GetLogger().Error(e);
							}
						}));
					}
					else
					{
						if (_dialog.WindowState == FormWindowState.Minimized)
						{
							_dialog.WindowState = FormWindowState.Normal;
						}
						_dialog.Activate();
					}
				}
				catch (Exception e)
				{
					LogManager.GetLogger().Error(e);
				}
			}

			public bool Cancel()
			{
				try
				{
					// With no dialog or no cancel button there is nothing to press, so the
					// controller reports that it cannot cancel.
					if (_dialog == null || _dialog.CancelButton == null)
					{
						return false;
					}
					// Posts the click to the UI thread and returns true without waiting for the
					// dialog to close.
					_dialog.BeginInvoke(new MethodInvoker(() =>
					{
						try
						{
							_dialog.CancelButton.PerformClick();
						}
						catch (Exception e)
						{
							LogManager.GetLogger().Error(e);
						}
					}));
				}
				catch (Exception e)
				{
					LogManager.GetLogger().Error(e);
				}
				return true;
			}
		}

		protected class CommonDialogContext : IViewController
		{
			public delegate CommonDialog CreateProc(CTX argument);

			private CommonDialog _dialog;

			private readonly CreateProc _proc;

			public CommonDialogContext(CreateProc proc)
			{
				_proc = proc;
			}

			public bool Show(CTX context)
			{
				using (_dialog = _proc(context))
				{
					_dialog.Disposed += _dialog_Disposed;

					return _dialog.ShowDialog(context.Owner) == DialogResult.OK;
				}
			}

			void _dialog_Disposed(object sender, EventArgs e)
			{
				_dialog = null;
			}

			public void Focus()
			{
				var dlg = _dialog;
				if (dlg == null)
				{
					return;
				}
			}

			public bool Cancel()
			{
				return false;
			}
		}

		private partial class TaskStrategy : UITaskCreationStrategy
		{
			public TaskStrategy(IViewController dialogCtx) : this(dialogCtx, string.Empty)
			{
			}
		}

		private class TaskLogic : IUITask
		{
			private readonly CTX _context;
			private readonly IViewController _dialogCtx;
			private readonly string _eventTopic;

			public TaskLogic(CTX context, IViewController dialogCtx) : this(context, dialogCtx, null)
			{
			}

			public TaskLogic(CTX context, IViewController dialogCtx, string eventTopic)
				: base(Resources.UITaskDesc(context.TaskType), context, context.Owner)
			{
				_context = context;
				_dialogCtx = dialogCtx;
				_eventTopic = eventTopic;
			}
			/// <summary>
			/// When a topic was given, publishes the context as UITaskContextEventArgs and returns
			/// true. With a null or empty topic it returns false and does nothing.
			/// </summary>
			public override bool Dispatch(IUITaskContext context)
			{
				// If we are able/allowed to dispatch this task to another handler,
				// use the context to publish a non-parent-specific event.
				if (!string.IsNullOrEmpty(_eventTopic))
				{
					UITaskContextEventArgs args = new UITaskContextEventArgs(context);
					args.Publish(_eventTopic);
					return true;
				}
				return false;
			}

			protected override void Dispose(bool disposing)
			{
				// Disposes the task's context when the context supports IDisposable.
				if (_context is IDisposable)
				{
					((IDisposable)_context).Dispose();
				}
			}

			public override void Focus()
			{
				_dialogCtx.Focus();
			}

			public override bool Cancel()
			{
				return _dialogCtx.Cancel();
			}

			/// <summary>
			/// Completes the task with the view's result. A view that throws is logged and
			/// completes as false, while a thread abort is rethrown before Complete is reached.
			/// </summary>
			protected override void StartTask()
			{
				bool completeResult = false;
				try
				{
					completeResult = _dialogCtx.Show(_context);
				}
				catch (System.Threading.ThreadAbortException)
				{
					throw;
				}
				catch (Exception up)
				{
					LogManager.GetLogger().Error(up);
				}
				base.Complete(completeResult);
			}
		}
	}
}
