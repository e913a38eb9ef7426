using System.Windows.Forms;
using PelvaVio.Resources;
using PelvaVio.Client.BusinessObjects;
using PelvaVio.Client.Common.UI.Dialogs;
using PelvaVio.Client.DocManager.UI.Panels;

namespace PelvaVio.Client.DocManager.UI.Dialogs
{
    using Artwork = PelvaVio.Resources.Artwork;
  /// <summary>
  /// Container dialog for managing links to documents.
  /// </summary>
  public class LinkContainerDlg : DialogBox
  {
    #region Member Data

    /// <summary>Required designer variable.</summary>
    System.ComponentModel.IContainer components = null;

    #endregion

    #region Constructors

    internal LinkContainerDlg(string title)
      : base(DialogHeaderStyle.Default, DialogFooterStyle.Close)
    {
      InitializeComponent();
      // The document name is placed into the localized link title, used for both window text and
      // header.
      Text = TitleText = Resources.GetFileLinkTitle(title);
      SubTitleText = string.Empty;
      Icon = Artwork.ico_document_16;
      HeaderImage = Artwork.folder_empty_48;
      Size = new System.Drawing.Size(400, 420);
      DialogBody.Padding = new Padding(0);
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="LinkContainerDlg"/> class.
    /// </summary>
    public LinkContainerDlg(DocInfo docInfo)
      : this(docInfo.Name)
    {
      var panel = new DocumentLinkPanel(docInfo);
      // Centers the panel in the client area; a 384-wide client and a 200-wide panel give x = 192
      // - 100 = 92. Anchor None keeps it centered when resized.
      panel.Location = new System.Drawing.Point((ClientSize.Width / 2) - (panel.Size.Width / 2), (ClientSize.Height / 2) - (panel.Size.Height / 2));
      panel.Anchor = AnchorStyles.None;

      DialogBody.Controls.Add(panel);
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
      Text = "LinkContainerDlg";
    }

    #endregion
  }
}
