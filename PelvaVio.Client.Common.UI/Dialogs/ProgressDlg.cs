using System;
using System.Threading;
using System.Windows.Forms;
using PelvaVio.Client.Common.UI.Controls;
using PelvaVio.Core.Threading.Implementation;
using PelvaVio.Core.Threading.Interfaces;

namespace PelvaVio.Client.Common.UI.Dialogs
{
    /// <summary>
    /// Runs a task while showing its progress, and closes when the task completes: OK on
    /// success, Cancel when it was cancelled (by the user's Cancel too), Abort when it failed
    /// (after showing the error).
    /// </summary>
    public class ProgressDlg : DialogBox
    {
        readonly ProgressPanel _progress;
        readonly StatusComplete _status = new StatusComplete();
        readonly ExecuteTaskDelegate _task;
        readonly bool _completesOnReturn;
        int _completed;

        ProgressDlg(ExecuteTaskDelegate task)
            : this(task, true)
        {
        }

        /// <param name="completesOnReturn">whether a task that returns without reporting its end has succeeded.</param>
        protected ProgressDlg(ExecuteTaskDelegate task, bool completesOnReturn)
            : base(DialogHeaderStyle.None, DialogFooterStyle.CancelOnly)
        {
            _task = task;
            _completesOnReturn = completesOnReturn;
            Text = "Please wait";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = MaximizeBox = false;
            Size = new System.Drawing.Size(400, 150);
            _progress = new ProgressPanel();
            _progress.Dock = DockStyle.Fill;
            _progress.CancelVisible = false;
            DialogBody.Controls.Add(_progress);
            CancelButton.DialogResult = DialogResult.None;
            CancelButton.Click += delegate { _progress.Cancel(CancelReason.User); };
            _status.OnComplete += status_OnComplete;
        }

        /// <summary>
        /// Shows the dialog over owner while task runs; the result tells how the task ended.
        /// </summary>
        public static DialogResult ShowDialog(IWin32Window owner, ExecuteTaskDelegate task)
        {
            using (ProgressDlg dlg = new ProgressDlg(task))
            {
                return dlg.ShowDialog(owner);
            }
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            _progress.RunTask(_status, delegate(IStatusComplete status)
            {
                _task(status);
                if (_completesOnReturn && Thread.VolatileRead(ref _completed) == 0)
                    status.ReportComplete(new CompleteDetail(CompleteStatus.Success));
            });
        }

        void status_OnComplete(object sender, CompleteEventArgs e)
        {
            if (Interlocked.Exchange(ref _completed, 1) != 0)
                return;
            MethodInvoker close = delegate
            {
                if (IsDisposed || !Visible)
                    return;
                if (e.Data.Success == CompleteStatus.Success)
                    DialogResult = DialogResult.OK;
                else if (e.Data.Success == CompleteStatus.Cancelled)
                    DialogResult = DialogResult.Cancel;
                else
                {
                    if (e.Data.Error != null)
                        MessageBox.Show(this, e.Data.Error.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    DialogResult = DialogResult.Abort;
                }
            };
            if (InvokeRequired)
                BeginInvoke(close);
            else
                close();
        }
    }
}
