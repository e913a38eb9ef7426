/*
 * Runs work off the UI thread and mirrors what it reports in a status label, a progress bar and a
 * Cancel link. One RunTask queues a StatusComplete task on the thread pool: the task gets a
 * UiStatus wrapper that posts every report to this panel's thread, where the StatusComplete's
 * events update the controls. The other RunTask starts a BackgroundWorker and updates the controls
 * straight from its ProgressChanged and RunWorkerCompleted handlers. Cancel forwards to whichever
 * of the two was started, and completion hides the bar and the link but leaves the last text
 * showing.
 */
namespace PelvaVio.Client.Common.UI.Controls
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Threading;
    using System.Windows.Forms;
    using PelvaVio.Core.Threading.Implementation;
    using PelvaVio.Core.Threading.Interfaces;

    /// <summary>
    /// Runs a task on a worker thread and shows what it reports: the status text, a progress bar
    /// and a Cancel link that asks the task to stop. Errors the task reports are passed on through
    /// OnError; the panel hides its bar and link once the task completes.
    /// </summary>
    public class ProgressPanel : UserControl
    {
        private readonly Label _status;
        private readonly ProgressBar _bar;
        private readonly LinkLabel _cancel;
        /// <summary>
        /// Kept after RunTask so that Cancel can ask this status to abort.
        /// </summary>
        private StatusComplete _running;
        private BackgroundWorker _worker;

        public event EventHandler<ErrorEventArgs> OnError;

        public ProgressPanel()
        {
            _status = new Label { AutoSize = false, Location = new Point(3, 3), Size = new Size(394, 18), Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right, UseMnemonic = false };
            _bar = new ProgressBar { Location = new Point(3, 24), Size = new Size(330, 16), Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right, Style = ProgressBarStyle.Marquee };
            _cancel = new LinkLabel { AutoSize = false, Location = new Point(339, 24), Size = new Size(58, 16), Anchor = AnchorStyles.Top | AnchorStyles.Right, Text = "Cancel", TextAlign = ContentAlignment.MiddleRight };
            _cancel.LinkClicked += delegate { Cancel(CancelReason.User); };
            Controls.Add(_status);
            Controls.Add(_bar);
            Controls.Add(_cancel);
            Size = new Size(400, 44);
        }

        /// <summary>The status line.</summary>
        public override string Text
        {
            get { return _status.Text; }
            set { _status.Text = value; }
        }

        public string CancelText
        {
            get { return _cancel.Text; }
            set { _cancel.Text = value; }
        }

        public bool CancelVisible
        {
            get { return _cancel.Visible; }
            set { _cancel.Visible = value; }
        }

        /// <summary>
        /// Runs task with status on a worker thread; what the task reports through status is shown
        /// here until it completes.
        /// </summary>
        public void RunTask(StatusComplete status, ExecuteTaskDelegate task)
        {
            _running = status;
            // These handlers go through OnUi because the catch path below raises the events on a
            // pool thread; reports sent through UiStatus already arrive on the panel's thread, so
            // OnUi runs them at once.
            status.OnStatus += (s, e) => OnUi(() => Text = e.Data.Message);
            status.OnProgress += (s, e) => OnUi(() => SetProgress(e.Data.Min, e.Data.Max, e.Data.Current));
            status.OnClear += (s, e) => OnUi(() => Text = string.Empty);
            status.OnError += (s, e) => OnUi(() => { Text = e.Data.Message; if (OnError != null) OnError(this, e); });
            status.OnComplete += (s, e) => OnUi(Completed);
            _bar.Visible = true;
            // The marquee stays until a report gives a real range; see SetProgress.
            _bar.Style = ProgressBarStyle.Marquee;
            ThreadPool.QueueUserWorkItem(delegate
            {
                try
                {
                    // The task gets the wrapper, not status itself, so its reports are raised on
                    // the panel's thread in the order it made them.
                    task(new UiStatus(this, status));
                }
                catch (Exception ex)
                {
                    // The error is reported before completion, so the message is shown and then
                    // the bar and link are hidden.
                    status.ReportError(new ErrorDetail(ex));
                    status.ReportComplete(new CompleteDetail(ex));
                }
            });
        }

        /// <summary>Runs a BackgroundWorker and shows its progress and user state.</summary>
        public void RunTask(BackgroundWorker worker)
        {
            _worker = worker;
            // ReportProgress throws InvalidOperationException when WorkerReportsProgress is false,
            // so it is switched on before the worker starts.
            worker.WorkerReportsProgress = true;
            worker.ProgressChanged += (s, e) =>
            {
                // The percentage is shown on a fixed 0 to 100 range; a report of 150 is clamped to
                // 100 by SetProgress.
                SetProgress(0, 100, e.ProgressPercentage);
                if (e.UserState is string)
                    Text = (string)e.UserState;
            };
            worker.RunWorkerCompleted += (s, e) =>
            {
                if (e.Error != null)
                {
                    Text = e.Error.Message;
                    if (OnError != null)
                        OnError(this, new ErrorEventArgs(new ErrorDetail(e.Error)));
                }
                Completed();
            };
            _bar.Visible = true;
            _bar.Style = ProgressBarStyle.Marquee;
            worker.RunWorkerAsync();
        }

        /// <summary>Asks the running task to stop.</summary>
        public void Cancel(CancelReason reason)
        {
            if (_running != null)
                _running.RequestAbort(reason);
            // CancelAsync throws when the worker does not support cancellation, so it is only
            // called when that flag is set.
            if (_worker != null && _worker.WorkerSupportsCancellation)
                _worker.CancelAsync();
        }

        public void SetProgress(int min, int max, int current)
        {
            // A range with max not above min means no measurable progress; for example (0, 0, 5)
            // switches to the marquee and leaves Minimum, Maximum and Value unchanged.
            if (max <= min)
            {
                _bar.Style = ProgressBarStyle.Marquee;
                return;
            }
            _bar.Style = ProgressBarStyle.Continuous;
            _bar.Minimum = min;
            _bar.Maximum = max;
            // ProgressBar.Value throws when the value lies outside Minimum..Maximum, so current is
            // clamped first; for example (10, 20, 25) shows 20 and (10, 20, 3) shows 10.
            _bar.Value = Math.Max(min, Math.Min(max, current));
        }

        private void Completed()
        {
            // Text is left alone, so the last status or error message stays visible after the task
            // ends.
            _bar.Visible = false;
            _cancel.Visible = false;
        }

        /// <summary>
        /// Hands what the task reports to the dialog's status on this panel's thread, in order, so
        /// the dialog's handlers of that status may touch its controls.
        /// </summary>
        private sealed class UiStatus : IStatusComplete
        {
            private readonly ProgressPanel _panel;
            private readonly StatusComplete _status;

            public UiStatus(ProgressPanel panel, StatusComplete status)
            {
                _panel = panel;
                _status = status;
            }

            /// <summary>
            /// The cancel members read the status directly on the caller's thread; only reports are
            /// posted to the panel.
            /// </summary>
            public WaitHandle CancelHandle { get { return _status.CancelHandle; } }
            public CancelReason CancelReason { get { return _status.CancelReason; } }
            /// <summary>
            /// Each report is posted with BeginInvoke, so the task does not wait for the UI to
            /// handle it.
            /// </summary>
            public void ReportComplete(CompleteDetail details) { _panel.OnUi(() => _status.ReportComplete(details)); }
            public void ReportStatus(StatusDetail status) { _panel.OnUi(() => _status.ReportStatus(status)); }
            public void ReportProgress(ProgressDetail progress) { _panel.OnUi(() => _status.ReportProgress(progress)); }
            public void ClearStatus() { _panel.OnUi(() => _status.ClearStatus()); }
            public void ReportError(ErrorDetail error) { _panel.OnUi(() => _status.ReportError(error)); }
            public void ReportData(object data) { _panel.OnUi(() => _status.ReportData(data)); }
        }

        private void OnUi(MethodInvoker action)
        {
            // Once the panel is disposed, reports are dropped, because BeginInvoke needs a live
            // window handle.
            if (IsDisposed)
                return;
            if (InvokeRequired)
                BeginInvoke(action);
            else
                action();
        }
    }
}
