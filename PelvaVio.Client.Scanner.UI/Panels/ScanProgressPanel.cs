/*
 * Shows the progress of one scan. PerformScan subscribes to the task's status, progress and
 * completion events, resets the completion signal and queues the scan's start on the control's
 * message loop. The status and progress handlers update the label and bar, then pump messages so
 * the panel repaints during the scan. Each received image is copied through a temporary TIFF file
 * into the preview panel. Completion unsubscribes the handlers, clears the current task and sets
 * the signal that Cancel waits for.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;

using PelvaVio.Client.Common.UI.Controls;

using PelvaVio.Core.Services;

using PelvaVio.Client.Common.UI;

using PelvaVio.Client.Scanner.UI.Events;
using PelvaVio.Client.Scanner.Interfaces;

using PelvaVio.Core.Threading;
using PelvaVio.Core.Threading.Interfaces;
using PelvaVio.Core.Threading.Implementation;

using PelvaVio.Client.Artwork;

namespace PelvaVio.Client.Scanner.UI.Panels
{
	public partial class ScanProgressPanel : UserControl
	{
		#region Private Data Members

		private StatusComplete _currentTask;

		/// <summary>
		/// Reset at the start of each scan and set by the completion handler, so Cancel can tell
		/// when the current task has finished.
		/// </summary>
		private ManualResetEvent _completed = new ManualResetEvent(false);

		#endregion Private Data Members

		#region Construction

		public ScanProgressPanel()
		{
			InitializeComponent();
			this.BackgroundImage = ClientArtwork.dlg_progress;
			this.BackgroundImageLayout = ImageLayout.Stretch;
			_headerLabel.Text = Resources.ProgressTitle;
		}

		#endregion Construction

		#region Public Methods

		public void PerformScan(object sender, ScanNowEventArgs args)
		{
			this._lastImage.BackgroundImage = null;

			_currentTask = args.Status;
			_currentTask.OnStatus += new EventHandler<StatusEventArgs>(Status_OnStatusMessage);
			_currentTask.OnProgress += new EventHandler<ProgressEventArgs>(Status_OnProgress);
			_currentTask.OnComplete += new EventHandler<CompleteEventArgs>(_currentTask_OnCompleted);
			args.OnImageReceived += new ImageScannedEventHandler(_currentTask_OnImageRecieved);
			
			_completed.Reset();
			// BeginInvoke queues Start rather than running it here, so PerformScan returns before
			// the scan begins.
			this.BeginInvoke(new MethodInvoker(args.Start));
		}

		public void Cancel()
		{
			// Copied to a local because the completion handler sets _currentTask to null.
			StatusComplete task = _currentTask;

			if (task != null)
			{
				task.RequestAbort( CancelReason.User );

				// Polls without blocking and pumps messages, so the UI keeps processing until the
				// completion handler sets the signal.
				while (_completed.WaitOne(0, false) == false)
				{
					Application.DoEvents();
				}
			}
		}

		#endregion Public Methods

		#region Event Callbacks

		private void _currentTask_OnImageRecieved(object sender, ImageScannedEventArgs args)
		{
			// Defensive code since perhaps these images stricht from the scan pool can experience an invalid reset.
			try
			{
				byte[] bytes;
				using (var tempFile = ServiceManager.Get<IManagedTempFileService>().Create())
				{
					// The image is written to a temp TIFF and read back as bytes, so the preview
					// bitmap is built from memory rather than from args.Image or the temp file.
					args.Image.SaveTo(tempFile.Path, System.Drawing.Imaging.ImageFormat.Tiff);
					bytes = System.IO.File.ReadAllBytes(tempFile.Path);
				}

				var image = Image.FromStream(new System.IO.MemoryStream(bytes));
				_lastImage.BackgroundImage = image;
			}
			catch
			{ }
		}

		private void _currentTask_OnCompleted(object sender, CompleteEventArgs args)
		{
			_currentTask.OnStatus -= new EventHandler<StatusEventArgs>(Status_OnStatusMessage);
			_currentTask.OnProgress -= new EventHandler<ProgressEventArgs>(Status_OnProgress);
			_currentTask.OnComplete -= new EventHandler<CompleteEventArgs>(_currentTask_OnCompleted);
			_currentTask = null;
			_completed.Set();
		}

		private void Status_OnStatusMessage(object sender, StatusEventArgs args)
		{
			this.Status_OnStatusMessage(args.Data.Message);
		}

		private void Status_OnStatusMessage(string message)
		{
			// A null or empty message keeps the previous text, but the panel is still refreshed.
			if (!string.IsNullOrEmpty(message))
			{
				_label.Text = message;
			}

			// Update repaints at once and DoEvents handles pending messages, so the new text shows
			// while the scan is running.
			this.Update();
			Application.DoEvents();
		}

		private void Status_OnProgress(object sender, ProgressEventArgs args)
		{
			this.Status_OnProgress(args.Data.Current, args.Data.Max);
		}

		private void Status_OnProgress(int Current, int Maximum)
		{
			// Maximum is only assigned when it changes; for example Current 3 with Max 10 shows
			// the bar at 3 of 10. Current must lie between the bar's Minimum and Maximum, or
			// setting Value throws.
			if (_progress.Maximum != Maximum)
			{
				_progress.Maximum = Maximum;
			}

			_progress.Value = Current;
			this.Update();
			Application.DoEvents();
		}

		#endregion Event Callbacks
	}
}
