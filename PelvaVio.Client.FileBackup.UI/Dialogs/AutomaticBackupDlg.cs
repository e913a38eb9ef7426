/*
 * Shows a reminder that offers an automatic backup of one item now, or lets the user postpone it.
 * The constructor retries the item's backup/restore lock and then shows either the ready banner or
 * the warning banner. When the saved auto-start option is on, Load either clicks Backup Now at
 * once or starts a 30-second timer that keeps retrying the lock. Backup Now runs the task in a
 * progress panel, and its completion sets _result to OK and closes the form. The dialog takes
 * connection events from Load until it is disposed, and a lost connection closes it with Cancel.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using PelvaVio.Core.EventBroker;
using PelvaVio.Client.BusinessObjects;
using PelvaVio.Client.Common.Interfaces.Events;
using PelvaVio.Client.Common.Interfaces.Tasks;
using PelvaVio.Client.Common.UI.Controls;
using PelvaVio.Client.Common.UI.Dialogs;
using PelvaVio.Core;
using PelvaVio.Core.Threading;
using PelvaVio.Core.Threading.Interfaces;
using PelvaVio.Core.Threading.Implementation;
using PelvaVio.Core.Utils;
using PelvaVio.Core.Log;

namespace PelvaVio.Client.FileBackup.UI.Dialogs
{
	public class AutomaticBackupDlg : DialogBox
	{
		private readonly bool _autoStarted;
		private LinkLabel _retry;
		private AutomaticBackupTask _context;
		private CheckBox _waitForUser;
		private System.ComponentModel.IContainer components;
		private BannerWarning _bannerWarning;
		private BannerReady _bannerReady;
		private Panel _body;
		private Label _lblName;
		private Label lblNumBkups;
		private BindingSource _binding;
		private Label _lastBackupTxt;
		private LinkLabel _manage;
		private Panel panel1;
		private Timer _timer;
		/// <summary>
		/// The result the form reports when it closes. AutomaticBackupDlg_FormClosing copies it
		/// into DialogResult, so the OK from a finished backup survives the close.
		/// </summary>
		DialogResult _result = DialogResult.Cancel;

		public AutomaticBackupDlg(AutomaticBackupTask context)
			: base(DialogHeaderStyle.Standard, DialogFooterStyle.OkCancel)
		{
			_context = context;

			int num = 3;
			// Tries up to three times to get the lock before any UI is built, so the dialog can
			// open straight into the ready state. Once the third retry has run, the loop stops
			// even if the lock is still held.
			while (_context.BackupInfo.CanBackupNow == false)
			{
				// Trace: if the lock stays held, num goes 2, 1, 0 and the break fires after the
				// third retry. If the first retry frees it, the loop condition ends with num at 2.
				num--;

				_context.BackupInfo.RetryBackupRestoreLock();

				if (num == 0)
					break;
			}


			// Paired with ResumeLayout(false) below, so the controls added and changed here are
			// laid out once.
			SuspendLayout();
			
			InitializeComponent();

			TopMost = true;
			// Must come after InitializeComponent, because it reads _bannerWarning.Width and adds
			// a child to the banner.
			InitializeRetry();
			CancelButton.Text = Resources.Postpone;

			// Read after the retry loop, so it reflects the loop's outcome. Later it changes only
			// through _retry_LinkClicked.
			bool canBackup = _context.BackupInfo.CanBackupNow;

			AcceptButton.Text = Resources.BackupNow;
			AcceptButton.Enabled = canBackup;
			AcceptButton.Click += AcceptButton_Click;
			// None keeps the dialog open after the click. It closes only from _status_OnComplete
			// once the backup has finished.
			AcceptButton.DialogResult = DialogResult.None;

			_bannerWarning.Visible = (!canBackup);
			_bannerReady.Visible = (canBackup);

			_lblName.Text = Resources.TypeNameFormat(context.BackupInfo.ItemType);
			_lastBackupTxt.Text = TextUtils.LastBackupTimeAsString(context.BackupInfo);
			// Feeds label1 (ItemName) and label3 (NumberOfBackups) through the bindings set up in
			// InitializeComponent.
			_binding.DataSource = context.BackupInfo;

			// Read once. Later checkbox changes save the option but never change this dialog's
			// minimize, activation or load-time start behavior.
			_autoStarted = AutoStartBackup;

			_waitForUser = new CheckBox();
			_waitForUser.Checked = _autoStarted;
			_waitForUser.CheckedChanged += _waitForUser_CheckChanged;
			_waitForUser.Name = "_waitForUser";
			_waitForUser.Text = Resources.AutoStartBackupChkBx;
			_waitForUser.AutoSize = true;
			_waitForUser.Location = new Point(10, 10);
			_waitForUser.BackColor = Color.Transparent;
			// Placed in the button panel next to Backup Now and Postpone rather than in the body.
			this.DialogButtonPanel.Controls.Add(_waitForUser);

			// Tab order runs checkbox, Backup Now, then Postpone.
			this._waitForUser.TabIndex = 0;
			this.AcceptButton.TabIndex = 1;
			this.CancelButton.TabIndex = 2;

			if(_autoStarted)
			{
				// An auto-started dialog opens minimized. It stays topmost only when it has to
				// wait for the lock.
				this.WindowState = FormWindowState.Minimized;

                if(canBackup)
                {
                    this.TopMost = false;
                }
                else
                {
                    _bannerWarning.Text = Resources.WarningWaitingTitle;
                    _bannerWarning.Description = Resources.WarningWaitingMessage;
                }
			}
            ResumeLayout(false);

            this.Disposed += AutomaticBackupDlg_Disposed;
			this.Load += AutomaticBackupDlg_Load;
			this.FormClosing += AutomaticBackupDlg_FormClosing;
		}


		void AcceptButton_Click(object sender, EventArgs e)
		{
			// The task is only built here. It runs when panel.RunTask is called at the end of this
			// method.
			ExecuteTaskDelegate task = _context.BackupInfo.CreateBackupTask(Resources.DefaultAutomaticBackupName
								 , _context.BackupInfo.AutomaticKeepForever, true);

			// Stops the timer and disables Postpone so a running backup can't be started again or
			// cut short.
			_timer.Enabled = false;
			CancelButton.Enabled = false;
			AcceptButton.Enabled = false;

			// Its OnComplete is the only path that sets _result to OK.
			StatusComplete status = new StatusComplete();
			status.OnComplete += _status_OnComplete;
			
			ProgressPanel panel = new ProgressPanel();
			panel.Text = Resources.BackupProgress;
			panel.Dock = DockStyle.Bottom;
			_bannerReady.Visible = false;
			_bannerWarning.Visible = false;
			
			// The panel docks at the bottom of DialogBody, where the banners that were just hidden
			// had been.
			DialogBody.Controls.Add(panel);

			panel.RunTask(status, task);
		}


        void _waitForUser_CheckChanged(object sender, EventArgs args)
        {
            // Each toggle writes the option at once. _timer_Tick also reads the checkbox directly,
            // so unchecking it pauses the retries as well.
            AutoStartBackup = _waitForUser.Checked;
        }

        /// <summary>
        /// Gets or sets whether automatic backups will proceed without prompting
        /// </summary>
        bool AutoStartBackup
        {
            get
            {
                // Fetches the options on every read. The constructor reads the value only once.
                OptionsConfig options = OptionsConfig.Fetch();
                return options.AutoBackupWithoutPrompt;
            }
            set
            {
                // A failed save is logged, not rethrown, so the checkbox can show a state that was
                // not stored.
                try
                {
                    OptionsConfig options = OptionsConfig.Fetch();
                    options.AutoBackupWithoutPrompt = value;
                    // ApplyEdit commits the edit before Save persists it.
                    options.ApplyEdit();
                    options.Save();
                }
                catch (Exception e)
                {
                    LogManager.GetLogger().Error(e);
                }
            }
        }

		protected override bool ShowWithoutActivation
		{
			get
			{
				// An auto-started dialog appears without taking focus from the user's current
				// window.
				return _autoStarted || base.ShowWithoutActivation;
			}
		}

		private void AutomaticBackupDlg_ManageClick(object sender, EventArgs e)
		{
			string manageUrl = _context.BackupInfo.ManageUrl;
			// Errors from launching the browser go to ExceptionHandling instead of escaping the
			// click handler.
			try
			{
				ServiceManager.Get<IClientBrowser>().Launch(manageUrl);
			}
			catch(Exception exc)
			{
				ExceptionHandling.Instance.OnError(exc);
			}
		}

		private void AutomaticBackupDlg_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Every close path, including Postpone and the title-bar close, reports _result. That
			// stays Cancel unless a backup has completed.
			DialogResult = _result;
		}

		private void AutomaticBackupDlg_Load(object sender, EventArgs e)
		{
			// Paired with the unregister in AutomaticBackupDlg_Disposed.
			ServiceManager.Instance.Get<IEventBroker>().RegisterSubscriber(this);

			if(_autoStarted)
			{
				// Enabled still holds the lock state from the constructor. When it is true, the
				// backup starts at once, and the return skips the timer.
				if(AcceptButton.Enabled)
				{
					AcceptButton.PerformClick();
					return;
				}

				// Nothing starts the timer unless the dialog was auto-started.
				_timer.Enabled = true;
			}
		}

		/// <summary>
		/// Fires every 30 s, and only after an auto-started load found the item locked. Each tick
		/// retries the lock and starts the backup once it is free. Unchecking the box stops this.
		/// </summary>
		private void _timer_Tick(object sender, EventArgs e)
		{
			if (_waitForUser.Checked)
			{
				_retry_LinkClicked(null, null);
				// True only if the retry just freed the lock. AcceptButton_Click then disables the
				// timer, so the backup cannot start twice.
				if(AcceptButton.Enabled)
				{
					AcceptButton.PerformClick();
				}
			}
		}

		private void AutomaticBackupDlg_Disposed(object sender, EventArgs e)
		{
			ServiceManager.Instance.Get<IEventBroker>().UnregisterSubscriber(this);
		}

		void _status_OnComplete(object sender, CompleteEventArgs e)
		{
			// Set before Close, so the FormClosing handler copies OK into DialogResult.
			_result = DialogResult.OK;
			Close();
		}

		[EventSubscription("event://PelvaVio/ConnectionChanged")]
		public void OnConnectionChanged(object sender, ConnectionChangedEventArgs args)
		{
			// Only a lost connection acts. A regained connection is ignored.
			if(args.Data.CanConnect == false)
			{
				// _result is set as well, since the FormClosing handler overwrites DialogResult
				// with it.
				_result = DialogResult.Cancel;
				DialogResult = DialogResult.Cancel;
				Close();
			}
		}

		#region Retry
		private void InitializeRetry()
		{
			_retry = new LinkLabel();

			_retry.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			_retry.AutoSize = true;
			_retry.BackColor = System.Drawing.Color.Transparent;
			// With the top-right anchor, the link keeps its distance from the banner's right edge,
			// 75 px in from the width the banner had at this point.
			_retry.Location = new System.Drawing.Point(this._bannerWarning.Width - 75, 3);
			_retry.Name = "_retry";
			_retry.Size = new System.Drawing.Size(32, 13);
			_retry.TabIndex = 4;
			_retry.TabStop = true;
			_retry.Text = "Retry";
			_retry.LinkClicked += _retry_LinkClicked;


			_bannerWarning.Controls.Add(_retry);
			// Moves the link to the front of the z-order so the banner's own content doesn't cover
			// it.
			_bannerWarning.Controls.SetChildIndex(_retry, 0);
		}

		/// <summary>
		/// The timer also calls this with null arguments, so it must not use sender or e.
		/// </summary>
		private void _retry_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			this._context.BackupInfo.RetryBackupRestoreLock();

			bool canBackup = _context.BackupInfo.CanBackupNow;
			// Keeps the button and the two banners in step with the fresh lock state, just as the
			// constructor set them.
			AcceptButton.Enabled = canBackup;

			_bannerWarning.Visible = (!canBackup);
			_bannerReady.Visible = (canBackup);
		}
		#endregion

		#region Designer
		protected override void Dispose(bool disposing)
		{
			// components owns _binding and _timer, so disposing it also disposes the timer.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

        /// <summary>
        /// Builds a three-row table with a 120-pixel label column, each row 20 pixels high, above
        /// two banners docked at the bottom, of which only one is shown at a time. It also hides
        /// the Manage link and sets the timer to 30000 ms, which is 30 seconds.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            PelvaVio.Client.Common.UI.Controls.HeaderLabel _headerLbl = new HeaderLabel();
            System.Windows.Forms.TableLayoutPanel layout = new System.Windows.Forms.TableLayoutPanel();
            this._lblName = new System.Windows.Forms.Label();
            System.Windows.Forms.Label lblLastBkup = new System.Windows.Forms.Label();
            this.lblNumBkups = new System.Windows.Forms.Label();
            this._binding = new System.Windows.Forms.BindingSource(this.components);
            System.Windows.Forms.Label label1 = new System.Windows.Forms.Label();
            this._lastBackupTxt = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this._manage = new System.Windows.Forms.LinkLabel();
            System.Windows.Forms.Label label3 = new System.Windows.Forms.Label();
            this._bannerReady = new PelvaVio.Client.Common.UI.Controls.BannerReady();
            this._bannerWarning = new PelvaVio.Client.Common.UI.Controls.BannerWarning();
            this._body = new System.Windows.Forms.Panel();
            this._timer = new System.Windows.Forms.Timer(this.components);
            this.DialogBody.SuspendLayout();
            layout.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._binding)).BeginInit();
            this.panel1.SuspendLayout();
            this._body.SuspendLayout();
            this.SuspendLayout();
            // 
            // DialogBody
            // 
            this.DialogBody.Controls.Add(this._body);
            this.DialogBody.Controls.Add(this._bannerWarning);
            this.DialogBody.Controls.Add(this._bannerReady);
            this.DialogBody.Padding = new System.Windows.Forms.Padding(0);
            this.DialogBody.Size = new System.Drawing.Size(412, 200);
            // 
            // _headerLbl
            // 
            _headerLbl.Dock = System.Windows.Forms.DockStyle.Top;
            _headerLbl.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            _headerLbl.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(153)))));
            _headerLbl.Location = new System.Drawing.Point(0, 0);
            _headerLbl.MaximumSize = new System.Drawing.Size(99999, 24);
            _headerLbl.MinimumSize = new System.Drawing.Size(5, 24);
            _headerLbl.Name = "_headerLbl";
            _headerLbl.Padding = new System.Windows.Forms.Padding(2);
            _headerLbl.Size = new System.Drawing.Size(412, 24);
            _headerLbl.TabIndex = 0;
            _headerLbl.TabStop = false;
            _headerLbl.Text = "Automatic Backup to BelnoRen";
            _headerLbl.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // layout
            // 
            layout.ColumnCount = 2;
            layout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 120F));
            layout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            layout.Controls.Add(this._lblName, 0, 0);
            layout.Controls.Add(lblLastBkup, 0, 1);
            layout.Controls.Add(this.lblNumBkups, 0, 2);
            layout.Controls.Add(label1, 1, 0);
            layout.Controls.Add(this._lastBackupTxt, 1, 1);
            layout.Controls.Add(this.panel1, 1, 2);
            layout.Dock = System.Windows.Forms.DockStyle.Top;
            layout.Location = new System.Drawing.Point(0, 24);
            layout.Name = "layout";
            layout.RowCount = 3;
            layout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            layout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            layout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            layout.Size = new System.Drawing.Size(412, 60);
            layout.TabIndex = 1;
            // 
            // _lblName
            // 
            this._lblName.Dock = System.Windows.Forms.DockStyle.Fill;
            this._lblName.Location = new System.Drawing.Point(3, 0);
            this._lblName.Name = "_lblName";
            this._lblName.Size = new System.Drawing.Size(114, 20);
            this._lblName.TabIndex = 0;
            this._lblName.Text = "{0} Name:";
            this._lblName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblLastBkup
            // 
            lblLastBkup.Dock = System.Windows.Forms.DockStyle.Fill;
            lblLastBkup.Location = new System.Drawing.Point(3, 20);
            lblLastBkup.Name = "lblLastBkup";
            lblLastBkup.Size = new System.Drawing.Size(114, 20);
            lblLastBkup.TabIndex = 1;
            lblLastBkup.Text = "Last Backup:";
            lblLastBkup.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblNumBkups
            // 
            this.lblNumBkups.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblNumBkups.Location = new System.Drawing.Point(3, 40);
            this.lblNumBkups.Name = "lblNumBkups";
            this.lblNumBkups.Size = new System.Drawing.Size(114, 20);
            this.lblNumBkups.TabIndex = 2;
            this.lblNumBkups.Text = "Saved Backups:";
            this.lblNumBkups.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _binding
            // 
            this._binding.DataSource = typeof(PelvaVio.Client.Common.Interfaces.IBackupItem);
            // 
            // label1
            // 
            label1.DataBindings.Add(new System.Windows.Forms.Binding("Text", this._binding, "ItemName", true));
            label1.Dock = System.Windows.Forms.DockStyle.Fill;
            label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            label1.Location = new System.Drawing.Point(123, 0);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(286, 20);
            label1.TabIndex = 3;
            label1.Text = "(Name)";
            label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _lastBackupTxt
            // 
            this._lastBackupTxt.Dock = System.Windows.Forms.DockStyle.Fill;
            this._lastBackupTxt.Location = new System.Drawing.Point(123, 20);
            this._lastBackupTxt.Name = "_lastBackupTxt";
            this._lastBackupTxt.Size = new System.Drawing.Size(286, 20);
            this._lastBackupTxt.TabIndex = 4;
            this._lastBackupTxt.Text = "(Backup Date)";
            this._lastBackupTxt.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this._manage);
            this.panel1.Controls.Add(label3);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(120, 40);
            this.panel1.Margin = new System.Windows.Forms.Padding(0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(292, 20);
            this.panel1.TabIndex = 5;
            // 
            // _manage
            // 
            this._manage.Dock = System.Windows.Forms.DockStyle.Right;
            this._manage.Location = new System.Drawing.Point(192, 0);
            this._manage.Name = "_manage";
            this._manage.Size = new System.Drawing.Size(100, 20);
            this._manage.TabIndex = 2;
            this._manage.TabStop = true;
            this._manage.Text = "Manage...";
            this._manage.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._manage.Click += new System.EventHandler(this.AutomaticBackupDlg_ManageClick);
            this._manage.Visible = false;
            // 
            // label3
            // 
            label3.DataBindings.Add(new System.Windows.Forms.Binding("Text", this._binding, "NumberOfBackups", true));
            label3.Dock = System.Windows.Forms.DockStyle.Fill;
            label3.Location = new System.Drawing.Point(0, 0);
            label3.Name = "label3";
            label3.Size = new System.Drawing.Size(292, 20);
            label3.TabIndex = 5;
            label3.Text = "(Number of Backups)";
            label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _bannerReady
            // 
            this._bannerReady.BackColor = System.Drawing.SystemColors.Control;
            this._bannerReady.Description = "You can lock your computer but do not logout or shut down while backup is running." +
    "";
            this._bannerReady.Dock = System.Windows.Forms.DockStyle.Bottom;
            this._bannerReady.Location = new System.Drawing.Point(0, 140);
            this._bannerReady.MaximumSize = new System.Drawing.Size(32767, 60);
            this._bannerReady.MinimumSize = new System.Drawing.Size(50, 60);
            this._bannerReady.Name = "_bannerReady";
            this._bannerReady.Padding = new System.Windows.Forms.Padding(60, 3, 10, 3);
            this._bannerReady.Size = new System.Drawing.Size(412, 60);
            this._bannerReady.TabIndex = 0;
            this._bannerReady.Text = "Click Backup to start the backup process.";
            // 
            // _bannerWarning
            // 
            this._bannerWarning.BackColor = System.Drawing.SystemColors.Control;
            this._bannerWarning.Description = "Verify that the file is not currently in use to backup now. \r\nClick Postpone to be reminded again later.";
            this._bannerWarning.Dock = System.Windows.Forms.DockStyle.Bottom;
            this._bannerWarning.Location = new System.Drawing.Point(0, 80);
            this._bannerWarning.MaximumSize = new System.Drawing.Size(32767, 60);
            this._bannerWarning.MinimumSize = new System.Drawing.Size(50, 60);
            this._bannerWarning.Name = "_bannerWarning";
            this._bannerWarning.Padding = new System.Windows.Forms.Padding(60, 3, 10, 3);
            this._bannerWarning.Size = new System.Drawing.Size(412, 60);
            this._bannerWarning.TabIndex = 1;
            this._bannerWarning.Text = "Backup cannot proceed.";
            // 
            // _body
            // 
            this._body.Controls.Add(layout);
            this._body.Controls.Add(_headerLbl);
            this._body.Dock = System.Windows.Forms.DockStyle.Fill;
            this._body.Location = new System.Drawing.Point(0, 0);
            this._body.Name = "_body";
            this._body.Size = new System.Drawing.Size(412, 80);
            this._body.TabIndex = 2;
            // 
            // _timer
            // 
            this._timer.Interval = 30000;
            this._timer.Tick += new System.EventHandler(this._timer_Tick);
            // 
            // AutomaticBackupDlg
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(412, 273);
            this.MinimumSize = new System.Drawing.Size(378, 300);
            this.Name = "AutomaticBackupDlg";
            this.Text = "Automatic Backup Reminder";
            this.DialogBody.ResumeLayout(false);
            layout.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._binding)).EndInit();
            this.panel1.ResumeLayout(false);
            this._body.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion
	}
}
