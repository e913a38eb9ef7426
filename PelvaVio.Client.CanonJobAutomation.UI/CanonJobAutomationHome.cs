/*
 * A fixed-size dialog whose Register button first checks that CaptureOnTouch can take jobs and
 * then registers them, listing one row per scanner status; Close ends it with OK.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using PelvaVio.Client.CanonJobAutomation.UI.CanonIntegration;

namespace PelvaVio.Client.CanonJobAutomation.UI
{
    /// <summary>
    /// The "Canon Job Automation" dialog: Register adds the two BelnoRen scan jobs ("BelnoRen Toolbar"
    /// and "BelnoRen Inbox") to each CaptureOnTouch scanner the user has set up, and lists the outcome
    /// per scanner. When CaptureOnTouch can't take jobs, the reason is shown instead.
    /// </summary>
    public class CanonJobAutomationHome : Form
    {
        private readonly CanonJobAutomationDlg.Context _context;

        private Label _lblIntro;
        private ListView _lstStatus;
        private ColumnHeader _colScanner;
        private ColumnHeader _colStatus;
        private Button _btnRegister;
        private Button _btnClose;

        public CanonJobAutomationHome(CanonJobAutomationDlg.Context context)
        {
            _context = context;
            InitializeComponent();
        }

        private void _btnRegister_Click(object sender, EventArgs e)
        {
            // Clearing first means each click shows only the outcome of that run.
            _lstStatus.Items.Clear();
            try
            {
                JobAutomationRegistrationUtil.AssertConfigurable();
            }
            catch (Exception ex)
            {
                // When the check throws, its message fills the Status column with the Scanner
                // column left blank, and nothing is registered.
                _lstStatus.Items.Add(new ListViewItem(new[] { string.Empty, ex.Message }));
                return;
            }

            foreach (COTRegistrationStatus status in JobAutomationRegistrationUtil.RegisterCaptureOnTouchJobs())
            {
                _lstStatus.Items.Add(new ListViewItem(new[] { status.ScannerName, status.Status }));
            }
        }

        /// <summary>
        /// Register is the AcceptButton, so Enter starts registration; Close is the CancelButton,
        /// so Escape closes the dialog.
        /// </summary>
        private void InitializeComponent()
        {
            this._lblIntro = new Label();
            this._lstStatus = new ListView();
            this._colScanner = new ColumnHeader();
            this._colStatus = new ColumnHeader();
            this._btnRegister = new Button();
            this._btnClose = new Button();
            this.SuspendLayout();
            //
            // _lblIntro
            //
            this._lblIntro.Location = new Point(12, 9);
            this._lblIntro.Name = "_lblIntro";
            this._lblIntro.Size = new Size(460, 40);
            this._lblIntro.Text = "Adds the scan jobs \"BelnoRen Toolbar\" and \"BelnoRen Inbox\" to your Canon CaptureOnTouch scanners.";
            //
            // _lstStatus
            //
            this._lstStatus.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this._lstStatus.Columns.AddRange(new[] { this._colScanner, this._colStatus });
            this._lstStatus.FullRowSelect = true;
            this._lstStatus.Location = new Point(12, 52);
            this._lstStatus.Name = "_lstStatus";
            this._lstStatus.Size = new Size(460, 160);
            this._lstStatus.View = View.Details;
            //
            // _colScanner
            //
            this._colScanner.Text = "Scanner";
            this._colScanner.Width = 120;
            //
            // _colStatus
            //
            this._colStatus.Text = "Status";
            this._colStatus.Width = 330;
            //
            // _btnRegister
            //
            this._btnRegister.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this._btnRegister.Location = new Point(266, 226);
            this._btnRegister.Name = "_btnRegister";
            this._btnRegister.Size = new Size(100, 23);
            this._btnRegister.Text = "&Register";
            this._btnRegister.Click += new EventHandler(this._btnRegister_Click);
            //
            // _btnClose
            //
            this._btnClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this._btnClose.DialogResult = DialogResult.OK;
            this._btnClose.Location = new Point(372, 226);
            this._btnClose.Name = "_btnClose";
            this._btnClose.Size = new Size(100, 23);
            this._btnClose.Text = "&Close";
            //
            // CanonJobAutomationHome
            //
            this.AcceptButton = this._btnRegister;
            this.CancelButton = this._btnClose;
            this.ClientSize = new Size(484, 261);
            this.Controls.Add(this._lblIntro);
            this.Controls.Add(this._lstStatus);
            this.Controls.Add(this._btnRegister);
            this.Controls.Add(this._btnClose);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Name = "CanonJobAutomationHome";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Canon Job Automation - BelnoRen";
            this.ResumeLayout(false);
        }
    }
}
