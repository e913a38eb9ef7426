/*
 * Lets the user pick backup items and backs them up one after another. The constructor builds the
 * list panel, a hidden progress panel and two banners. On load, a placeholder label shows while
 * the item list is refreshed through a posted call. Clicking the accept button copies the checked
 * items into _workQueue, sets Running and calls DoNextTask, which runs one item's task through the
 * progress panel. Each successful completion posts DoNextTask again until the queue is empty and
 * Finish closes the dialog with OK; a failure sets Running back to false, and a lost connection
 * cancels the run and closes the dialog.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using PelvaVio.Client.Common.Interfaces;
using PelvaVio.Client.Common.Interfaces.Events;
using PelvaVio.Client.Common.Interfaces.Tasks;
using PelvaVio.Client.Common.UI;
using PelvaVio.Client.Common.UI.Controls;
using PelvaVio.Client.Common.UI.Dialogs;
using PelvaVio.Client.Artwork;
using PelvaVio.Client.FileBackup.UI.Panels;
using PelvaVio.Core;
using PelvaVio.Core.EventBroker;
using PelvaVio.Core.Threading.Interfaces;
using PelvaVio.Core.Threading.Implementation;
using ErrorEventArgs = PelvaVio.Core.Threading.Interfaces.ErrorEventArgs;
using PelvaVio.Core.Threading;

namespace PelvaVio.Client.FileBackup.UI.Dialogs
{
    public class FileBackupDlg : DialogBox
    {
        #region Fields

        private FileBackupTask _context;
        private ProgressPanel _progressPanel;
        private BackupListPanel _panel;
        /// <summary>
        /// Items still to back up in the current run; it is refilled from the checked items on each
        /// accept click, so items left over after a failure are dropped when the next run starts.
        /// </summary>
        private Queue<IBackupItem> _workQueue = new Queue<IBackupItem>();
        private Label _inprogress;
        /// <summary>
        /// Backing field of Running; set it through the property, whose setter also updates the
        /// panels, banners and buttons.
        /// </summary>
        private bool _isrunning;
        private System.ComponentModel.IContainer components;
        private BannerWarning _bannerWarning;
        private BannerReady _bannerReady;

        #endregion

        #region Constructor

        public FileBackupDlg()
            : base(DialogHeaderStyle.Above, DialogFooterStyle.Bottom)
        {
            // InitializeComponent must run first: it creates the banners and gives DialogBody the
            // 570x300 size that the placement below reads.
            InitializeComponent();
            
            TopMost = true;
            _inprogress = new Label();
            _inprogress.AutoSize = false;
            _inprogress.Width = 350;
            _inprogress.Height = 100;
            _inprogress.Anchor = AnchorStyles.None;
            _inprogress.Text = Resources.CollectingBackupInfo;
            // Centres the placeholder: with the 570x300 body, Left is (570-350)/2 = 110 and Top is
            // (300-100)/2 = 100, and Anchor None keeps it centred when the body resizes.
            _inprogress.Left = (DialogBody.Width - _inprogress.Width) / 2;
            _inprogress.Top = (DialogBody.Height - _inprogress.Height) / 2;
            _inprogress.BorderStyle = BorderStyle.FixedSingle;
            _inprogress.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
        }

        public FileBackupDlg(FileBackupTask context)
            : this()
        {
            _context = context;
            AcceptButton.Enabled = false;
            AcceptButton.Text = Resources.BackupNow;
            AcceptButton.Click += new EventHandler( AcceptButton_Click );
            // DialogResult None keeps the click from closing the dialog; the run closes it itself
            // through Finish.
            AcceptButton.DialogResult = DialogResult.None;
            HeaderImage = ClientArtwork.backup_48;
            TitleText = context.ContextTitle;
            SubTitleText = context.ContextSubTitle;

            _panel = new BackupListPanel(context);
            _panel.CheckedItemsChanged += new EventHandler(panel_CheckedItemsChanged);
            _panel.BackupNameChanged +=new EventHandler(_panel_BackupNameChanged);
            _panel.Dock = DockStyle.Fill;
            DialogBody.Controls.Add(_panel);
            // Index 0 puts the Fill panel first in z-order, so it is docked last and takes only
            // the space left by the bottom-docked banners and progress panel.
            DialogBody.Controls.SetChildIndex(_panel, 0);

            _progressPanel = new ProgressPanel();
            _progressPanel.Text = Resources.BackupProgress;
            _progressPanel.Dock = DockStyle.Bottom;
            // One progress panel is reused for every item and stays hidden until a run starts.
            _progressPanel.Visible = false;
            _progressPanel.OnError += new EventHandler<PelvaVio.Core.Threading.Interfaces.ErrorEventArgs>(_progressPanel_OnError);
            this.DialogBody.Controls.Add(_progressPanel);

            _bannerWarning.Description = Resources.NotReadyDesc;
            _bannerWarning.Text = Resources.NotReadyText;

            _bannerWarning.Visible =false;
            _bannerReady.Visible = false;

            this.Load += new EventHandler(FileBackupDlg_Load);
            this.Disposed += new EventHandler(FileBackupDlg_Disposed);
        }

        void _panel_BackupNameChanged(object sender, EventArgs e)
        {
            // This handler can only keep or clear the enabled state; panel_CheckedItemsChanged is
            // what turns the button back on.
            AcceptButton.Enabled = AcceptButton.Enabled && _panel.IsValid;
        }

        void _progressPanel_OnError(object sender, PelvaVio.Core.Threading.Interfaces.ErrorEventArgs e)
        {
            _progressPanel.Visible = false;
            _bannerReady.Visible = false;
            _bannerWarning.Text = Resources.BackupFailedTitle;
            // Prefers the reported message, then the exception's message, and leaves the
            // description null if neither is set.
            _bannerWarning.Description = e.Data.Message != null ? e.Data.Message : (e.Data.Error != null ? e.Data.Error.Message : null);
            _bannerWarning.Visible = true;
        }

        void FileBackupDlg_Load(object sender, EventArgs e)
        {
            // The placeholder goes in front, and the form is shown and painted now so the
            // placeholder is visible before the slow refresh below runs.
            DialogBody.Controls.Add(_inprogress);
            DialogBody.Controls.SetChildIndex(_inprogress, 0);
            Visible = true;
            Update();
            ServiceManager.Instance.Get<IEventBroker>().RegisterSubscriber(this);
            // Posting the refresh lets the load event finish first. The form stays disabled
            // meanwhile, and the finally block re-enables it and hides the placeholder whatever
            // happens.
            BeginInvoke((MethodInvoker)delegate()
            {
                Enabled = false;
                try
                {
                    _panel.RefreshItems();
                    _bannerWarning.Visible = AreAnyNotReady;
                }
                catch (OperationCanceledException)
                {
                    // ignore
                }
                catch (System.Threading.ThreadAbortException)
                {
                    // ignore
                }
                catch (Exception ex)
                {
                    // Cancellation and thread aborts end the refresh silently, while any other
                    // error is reported and closes the dialog.
                    ExceptionHandling.Instance.OnError(ex);
                    Close();
                }
                finally
                {
                    _inprogress.Visible = false;
                    Enabled = true;
                }
            });
        }

        void FileBackupDlg_Disposed(object sender, EventArgs e)
        {
            ServiceManager.Instance.Get<IEventBroker>().UnregisterSubscriber(this);
        }
        #endregion

        #region Public events
        [EventSubscription("event://PelvaVio/ConnectionChanged")]
        public void OnConnectionChanged(object sender, ConnectionChangedEventArgs args)
        {
            // On losing the connection, a running task is cancelled with the Error reason and the
            // dialog closes with Cancel; while the connection is still available nothing happens.
            if (!args.Data.CanConnect)
            {
                if (Running)
                    _progressPanel.Cancel(CancelReason.Error);
                // Once DialogResult is Cancel, any later Running assignment only toggles the list
                // panel and skips the banner, button and progress updates.
                DialogResult = DialogResult.Cancel;
                Close();
            }
        }
        #endregion

        #region Overrides
        private void AcceptButton_Click(Object sender, EventArgs e)
        {
            // Clearing first drops items left in the queue by an earlier failed run; with no
            // checked items, DoNextTask goes straight to Finish.
            _workQueue.Clear();
            foreach (PelvaVio.Client.Common.Interfaces.IBackupItem item in _panel.CheckedItems)
                _workQueue.Enqueue(item);
            Running = true;
            DoNextTask();
        }

        #endregion

        #region Private Methods

        private bool Running
        {
            get
            {
                return _isrunning;
            }
            set
            {
                // wasrunning tells a run that is ending apart from a repeated false assignment.
                bool wasrunning = _isrunning;
                _isrunning = value;
                _panel.Enabled = !_isrunning;
                // While the dialog is being cancelled, only the list panel state changes.
                if (DialogResult.Cancel == DialogResult)
                    return;
                _panel.BackupInProgress = _isrunning;
                this.CancelButton.Enabled = !_isrunning;

                _progressPanel.Visible = _isrunning;
                if (_isrunning)
                {
                    AcceptButton.Enabled = false;
                    _bannerReady.Visible = false;
                    _bannerWarning.Visible = false;
                }
                else if(!wasrunning || !_bannerWarning.Visible)
                    panel_CheckedItemsChanged(this, new EventArgs());
            }
        }

        private void Finish()
        {
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// Starts the next queued item, or posts Finish when the queue is empty so the dialog
        /// closes after the current handler returns. Each item gets its own StatusComplete, and its
        /// completion drives the next step.
        /// </summary>
        private void DoNextTask()
        {
            if (_workQueue.Count == 0)
            {
                BeginInvoke((MethodInvoker)Finish);
                return;
            }

            // A disposed dialog starts no further task and leaves the rest of the queue untouched.
            if (IsDisposed || Disposing)
                return;

            IBackupItem item = _workQueue.Dequeue();
            _panel.SelectItem(item);
            // The warning banner is preloaded with the generic failure text so it is ready if this
            // item fails.
            _bannerWarning.Text = Resources.BackupFailedTitle;
            _bannerWarning.Description = Resources.BackupFailed;

            StatusComplete complete = new StatusComplete();
            complete.OnComplete += new EventHandler<CompleteEventArgs>(_status_OnComplete);

            _progressPanel.Text = Resources.BackingUpFile(item.ItemName);
            this._progressPanel.RunTask(complete, item.CreateBackupTask(_panel.BackupName, _panel.KeepBackups, false));
            _progressPanel.Visible = true;
            // Pumps pending messages so the selection and progress panel repaint before control
            // returns.
            Application.DoEvents();
        }

        void _status_OnComplete(object sender, Core.Threading.Interfaces.CompleteEventArgs e)
        {
            // Success posts the next item unless the dialog is disposed or hidden; any other
            // status stops the run and leaves the remaining items in the queue. For three checked
            // items where the second fails, the third is never started.
            if (e.Data.Success == Core.Threading.Interfaces.CompleteStatus.Success)
            {
                if (!IsDisposed && Visible)
                    BeginInvoke((MethodInvoker)DoNextTask);
            }
            else
            {
                Running = false;
            }
        }

        /// <summary>
        /// True when at least one of the context's items, checked or not, cannot be backed up now;
        /// false for an empty item list.
        /// </summary>
        private bool AreAnyNotReady
        {
            get
            {
                bool anynotready = false;
                foreach (IBackupItem item in _context.BackupInfo.BackupItems)
                    anynotready |= !item.CanBackupNow;
                return anynotready;
            }
        }

        #endregion

        #region Event Handlers
        /// <summary>
        /// Ignored while running. Any checked item enables Backup (if the backup name is valid) with the ready banner. With none
        /// checked, the not-ready warning shows only if some item is not ready.
        /// </summary>
        private void panel_CheckedItemsChanged(object sender, EventArgs e)
        {
            if (Running)
                return;

            IBackupItem[] items = _panel.CheckedItems;
            if (items.Length > 0)
            {
                _bannerReady.Visible = true;
                _bannerWarning.Visible = false;
                // Checked items alone are not enough: the button also needs the panel to report a
                // valid backup name.
                AcceptButton.Enabled = _panel.IsValid;
                return;
            }
            AcceptButton.Enabled = false;
            _bannerReady.Visible = false;
            if (AreAnyNotReady)
            {
                _bannerWarning.Description = Resources.NotReadyDesc;
                _bannerWarning.Text = Resources.NotReadyText;
                _bannerWarning.Visible = true;
            }
            else
                _bannerWarning.Visible = false;

        }

        #endregion

        #region Designer

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this._bannerReady = new PelvaVio.Client.Common.UI.Controls.BannerReady();
            this._bannerWarning = new PelvaVio.Client.Common.UI.Controls.BannerWarning();
            this.DialogBody.SuspendLayout();
            this.SuspendLayout();
            // 
            // DialogBody
            // 
            this.DialogBody.Controls.Add(this._bannerWarning);
            this.DialogBody.Controls.Add(this._bannerReady);
            this.DialogBody.Padding = new System.Windows.Forms.Padding(0);
            this.DialogBody.Size = new System.Drawing.Size(570, 300);
            // 
            // _bannerReady
            // 
            this._bannerReady.BackColor = System.Drawing.SystemColors.Control;
            this._bannerReady.Description = "You can lock your computer but do not logout or shut down while the backup is running.";
            this._bannerReady.Dock = System.Windows.Forms.DockStyle.Bottom;
            this._bannerReady.Location = new System.Drawing.Point(0, 240);
            this._bannerReady.MaximumSize = new System.Drawing.Size(32767, 60);
            this._bannerReady.MinimumSize = new System.Drawing.Size(50, 60);
            this._bannerReady.Name = "_bannerReady";
            this._bannerReady.Padding = new System.Windows.Forms.Padding(60, 3, 10, 3);
            this._bannerReady.Size = new System.Drawing.Size(570, 60);
            this._bannerReady.TabIndex = 0;
            this._bannerReady.Text = "Click Backup to start the backup process.";
            // 
            // _bannerWarning
            // 
            this._bannerWarning.BackColor = System.Drawing.SystemColors.Control;
            this._bannerWarning.Description = "";
            this._bannerWarning.Dock = System.Windows.Forms.DockStyle.Bottom;
            this._bannerWarning.Location = new System.Drawing.Point(0, 180);
            this._bannerWarning.MaximumSize = new System.Drawing.Size(32767, 60);
            this._bannerWarning.MinimumSize = new System.Drawing.Size(50, 60);
            this._bannerWarning.Name = "_bannerWarning";
            this._bannerWarning.Padding = new System.Windows.Forms.Padding(60, 3, 10, 3);
            this._bannerWarning.Size = new System.Drawing.Size(570, 60);
            this._bannerWarning.TabIndex = 1;
            this._bannerWarning.Text = "Message";
            // 
            // FileBackupDlg
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(570, 400);
            this.MinimumSize = new System.Drawing.Size(400, 360);
            this.Name = "FileBackupDlg";
            this.Text = "Backup - BelnoRen";
            this.DialogBody.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

    }
}
