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
    using FeatureTracking = PelvaVio.Client.Common.Interfaces.FeatureTracking;
    using Artwork = PelvaVio.Resources.Artwork;
  /// <summary>
  /// Allow user to browse or select a FolderBrowser to upload a file.
  /// </summary>
  class MoveDocumentDlg : InboxBaseViewDlg
  {
    #region Member Data

    /// <summary>Queue for upload status tracking.</summary>
    readonly QueueName _queue;

    readonly MoveDocument _upload;
    readonly MoveDocumentPanel _panel;
    DocInfoInfo _selected;

    /// <summary>Required designer variable.</summary>
    System.ComponentModel.IContainer components = null;

    #endregion

    #region Constructors

    /// <summary>
    /// Initializes a new instance of the <see cref="MoveDocumentDlg"/> class.
    /// </summary>
    internal MoveDocumentDlg()
      : base(DialogFooterStyle.OKCancel)
    {
      InitializeComponent();
      Text = TitleText = Resources.MoveDocumentTitle;
      SubTitleText = string.Empty;
      Icon = Artwork.ico_document_16;
      HeaderImage = Artwork.mime_other_48;
      AcceptButton.Text = "Move";
      AcceptButton.Click += new EventHandler(AcceptButton_Click);
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="MoveDocumentDlg"/> class.
    /// </summary>
    /// <param name="tree">The tree to display.</param>
    /// <param name="queue">The queue.</param>
    /// <param name="upload">The upload.</param>
    public MoveDocumentDlg(BrowserInfo tree, QueueName queue, IDocument upload)
      : this()
    {
      _queue = queue;
      _selected = null;
      AcceptButton.Enabled = false;
      _upload = MoveDocument.FromDocUpload(upload);
      string toFolder = upload.Description;
      // The subtitle shows the current folder taken from the description with its prefix removed,
      // e.g. "Attached to Invoices" becomes "Invoices".
      base.SubTitleText = Resources.MoveDocumentSubTitle(toFolder.Replace("Attached to ", ""));
      _upload.Name = upload.Name;
      _upload.Description = upload.Description;
      _upload.PropertyChanged += _upload_PropertyChanged;
      _panel = new MoveDocumentPanel(_upload);
      _panel.Dock = DockStyle.Bottom;
      // Only one document can be moved at a time.
      _listPanel.MultiSelect = false;

      DialogBody.Controls.Add(_listPanel);
      DialogBody.Controls.Add(_panel);
      DialogBody.Controls.Add(_browser);

      SetSelection(tree);
    }

    #endregion

    #region Document List events

    protected override void OnDocumentSelected(DocumentProperties properties, DocInfoInfo document)
    {
      // Set/Update from panel
      _panel.SetSelectedDocument(_browser.SelectedItem, document);
      _selected = document;
      // With no selection, Id, extension and length are cleared so a stale document is never
      // moved.
      _upload.Id = _selected == null ? (string)null : _selected.Id;
      _upload.FileExtension = _selected == null ? (string)null : _selected.FileExtension;
      _upload.OriginalLength = _selected == null ? 0 : _selected.OriginalLength;
      if (_selected != null)
      {
        // Name and description are taken from the panel only when a document is selected.
        _upload.Name = _panel.DocumentName;
        _upload.Description = _panel.DocumentDescription;
      }
      // Re-evaluates the Move button after the selection changes.
      _upload_PropertyChanged(this, EventArgs.Empty);
    }

    /// <summary>
    /// Called when the document has been double clicked.
    /// </summary>
    /// <param name="document">The doc selected.</param>
    protected override void OnDoubleClickDocument(DocInfoInfo document)
    {
      if (document == null) return;
      // A double-click first selects the document if it is not already selected, then acts like
      // Move.
      if (document != _selected)
        OnDocumentSelected(_propertyDetails, document);
      AcceptButton_Click(this, EventArgs.Empty);
    }

    #endregion

    #region Protected Overrides

    /// <summary>
    /// Gets or sets the sub title text.
    /// </summary>
    /// <value>The sub title text.</value>
    public override string SubTitleText
    {
      get { return base.SubTitleText; }
      set { }
    }

    /// <summary>
    /// Gets the queue.
    /// </summary>
    /// <value>The queue.</value>
    protected override QueueName QueueName
    {
      get { return _queue; }
    }

    /// <summary>
    /// Determines whether [can upload to] [the specified item].
    /// </summary>
    /// <param name="item">The item.</param>
    /// <returns>
    /// 	<c>true</c> if [can upload to] [the specified item]; otherwise, <c>false</c>.
    /// </returns>
    protected override bool CanUploadTo(BrowserInfo item)
    {
      return false;
    }

    /// <summary>
    /// Raises the <see cref="E:System.Windows.Forms.Form.Closed"/> event.
    /// </summary>
    /// <param name="e">An <see cref="T:System.EventArgs"/> that contains the event data.</param>
    protected override void OnFormClosing(FormClosingEventArgs e)
    {
      _upload.PropertyChanged -= _upload_PropertyChanged;
      base.OnFormClosing(e);
    }

    #endregion

    #region Evnet Handlers

    void AcceptButton_Click(object sender, EventArgs e)
    {
      if(!_upload.IsValid)
      {
        MessageBox.Show(this, _upload.BrokenRulesCollection.ToString());
        return;
      }
      // Check for delete permission 
      if (_selected == null || !_selected.CanDelete)
      {
        MessageBox.Show(this, Resources.NoDeletePermission(_selected.Name));
        return;
      }

      DialogResult = DialogResult.OK;
      _upload.PropertyChanged -= _upload_PropertyChanged;
      // Leaves the event broker before the move is queued.
      ServiceManager.Instance.Get<IEventBroker>().UnregisterSubscriber(this);
      // Move the document.
      ServiceManager.Instance.Get<IQueueManager>().Move(
        new NullStatus(),
        _queue,
        _upload);
      // Records success under the view the move was made from, all folders or the inbox.
      if (_browser.IsInAllFoldersView) FeatureTracking.CreateAttachByInboxAllFolders().OnSuccess();
      else FeatureTracking.CreateAttachByInboxInbox().OnSuccess();
    }

    void _upload_PropertyChanged(object sender, EventArgs e)
    {
      // Move is enabled only for a valid request into a different folder than the document's
      // current one, and only when the user may delete the source, since moving removes it from
      // its old folder.
      AcceptButton.Enabled = null != _selected && _upload.IsValid && 
        (_upload.ParentId != _selected.ParentId) && _selected.CanDelete;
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
      Text = "FolderBrowserDlg";
    }

    #endregion
  }
}
