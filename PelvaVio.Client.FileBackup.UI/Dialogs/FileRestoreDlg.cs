/*
 * Lets the user pick one backup item and image and restores it to a destination folder. On load, a
 * placeholder label shows while the list panel refreshes through a posted call. After that,
 * _panel_SelectedItemChanged sets the accept button and picks the banner from the selected item's
 * CanRestoreNow. The accept click checks or creates the destination, asks for confirmation when
 * the item requires it, disables the dialog and runs the restore task in a new progress panel.
 * Completion shows a result dialog and then closes this one whether the restore succeeded or not;
 * a lost connection or a shutdown closes it early.
 */
using System;
using System.Threading;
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
using PelvaVio.Core.Threading;
using PelvaVio.Core.Threading.Interfaces;
using PelvaVio.Core.Threading.Implementation;
using ErrorEventArgs = PelvaVio.Core.Threading.Interfaces.ErrorEventArgs;

namespace PelvaVio.Client.FileBackup.UI.Dialogs
{
    public class FileRestoreDlg : DialogBox
    {
        /// <summary>
        /// Link that InitializeRetry adds inside the warning banner; it asks the selected item to
        /// retry its lock and then re-evaluates the selection.
        /// </summary>
        private LinkLabel _retry;
        private FileRestoreTask _context;
        private RestoreListPanel _panel;
        private Label _inprogress;
        private System.ComponentModel.IContainer components;
        private BannerWarning _bannerWarning;
        private BannerReady _bannerReady;

        #region Constructor
        public FileRestoreDlg()
            : base(DialogHeaderStyle.Above, DialogFooterStyle.Bottom)
        {
            // Must come before InitializeRetry, which adds the link to the warning banner created
            // here.
            InitializeComponent();

            TopMost = true;
            InitializeRetry();

            _inprogress = new Label();
            _inprogress.AutoSize = false;
            _inprogress.Width = 350;
            _inprogress.Height = 100;
            _inprogress.Anchor = AnchorStyles.None;
            _inprogress.Text = Resources.CollectingRestoreInfo;
            // With the 485x236 body, Left is (485-350)/2 = 67 by integer division and Top is
            // (236-100)/2 = 68; Anchor None keeps the label centred.
            _inprogress.Left = (DialogBody.Width - _inprogress.Width) / 2;
            _inprogress.Top = (DialogBody.Height - _inprogress.Height) / 2;
            _inprogress.BorderStyle = BorderStyle.FixedSingle;
            _inprogress.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
        }

        /// <summary>
        /// Runs once per restore and always ends the dialog, after a modal result dialog that
        /// receives the selected item, the image and the success status. A disposed or hidden
        /// dialog ignores the completion.
        /// </summary>
        void _status_OnComplete(object sender, Core.Threading.Interfaces.CompleteEventArgs e)
        {
            if (IsDisposed)
                return;
            if (!Visible)
                return;

            RestoreCompleteDlg dlg = new RestoreCompleteDlg(_panel.SelectedItem, _panel.SelectedImage, e.Data.Success);
            dlg.ShowDialog(this);
            Visible = false;
            Close();
        }

        public FileRestoreDlg(PelvaVio.Client.Common.Interfaces.Tasks.FileRestoreTask context)
            : this()
        {
            _context = context;
            AcceptButton.Enabled = false;
            AcceptButton.Text = Resources.RestoreNow;
            AcceptButton.Click += new EventHandler(AcceptButton_Click);
            // DialogResult None keeps the click from closing the dialog, so validation can return
            // early and the restore can run.
            AcceptButton.DialogResult = DialogResult.None;
            HeaderImage = ClientArtwork.restore_48;
            TitleText = context.ContextTitle;
            SubTitleText = context.ContextSubTitle;

            AcceptButton.Enabled = false;
            _bannerWarning.Visible = false;
            _bannerReady.Visible = false;

            _panel = new RestoreListPanel(_context);
            _panel.SelectedItemChanged += new EventHandler(_panel_SelectedItemChanged);
            _panel.Dock = DockStyle.Fill;
            DialogBody.Controls.Add(_panel);
            // Index 0 puts the Fill panel first in z-order, so it is docked last and fills the
            // space the bottom-docked banners leave.
            DialogBody.Controls.SetChildIndex(_panel, 0);

            this.Disposed += new EventHandler(FileRestoreDlg_Disposed);
            this.Load += new EventHandler(FileRestoreDlg_Load);
        }

