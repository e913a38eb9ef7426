using System;
using System.Windows.Forms;
using PelvaVio.Client.SDK.Dialogs.Bases;
using PelvaVio.Client.SDK.Dialogs.Panels.Documents;
using PelvaVio.Client.SDK.Implementation.ObjectModel;
using PelvaVio.Client.SDK.Dialogs.Controls;
using System.Drawing;

namespace PelvaVio.Client.SDK.Dialogs
{
    /// <summary>
    /// Modal dialog that lets the user send a link to a ContextDocument to a list of users along
    /// with a message, using an accept/cancel footer with the accept button relabelled "Send".
    /// </summary>
    public class SendLinkDlg : DialogBox
    {
        private SendLinkPanel sendLinkPanel;
        ContextDocument document;
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// When document is null the constructor returns at once, so InitializeComponent, the
        /// title, the Send button wiring and the panel are all skipped and the dialog opens with an
        /// empty body.
        /// </summary>
        public SendLinkDlg(ContextDocument document)
            : base(DialogHeaderStyle.None, DialogFooterStyle.AcceptCancel)
        {
            if (document == null)
                return;

            this.document = document;

            // This call is required by the Windows Form Designer.
            InitializeComponent();

            SubTitleText = string.Empty;
            TitleText = Resources.SendFileLinkTitle(document.Name);
            AcceptButton.Visible = true;
            AcceptButton.Enabled = true;
            AcceptButton.Text = "Send";
            // With no DialogResult on the button, clicking Send does not close the form by itself;
            // only a successful SendLink sets OK and closes it.
            AcceptButton.DialogResult = DialogResult.None;
            AcceptButton.Click += AcceptButton_Click;
            Icon = Artwork.ClientArtwork.ico_document_16;
            HeaderImage = Artwork.ClientArtwork.folder_empty_48;

            this.Size = new Size(520, 400);
            DialogBody.Padding = new Padding(0);

            sendLinkPanel = new SendLinkPanel(document);
            // Centers the panel in the client area: with a client width of 500 and a panel width
            // of 300, X becomes 250 - 150 = 100.
            sendLinkPanel.Location = new Point((ClientSize.Width / 2) - (sendLinkPanel.Size.Width / 2), (ClientSize.Height / 2) - sendLinkPanel.Size.Height / 2);
            sendLinkPanel.Anchor = AnchorStyles.None;
            DialogBody.Controls.Add(sendLinkPanel);
        }


        /// <summary>
        /// Both error labels are refreshed on every click, so fixing one input hides its error even
        /// if the other is still wrong; the link is sent only when at least one user is chosen and
        /// the message passes the check.
        /// </summary>
        void AcceptButton_Click(object sender, EventArgs e)
        {
            if (sendLinkPanel != null)
            {
                string[] users = sendLinkPanel.Users;
                string message = sendLinkPanel.Message;

                // A message such as "a<b" or "x>y" is rejected; any text without angle brackets is
                // accepted.
                bool valid = !message.Contains("<") && !message.Contains(">");

                if (valid)
                    sendLinkPanel.HtmlError.Visible = false;
                else
                    sendLinkPanel.HtmlError.Visible = true;

                if (users != null && users.Length > 0)
                {
                    sendLinkPanel.UserError.Visible = false;

                    if (valid)
                        SendLink(users, message);
                }
                else
                {
                    if (sendLinkPanel == null)
                        return;

                    sendLinkPanel.UserError.Visible = true;
                }
            }
        }

        private void SendLink(string[] users, string message)
        {
            if (users != null && users.Length > 0 && message != null)
            {
                // The result is set only once the link is sent; when SendLink throws, the error is
                // reported and the dialog stays open.
                try
                {
                    this.document.SendLink(users, message);
                    this.DialogResult = DialogResult.OK;
                }
                catch (Exception ex)
                {
                    PelvaVio.Core.ExceptionHandling.Instance.OnError(ex);
                }
            }
        }

        /// <summary>
        /// Returns an empty help topic for this dialog.
        /// </summary>
        protected override string SpecificHelpTopic { get { return ""; } }
        /// <summary>
        /// Disposes the designer container before letting the base dialog release its own
        /// resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.TitleText = "SendLinkDlg";
        }

        #endregion
    }
}
