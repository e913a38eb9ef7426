/*
 * Two modal dialogs built on DialogBox. ClientNotifyDlg shows client notifications in a
 * NotificationList body and marks them read once the dialog is shown. ErrorReportDlg shows error
 * details from an ErrorReportDlgTask and lets the user save the support request to a file. It
 * sends the request when the accept button is pressed, showing a progress bar during the send. It
 * closes when the send succeeds or fails, and stays open when the send is cancelled. Both
 * constructors run InitializeComponent before applying their own title, image and size settings,
 * so those settings replace the designer values.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using PelvaVio.Client.Common.UI;
using PelvaVio.Client.Common.UI.Panels;
using PelvaVio.Client.Common.UI.Dialogs;
using PelvaVio.Client.Artwork;

namespace PelvaVio.Client.Misc.UI.Dialogs
{
    public class ClientNotifyDlg : DialogBox
    {
        readonly Panels.NotificationList _content;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ToolTip _toolTip;

        /// <summary>
        /// With no list given, the notifications come from ClientNotification.Fetch and then follow
        /// the same constructor chain as a caller-supplied list.
        /// </summary>
        public ClientNotifyDlg()
            : this(PelvaVio.Client.BusinessObjects.ClientNotification.Fetch())
        {
        }
        public ClientNotifyDlg(IList<PelvaVio.Client.BusinessObjects.ClientNotification> messages) : this(messages, new Panels.NotificationList(messages))
        {

        }
        /// <summary>
        /// The content panel is handed to the base class as the dialog body and is also kept in
        /// _content so Shown can reach it.
        /// </summary>
        protected ClientNotifyDlg(IList<PelvaVio.Client.BusinessObjects.ClientNotification> messages, Panels.NotificationList content)
            : base(DialogHeaderStyle.Standard, DialogFooterStyle.Standard | DialogFooterStyle.Help, content)
        {
            InitializeComponent();
            _content = content;
            // The assignment inside the call sets TitleText and passes the same resource string to
            // MakeDlgTitle for the window caption.
            Text = Resources.MakeDlgTitle(TitleText = Resources.NotifyTitle);
            SubTitleText = Resources.NotifySubTitle;
            HeaderImage = ClientArtwork.notify_48;
            
            // Set after InitializeComponent, so this 500 by 400 size replaces the designer's 668
            // by 480 client size.
            Width = 500;
            Height = 400;
        }

        protected override void Shown()
        {
            base.Shown();
            // Marking happens only after the base Shown logic runs, so a dialog that is built but
            // never displayed leaves its notifications unread.
            _content.MarkAsRead();
        }

        protected override void Dispose(bool disposing)
        {
            // components holds the tooltip created in InitializeComponent, so disposing it also
            // releases that tooltip.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this._toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.SuspendLayout();
            // 
            // DialogBody
            // 
            this.DialogBody.Size = new System.Drawing.Size(668, 380);
            // 
            // ClientNotifyDlg
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(668, 480);
            // 
            // ClientNotifyDlg
            // 
            this.Name = "ClientNotifyDlg";
            this.Text = "ClientNotifyDlg";
            this.ResumeLayout(false);

        }

    }
    public class ErrorReportDlg : DialogBox
    {
        Common.Interfaces.Tasks.ErrorReportDlgTask _context;
        Panels.ErrorDetails _details;
        Panels.TransmitProgress _progress;
        private System.ComponentModel.IContainer components;

        public ErrorReportDlg() : base(DialogHeaderStyle.Standard, DialogFooterStyle.Standard)
        {
            InitializeComponent();
        }
        public ErrorReportDlg(Common.Interfaces.Tasks.ErrorReportDlgTask ctx)
            : this()
        {
            _context = ctx;
            
            HeaderImage = ClientArtwork.about_48;
            TitleText = ctx.ContextTitle;
            SubTitleText = ctx.ContextSubTitle;

            AcceptButton.Text = Resources.ErrorSendBtnText;
            AcceptButton.DialogResult = DialogResult.None; // we need to do a send BEFORE actually closing the form - but ONLY if the send button is pressed
            AcceptButton.Enabled = true;
            
            // The details panel is added before the bottom-docked progress panel; WinForms docks
            // later-added controls first, so the fill panel takes the space left above the
            // progress bar.
            _details = new Panels.ErrorDetails(ctx);
            _details.SaveToFile += new EventHandler(_details_SaveToFile);
            _details.Dock = DockStyle.Fill;
            DialogBody.Controls.Add(_details);

            _progress = new Panels.TransmitProgress();
            _progress.Dock = DockStyle.Bottom;
            // Hidden until a send starts; AcceptButton_Click shows it and its finally block hides
            // it again.
            _progress.Visible = false;
            DialogBody.Controls.Add(_progress);

            AcceptButton.Click += new EventHandler(AcceptButton_Click);
        }

        void _details_SaveToFile(object sender, EventArgs e)
        {
            SaveFileDialog d = new SaveFileDialog();

            d.CheckPathExists = true;
            d.DefaultExt = ".req";
            d.FileName = "BelnoRen-Support.req";
            d.Filter = "Support Request Files (*.req)|*.req";
            d.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
            d.OverwritePrompt = true;

            // The file is written only when the user confirms; OverwritePrompt makes the dialog
            // ask before an existing file is replaced.
            if (DialogResult.OK == d.ShowDialog(this))
            {
                _context.SupportRequest.SaveToFile(d.FileName);
            }
        }

        void AcceptButton_Click(object sender, EventArgs args)
        {
            // Disabling the button keeps a second click from starting another send while this one
            // runs.
            AcceptButton.Enabled = false;
            _progress.Visible = true;

            try
            {
                _context.SupportRequest.Send(OnProgressChanged);
                // Setting DialogResult here is what closes the dialog, since the button itself
                // carries None.
                DialogResult = DialogResult.OK;
            }
            catch (System.Threading.ThreadAbortException)
            {
                // don't consider aborting as an error, just rethrow
                throw;
            }
            catch (OperationCanceledException)
            {
                // simple cancellation, no need to say anything
                return;
            }
            catch (Exception ex)
            {
                // Only the file-name part of the failed-request path goes into the message text.
                string fileWithoutPath = System.IO.Path.GetFileName(PelvaVio.Client.BusinessObjects.ClientConstants.FailedSupportRequestFile);

                MessageBox.Show(this,
                    Resources.SupportReqFailed(fileWithoutPath, ex.Message),
                    TitleText,  
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Information);
                // After a failure the dialog closes with Cancel; a cancelled send instead returns
                // early and leaves the dialog open for another try.
                DialogResult = DialogResult.Cancel;
            }
            finally
            {
                // Runs on every outcome, including the cancel return, so the button is usable
                // again and Update repaints the form at once.
                _progress.Visible = false;
                AcceptButton.Enabled = true;
                Update();
            }
        }

        void OnProgressChanged(object sender, PelvaVio.Core.Threading.Interfaces.ProgressEventArgs args)
        {
            // Progress reports that arrive while the form is being disposed are dropped rather
            // than touching its controls.
            if (Disposing) return;

            _progress.SetProgress(args.Data.Current, args.Data.Max);
        }
        
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // DialogBody
            // 
            this.DialogBody.Size = new System.Drawing.Size(668, 380);
            // 
            // ErrorReportDlg
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(668, 480);
            this.Name = "ErrorReportDlg";
            this.Text = "BelnoRen Support";
            this.ResumeLayout(false);

        }
    }
}
