using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace PelvaVio.Client.SignUp.Dialogs
{
    /// <summary>
    /// A small window over the owner's form that says what is going on while a BackgroundWorker
    /// runs; the owner closes it on the UI thread when the work is done (under Mono the worker's
    /// RunWorkerCompleted may come on another thread, late).
    /// </summary>
    public class WaitDialog : Form
    {
        private readonly Control _owner;
        private readonly BackgroundWorker _worker;

        public WaitDialog(Control owner, BackgroundWorker worker, string text)
        {
            _owner = owner;
            _worker = worker;
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            ControlBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(300, 70);
            Controls.Add(new Label { Text = text, Location = new Point(12, 10), Size = new Size(276, 20) });
            Controls.Add(new ProgressBar { Style = ProgressBarStyle.Marquee, Location = new Point(12, 38), Size = new Size(276, 16) });
        }

        /// <summary>Shows the window over the owner's form unless the worker is already done.</summary>
        public void ShowMe()
        {
            if (!_worker.IsBusy)
                return;
            Form form = _owner.FindForm();
            if (form != null)
            {
                StartPosition = FormStartPosition.Manual;
                Location = new Point(form.Left + (form.Width - Width) / 2, form.Top + (form.Height - Height) / 2);
                Show(form);
            }
            else
                Show();
        }
    }
}
