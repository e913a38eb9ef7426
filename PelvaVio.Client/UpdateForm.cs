/*
 * UpdateDetails carries the result of an update check, and UpdateForm is the dialog that runs that
 * check and lets the user start the install. When shown, the dialog adds its panels and runs the
 * updater's check task through a progress panel, with a StatusComplete object reporting back.
 * OnData hands over the UpdateDetails, and OnComplete either reveals the available-updates panel
 * and enables Accept or closes the dialog. Accept builds an install task from that panel, runs it
 * and keeps it for the Task property. The form stays subscribed to the event broker from Load
 * until Disposed, so a lost connection can cancel it.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using PelvaVio.Client.Common.Interfaces.Events;
using PelvaVio.Client.Common.UI.Controls;
using PelvaVio.Client.Common.UI.Dialogs;
using PelvaVio.Resources;

using PelvaVio.Core;
using PelvaVio.Core.Threading;
using PelvaVio.Core.Threading.Implementation;
using PelvaVio.Core.Threading.Interfaces;
using PelvaVio.Core.EventBroker;

using PelvaVio.Client.BusinessObjects;

namespace PelvaVio
{
    /// <summary>
    /// The parameterless constructor leaves both fields null, which means no update is required.
    /// </summary>
    public class UpdateDetails
    {
        UpdatePackage _package;
        Update _update;

        public UpdateDetails(UpdatePackage package, Update update)
        {
            _package = package;
            _update = update;
        }

        public UpdateDetails()
        {
        }

        public Update Update
        {
            get { return _update; }
        }

        public UpdatePackage Package
        {
            get { return _package; }
        }

        /// <summary>
        /// True exactly when a package is present; the Update value plays no part.
        /// </summary>
        public bool UpdateRequired
        {
            get { return _package != null; }
        }
    }

    public class UpdateForm : DialogBox
    {
        private UpdateDetails _details;
        /// <summary>
        /// Passed to the progress panel when the dialog closes; it changes to Exception only when
        /// the connection is lost.
        /// </summary>
        private CancelReason _reason = CancelReason.UserCancelled;
        private ExecuteTaskDelegate _task;
        private AvailableUpdatesPanel _available = new AvailableUpdatesPanel();
        private ProgressPanel _progress = null;
        private StatusComplete _status = new StatusComplete();
        private Panel _body;
        /// <summary>
        /// Set when the dialog was opened by an automatic (scheduled) check rather than by the user.
        /// </summary>
        private readonly bool _automaticUpdate;

        public UpdateForm(bool automaticUpdate)
            : this()
        {
            _automaticUpdate = automaticUpdate;
        }

        public UpdateForm()
            : base(DialogHeaderStyle.Description, DialogFooterStyle.AcceptCancel)
        {
            //
            // Required for Windows Form Designer support
            //
            base.SuspendLayout();
            TitleText = ResourceStrings.BelnoRenClientUpdaterText;
            SubTitleText = ResourceStrings.BelnoRenClientUpdaterSubText;
            HeaderImage = Artwork.about_48;

            InitializeComponent();

            // Accept stays disabled until the check completes and OnComplete enables it.
            AcceptButton.Enabled = false;
            CancelButton.Enabled = true;
            this.AcceptButton.Click += new EventHandler(AcceptButton_Click);
            // Because a DialogResult is set, clicking Accept closes the modal dialog after the
            // Click handler returns, so the install task runs before the form closes.
            this.AcceptButton.DialogResult = DialogResult.OK;
            this.CancelButton.DialogResult = DialogResult.Cancel;

            base.ResumeLayout(false);
            this.Disposed += new EventHandler(AutomaticBackupDlg_Disposed);
            this.Load += new EventHandler(AutomaticBackupDlg_Load);
            this.FormClosing += new FormClosingEventHandler(AutomaticBackupDlg_FormClosing);
        }

        void _status_OnData(object sender, DataDetailEventArgs e)
        {
            // Data of any other type leaves _details null, which an automatic check treats as
            // nothing to install.
            _details = e.Data as UpdateDetails;
        }

        private void AddCurrentPanel()
        {
            CurrentVersionPanel pnl = new CurrentVersionPanel();
            pnl.Dock = DockStyle.Top;
            this.DialogBody.Controls.Add(pnl);
        }

        private ProgressPanel AddProgressPanel()
        {
            ProgressPanel prgPanel = new ProgressPanel();
            prgPanel.CancelVisible = false;
            prgPanel.Dock = DockStyle.Top;
            this.DialogBody.Controls.Add(prgPanel);
            return prgPanel;
        }

        private void AddAvailablePanel()
        {
            _available.Dock = DockStyle.Top;
            _available.Visible = false;
            this.DialogBody.Controls.Add(_available);
        }

        protected override void Shown()
        {
            base.Shown();

            ExecuteTaskDelegate task = ServiceManager.Instance.Get<IUpdater>().CreateCheckForUpdateTask();
            AddAvailablePanel();
            _progress = AddProgressPanel();
            AddCurrentPanel();
            // The status handlers are attached before RunTask so the check's data and completion
            // events are not missed.
            _status.OnComplete += new EventHandler<CompleteEventArgs>(_status_OnComplete);
            _status.OnData += new EventHandler<DataDetailEventArgs>(_status_OnData);
            _progress.RunTask(_status, task);
        }

        private void AcceptButton_Click(object sender, EventArgs e)
        {
            _task = _available.CreateTask();
            // Invoked directly with a status that discards progress; the delegate stays in _task
            // and is returned by Task afterwards.
            _task(new NullStatus());
        }

        private void AutomaticBackupDlg_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Detaching first keeps a late completion from touching the form while it closes.
            _status.OnComplete -= new EventHandler<CompleteEventArgs>(_status_OnComplete);
            _status.OnData -= new EventHandler<DataDetailEventArgs>(_status_OnData);
            // Any close reason other than None cancels the running check with _reason and turns
            // the result into Cancel; reason None leaves OK.
            if (!(e.CloseReason == CloseReason.None))
            {
                if (_progress != null)
                    _progress.Cancel(_reason);
                this.DialogResult = DialogResult.Cancel;
            }
            else
                this.DialogResult = DialogResult.OK;
        }

        private void AutomaticBackupDlg_Load(object sender, EventArgs e)
        {
            ServiceManager.Instance.Get<IEventBroker>().RegisterSubscriber(this);
        }

        private void AutomaticBackupDlg_Disposed(object sender, EventArgs e)
        {
            ServiceManager.Instance.Get<IEventBroker>().UnregisterSubscriber(this);
        }

        private void _status_OnComplete(object sender, CompleteEventArgs e)
        {
            _available.Visible = true;
            this.AcceptButton.Enabled = true;
            // Every outcome first shows the panel and enables Accept; error and cancel hide the
            // panel again and close through the Cancel button.
            switch (e.Data.Success)
            {
                case CompleteStatus.Success:
                    {
                        // An automatic check that finds nothing to install closes without showing.
                        if (_automaticUpdate && (_details == null || !_details.UpdateRequired))
                        {
                            // Example: a scheduled check whose UpdateDetails has no package closes
                            // with Cancel and never calls SetPackage.
                            CancelButton.PerformClick();
                            break;
                        }
                        _available.SetPackage(_details);
                    }
                    break;
                case CompleteStatus.Error:
                    _available.Visible = false;
                    // The error is reported through the shared exception handler before the dialog
                    // closes.
                    ExceptionHandling.Instance.OnError(e.Data.Error);
                    CancelButton.PerformClick();
                    break;
                case CompleteStatus.Cancelled:
                    _available.Visible = false;
                    CancelButton.PerformClick();
                    break;
            }
        }

        #region WindowsControlDesigner stuff...
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Required method for Designer support - do not use the code editor to modify
        /// the contents of this method.
        /// </summary>
        private void InitializeComponent()
        {
            this._body = new System.Windows.Forms.Panel();
            this.DialogBody.SuspendLayout();
            this.SuspendLayout();
            // 
            // DialogBody.Controls
            // 
            this.DialogBody.Controls.Add(this._body);
            this.DialogBody.Padding = new System.Windows.Forms.Padding(0);
            this.DialogBody.Size = new System.Drawing.Size(570, 300);
            // 
            // _body
            // 
            this._body.Dock = System.Windows.Forms.DockStyle.Fill;
            this._body.Location = new System.Drawing.Point(0, 0);
            this._body.Name = "_body";
            this._body.Size = new System.Drawing.Size(570, 300);
            this._body.TabIndex = 2;
            // 
            // UpdateForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(570, 400);
            this.MinimumSize = new System.Drawing.Size(378, 300);
            this.Name = "UpdateForm";
            this.Text = "Check for updates - BelnoRen";
            this.DialogBody.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Null until Accept is clicked; afterwards holds the install task that was run.
        /// </summary>
        public ExecuteTaskDelegate Task { get { return _task; } }

        [EventSubscription("event://PelvaVio/ConnectionChanged")]
        public void OnConnectionChanged(object sender, ConnectionChangedEventArgs args)
        {
            if (!args.Data.CanConnect)
            {
                // Setting _reason before Close means that, if closing cancels the progress panel,
                // it reports Exception rather than UserCancelled.
                _reason = CancelReason.Exception;
                this.DialogResult = DialogResult.Cancel;
                this.Close();
            }
        }
    }
}
