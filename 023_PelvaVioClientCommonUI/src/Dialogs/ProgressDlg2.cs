using System;
using System.Windows.Forms;
using PelvaVio.Client.Common.UI.Controls;
using PelvaVio.Core.Threading.Implementation;
using PelvaVio.Core.Threading.Interfaces;

namespace PelvaVio.Client.Common.UI.Dialogs
{
    /// <summary>
    /// Shows the progress of a task that may finish after its delegate returns (one that only
    /// starts the work, such as a scan queued elsewhere): the dialog closes when the task reports
    /// its completion, OK on success, Cancel when it was cancelled (by the user's Cancel too),
    /// Abort when it failed (after showing the error).
    /// </summary>
    public class ProgressDlg2 : DialogBox
    {
        readonly ProgressPanel _progress;
        readonly StatusComplete _status = new StatusComplete();
        readonly Action<IStatusComplete> _task;

        public ProgressDlg2(Action<IStatusComplete> task)
            : base(DialogHeaderStyle.None, DialogFooterStyle.CancelOnly)
        {
            _task = task;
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

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            _progress.RunTask(_status, delegate(IStatusComplete status) { _task(status); });
        }

        void status_OnComplete(object sender, CompleteEventArgs e)
        {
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