        void FileRestoreDlg_Load(object sender, EventArgs e)
        {
            DialogBody.Controls.Add(_inprogress);
            DialogBody.Controls.SetChildIndex(_inprogress, 0);
            // Showing and painting now makes the placeholder visible before the posted refresh,
            // which runs after the load event returns.
            Visible = true;
            Update();
            ServiceManager.Instance.Get<IEventBroker>().RegisterSubscriber(this);
            BeginInvoke((MethodInvoker)delegate()
            {
                Enabled = false;
                try
                {
                    _panel.RefreshItems();
                    // After the refresh, the button and banners are set for whatever the panel now
                    // selects.
                    _panel_SelectedItemChanged(this, new EventArgs());
                }
                catch (OperationCanceledException)
                {
                    // ignore
                }
                catch (ThreadAbortException)
                {
                    // ignore
                }
                catch (Exception ex)
                {
                    // Any error other than cancellation or a thread abort is reported and closes
                    // the dialog.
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

        [EventSubscription("event://PelvaVio/Shutdown")]
        protected override void OnShutdown(object sender, ShutdownEventArgs args)
        {
            // CheckForIllegalCrossThreadCalls is static, so this turns off WinForms cross-thread
            // checks for every control in the process before disposing from whichever thread
            // delivers the event.
            CheckForIllegalCrossThreadCalls = false;
            Dispose();
        }

        void FileRestoreDlg_Disposed(object sender, EventArgs e)
        {
            ServiceManager.Instance.Get<IEventBroker>().UnregisterSubscriber(this);
        }
        #endregion

        #region Public events
        [EventSubscription("event://PelvaVio/ConnectionChanged")]
        public void OnConnectionChanged(object sender, ConnectionChangedEventArgs args)
        {
            if (!args.Data.CanConnect)
            {
                // Without a connection the dialog only closes with Cancel; no progress panel is
                // cancelled here.
                DialogResult = DialogResult.Cancel;
                Close();
            }
        }
        #endregion

        #region Implementation

        private void InitializeRetry()
        {
            this._retry = new System.Windows.Forms.LinkLabel();

            this._retry.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this._retry.AutoSize = true;
            this._retry.BackColor = System.Drawing.Color.Transparent;
            // Placed 75 pixels in from the banner's right edge (485-75 = 410 at design width) and
            // anchored top-right so it stays there when the banner widens.
            this._retry.Location = new System.Drawing.Point(this._bannerWarning.Width - 75, 3);
            this._retry.Name = "_retry";
            this._retry.Size = new System.Drawing.Size(32, 13);
            this._retry.TabIndex = 4;
            this._retry.TabStop = true;
            this._retry.Text = "Retry";
            this._retry.LinkClicked += new LinkLabelLinkClickedEventHandler(_retry_LinkClicked);
            this._bannerWarning.Controls.Add(_retry);
            this._bannerWarning.Controls.SetChildIndex(_retry, 0);
        }

        private void _retry_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // The link lives in the warning banner, which shows only while an item and an image
            // are selected, so SelectedItem is set when this runs.
            _panel.SelectedItem.RetryBackupRestoreLock();
            _panel_SelectedItemChanged(sender, e);
        }

        private void _panel_SelectedItemChanged(object sender, EventArgs e)
        {
            // Both an item and an image are needed; CanRestoreNow then shows exactly one of the
            // two banners and enables the button to match.
            if (_panel.SelectedItem != null && _panel.SelectedImage != null)
            {
                AcceptButton.Enabled = _panel.SelectedItem.CanRestoreNow;
                _bannerWarning.Visible = !_panel.SelectedItem.CanRestoreNow;
                _bannerReady.Visible = _panel.SelectedItem.CanRestoreNow;
            }
            else
            {
                AcceptButton.Enabled = false;
                _bannerWarning.Visible = false;
                _bannerReady.Visible = false;
            }
        }
        #endregion

        #region Private Methods

        private void AcceptButton_Click(Object sender, EventArgs e)
        {
            try
            {
                if (_panel.SelectedImage == null || _panel.SelectedItem == null)
                    return;

                IBackupImage image = _panel.SelectedImage;
                IBackupItem item = _panel.SelectedItem;

                string destination = _panel.Destination;
                // A missing destination is created only after the user agrees; declining or a
                // failed create leaves the dialog open with DialogResult None.
                if (!System.IO.Directory.Exists(destination))
                {
                    if (DialogResult.Yes != MessageBox.Show(this, Resources.CreateDirectory(destination), this.TitleText, MessageBoxButtons.YesNo, MessageBoxIcon.Question))
                    {
                        this.DialogResult = DialogResult.None;
                        return;
                    }
                    try
                    {
                        System.IO.Directory.CreateDirectory(destination);
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(this, ex.Message, this.TitleText, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        this.DialogResult = DialogResult.None;
                        return;
                    }
                }
                // The item receives the absolute form of the destination before its restore task
                // is created.
                item.Location = System.IO.Path.GetFullPath(destination);

                // Confirmation is asked only for items that require it, and answering No leaves
                // everything enabled.
                if (_panel.SelectedItem.Confirm && !Messager.ConfirmYesNo(this, Resources.RestoreConfirm))
                    return;

                ExecuteTaskDelegate task = item.CreateRestoreTask(image);

                _bannerWarning.Visible = false;
                _bannerReady.Visible = false;
                // Everything is disabled before the task starts; nothing re-enables it, because
                // completion closes the dialog.
                AcceptButton.Enabled = this.CancelButton.Enabled = false;
                _panel.Enabled = false;

                StatusComplete status = new StatusComplete();
                status.OnComplete += new EventHandler<CompleteEventArgs>(_status_OnComplete);

                // A new progress panel is created for this restore and docked at the bottom of the
                // body.
                ProgressPanel progressPanel = new ProgressPanel();
                progressPanel.Text = Resources.RestoreProgress;
                progressPanel.Dock = DockStyle.Bottom;
                this.DialogBody.Controls.Add(progressPanel);
                progressPanel.RunTask(status, task);
            }
            catch (Exception ex)
            {
                // Any exception while preparing or starting the restore is reported with the
                // failure text prepended, and the dialog stays open.
                ExceptionHandling.Instance.OnError(Resources.BackupFailed + Environment.NewLine + ex.Message, ex);
            }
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
            this.DialogBody.Size = new System.Drawing.Size(485, 236);
            // 
            // _bannerReady
            // 
            this._bannerReady.BackColor = System.Drawing.SystemColors.Control;
            this._bannerReady.Description = "You can lock your computer but do not logout or shut down while the restore is running.";
            this._bannerReady.Dock = System.Windows.Forms.DockStyle.Bottom;
            this._bannerReady.Location = new System.Drawing.Point(0, 176);
            this._bannerReady.MaximumSize = new System.Drawing.Size(32767, 60);
            this._bannerReady.MinimumSize = new System.Drawing.Size(50, 60);
            this._bannerReady.Name = "_bannerReady";
            this._bannerReady.Padding = new System.Windows.Forms.Padding(60, 3, 10, 3);
            this._bannerReady.Size = new System.Drawing.Size(485, 60);
            this._bannerReady.TabIndex = 0;
            this._bannerReady.Text = "Click Restore to start the restore process.";
            // 
            // _bannerWarning
            // 
            this._bannerWarning.BackColor = System.Drawing.SystemColors.Control;
            this._bannerWarning.Description = "After verifying that resources are not in use, click Retry.";
            this._bannerWarning.Dock = System.Windows.Forms.DockStyle.Bottom;
            this._bannerWarning.Location = new System.Drawing.Point(0, 116);
            this._bannerWarning.MaximumSize = new System.Drawing.Size(32767, 60);
            this._bannerWarning.MinimumSize = new System.Drawing.Size(50, 60);
            this._bannerWarning.Name = "_bannerWarning";
            this._bannerWarning.Padding = new System.Windows.Forms.Padding(60, 3, 10, 3);
            this._bannerWarning.Size = new System.Drawing.Size(485, 60);
            this._bannerWarning.TabIndex = 1;
            this._bannerWarning.Text = "Restore cannot proceed.";
            // 
            // FileRestoreDlg
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(485, 336);
            this.MinimumSize = new System.Drawing.Size(378, 336);
            this.Name = "FileRestoreDlg";
            this.Text = "Restore - BelnoRen";
            this.DialogBody.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
