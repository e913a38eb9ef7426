/*
 * Shows a progress window for one QBFixer run of the chosen FixType. The fix starts once the form
 * is first shown, each PropertyChanged of the fixer copies its Progress and StatusMessage into the
 * bar and label, and Completed turns the button from Cancel into Close. Before Completed, a click
 * only reaches the handler returned by CancelProcess, because _button_Click does nothing yet.
 * After Completed, the same click also closes the form, which ends Application.Run in
 * Program.Main.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace VistaQBFix
{
    /// <summary>
    /// Shows the fixer's progress and status; starts the fix when shown. Cancel asks the fixer to
    /// stop; once the fix has ended the button closes the window.
    /// </summary>
    internal class FixerForm : Form
    {
        readonly QBFixer _fixer;
        readonly FixType _fixType;
        readonly ProgressBar _progress;
        readonly Label _status;
        readonly Button _button;
        /// <summary>
        /// Set only by _fixer_Completed. Until it is true, the button does not close the window.
        /// </summary>
        bool _done;

        public FixerForm(QBFixer fixer, FixType fixType)
        {
            _fixer = fixer;
            _fixType = fixType;

            Text = Resources.Title;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(420, 130);

            _status = new Label { Location = new Point(12, 12), Size = new Size(396, 40), Text = fixer.StatusMessage };
            _progress = new ProgressBar { Location = new Point(12, 58), Size = new Size(396, 20), Minimum = 0, Maximum = 100 };
            _button = new Button { Location = new Point(333, 94), Size = new Size(75, 25), Text = Resources.Cancel };
            Controls.AddRange(new Control[] { _status, _progress, _button });

            _button.Click += new EventHandler(_button_Click);
            // The handler returned by CancelProcess is attached beside _button_Click, so both run
            // on every click of the one button.
            _button.Click += _fixer.CancelProcess();
            _fixer.PropertyChanged += new PropertyChangedEventHandler(_fixer_PropertyChanged);
            _fixer.Completed += new EventHandler(_fixer_Completed);
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            // The fixer is started after the window is visible, so its first status reports land
            // on a shown form.
            _fixer.Start(this, _fixType);
        }

        void _fixer_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // ProgressBar.Value throws outside Minimum..Maximum, so the fixer's Progress must stay
            // within 0..100. The percents in SV are 5, 20, 60 and 100.
            _progress.Value = _fixer.Progress;
            _status.Text = _fixer.StatusMessage;
        }

        void _fixer_Completed(object sender, EventArgs e)
        {
            _done = true;
            _status.Text = _fixer.StatusMessage;
            _button.Text = Resources.Close;
        }

        void _button_Click(object sender, EventArgs e)
        {
            if (_done)
                Close();
        }
    }
}
