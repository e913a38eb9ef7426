/*
 * Shows a dialog that sends a link to one document to a list of users, with a message, from a
 * SendLinkPanel centred in the dialog body. The Send button does not close the form by itself. Its
 * click handler checks the panel's users and message, shows or hides the panel's error labels, and
 * calls SendLink only when both checks pass.
 */
using System;
using System.Windows.Forms;
using Csla.Core;
using Csla.Validation;
using PelvaVio.Core.Threading.Implementation;
using PelvaVio.Core.Threading.Interfaces;
using PelvaVio.Resources;
using PelvaVio.Client.BusinessObjects;
using PelvaVio.Client.Common.Interfaces;
using PelvaVio.Client.Common.UI.Dialogs;
using PelvaVio.Client.DocManager.UI.Panels;
using PelvaVio.Core.EventBroker;

namespace PelvaVio.Client.DocManager.UI.Dialogs
{
    using Artwork = PelvaVio.Resources.Artwork;
  public class SendLinkDlg : DialogBox
  {
    #region Member data

    SendLinkPanel sendLinkPanel;
    DocInfo docInfo;

    /// <summary>Required designer variable.</summary>
    System.ComponentModel.IContainer components = null;

    #endregion

    #region Constructors

    public SendLinkDlg(DocInfo docInfo)
      : base(DialogHeaderStyle.Default, DialogFooterStyle.OKCancel)
    {
      // A null docInfo returns before any setup, so sendLinkPanel stays null and the click handler
      // then does nothing.
      if (docInfo == null) return;
      this.docInfo = docInfo;
      InitializeComponent();

      SubTitleText = string.Empty;
      Text = TitleText = Resources.SendFileLinkTitle(docInfo.Name);
      AcceptButton.Visible = true;
      AcceptButton.Enabled = true;
      AcceptButton.Text = "Send";
      // With DialogResult None, clicking Send leaves the form open; only a successful SendLink
      // sets OK and closes it.
      AcceptButton.DialogResult = System.Windows.Forms.DialogResult.None;
      AcceptButton.Click += new EventHandler(AcceptButton_Click);
      Icon = Artwork.ico_document_16;
      HeaderImage = Artwork.folder_empty_48;
      Size = new System.Drawing.Size(520, 400);
      DialogBody.Padding = new Padding(0);
      sendLinkPanel = new SendLinkPanel(docInfo);
      // Centres the panel in the client area: for a client width of 500 and a panel width of 400,
      // x is 250 - 200 = 50. Anchor None keeps it centred when the dialog is resized.
      sendLinkPanel.Location = new System.Drawing.Point((ClientSize.Width / 2) - (sendLinkPanel.Size.Width / 2), (ClientSize.Height / 2) - (sendLinkPanel.Size.Height / 2));
      sendLinkPanel.Anchor = AnchorStyles.None;
      DialogBody.Controls.Add(sendLinkPanel);
    }
    #endregion

    #region Event handlers

    void AcceptButton_Click(object sender, EventArgs e)
    {
      if (sendLinkPanel != null)
      {
        string[] users = sendLinkPanel.Users;
        string message = sendLinkPanel.Message;

        // The message passes only if it contains no '<' or '>', so "Hi <b>" shows the HTML error.
        bool isValidHtml = (!message.Contains("<") && !message.Contains(">"));
        if (isValidHtml) 
          sendLinkPanel.HtmlError.Visible = false;
        else
          sendLinkPanel.HtmlError.Visible = true;

        // The user check runs whatever the message check found, so both errors can show at once;
        // the link is sent only when both pass.
        if (users != null && users.Length > 0)
        {
          sendLinkPanel.UserError.Visible = false;
          if (isValidHtml)
          {
            SendLink(users, message);
          }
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
        // OK is set only once the link is sent; a failure is reported and the dialog stays open.
        try
        {
          docInfo.SendLink(users, message);
          DialogResult = DialogResult.OK;
        }
        catch(Exception ex)
        {
          PelvaVio.Core.ExceptionHandling.Instance.OnError(ex);
        }
      }
    }
    #endregion

    #region Designer

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    void InitializeComponent()
    {
      components = new System.ComponentModel.Container();
      AutoScaleMode = AutoScaleMode.Font;
      Text = "SendLinkDlg";
    }

    #endregion
  }
}
