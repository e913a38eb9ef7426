using System;
using System.Windows.Forms;
using Csla.Core;
using Csla.Validation;
using PelvaVio.Core;
using PelvaVio.Core.Threading.Implementation;
using PelvaVio.Core.Threading.Interfaces;
using PelvaVio.Resources;
using PelvaVio.Client.BusinessObjects;
using PelvaVio.Client.Common.Interfaces;
using PelvaVio.Client.Common.UI.Dialogs;
using PelvaVio.Client.DocManager.UI.Panels;
using PelvaVio.Core.EventBroker;
using BelnoRen;

namespace PelvaVio.Client.DocManager.UI.Dialogs
{
    using Artwork = PelvaVio.Resources.Artwork;
  /// <summary>
  /// Allow user to browse or select a FolderBrowser to upload a file.
  /// </summary>
  class AttachDocumentDlg : InboxBaseViewDlg
  {
    #region Member Data

    /// <summary>Queue for upload status tracking.</summary>
    readonly QueueName _queue;

    readonly DocUpload _upload;
    readonly AttachDocumentPanel _panel;
    BrowserInfo _selected;

    /// <summary>Required designer variable.</summary>
    System.ComponentModel.IContainer components = null;

    #endregion

    #region Constructors

    /// <summary>
    /// Initializes a new instance of the <see cref="AttachDocumentDlg"/> class.
    /// </summary>
    internal AttachDocumentDlg()
      : base(DialogFooterStyle.OKCancel)
    {
      InitializeComponent();
      Text = Resources.AttachToInboxText;
      TitleText = Resources.AttachDocumentDlgTitle;
      SubTitleText = string.Empty;
      Icon = Artwork.ico_document_16;
      HeaderImage = Artwork.mime_other_48;
      AcceptButton.Text = "Upload";
      AcceptButton.Click += new EventHandler(AcceptButton_Click);
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="AttachDocumentDlg"/> class.
    /// </summary>
    /// <param name="tree">The tree to display.</param>
    /// <param name="queue">The queue.</param>
    /// <param name="upload">The upload.</param>
    public AttachDocumentDlg(BrowserInfo tree, QueueName queue, DocUpload upload)
        : this()
    {
      _queue = queue;
      _selected = null;
      // Upload stays disabled until a folder that accepts files is selected.
      AcceptButton.Enabled = false;
      _upload = upload;
      // Starts from a blank description so validation reflects what the user enters.
      _upload.Description = string.Empty;
      // Keeps the Upload button in step with validity; detached on closing and before uploading so
      // late changes do not touch a closing form.
      _upload.PropertyChanged += _upload_PropertyChanged;
      _panel = new AttachDocumentPanel(_upload);

      DialogBody.Controls.Add(_listPanel);
      DialogBody.Controls.Add(_panel);
      DialogBody.Controls.Add(_browser);

      _browser.SelectionChanged += browser_SelectionChanged;
      SetSelection(tree);
    }

    #endregion

    #region Protected Overrides

    /// <summary>
    /// Determines whether [can upload to] [the specified item].
    /// </summary>
    /// <param name="item">The item.</param>
    /// <returns>
    /// 	<c>true</c> if [can upload to] [the specified item]; otherwise, <c>false</c>.
    /// </returns>
    protected override bool CanUploadTo(BrowserInfo item)
    {
      // No folder is reported as an upload target here; the target is picked through SelectItem
      // instead.
      return false;
    }

    /// <summary>
    /// Gets or sets the sub title text.
    /// </summary>
    /// <value>The sub title text.</value>
    public override string SubTitleText
    {
      get { return base.SubTitleText; }
      // The setter ignores values so the base class cannot overwrite the subtitle; SelectItem
      // writes it through base.SubTitleText.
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

      // The result is set to OK before uploading, so the dialog closes as OK even when the upload
      // fails; BelnoRenException goes to the shared error handler.
      DialogResult = DialogResult.OK;
      _upload.PropertyChanged -= _upload_PropertyChanged;
      try
      {
        // Upload the document.
        ServiceManager.Instance.Get<IQueueManager>().Upload(
          new NullStatus(),
          _queue,
          _upload);
      }
      catch(BelnoRenException ex)
      {
        ExceptionHandling.Instance.OnError(ex);
      }
    }

    void browser_SelectionChanged(object sender, PelvaVio.Core.EventBroker.DataEventArgs<BrowserInfo> e)
    {
      SelectItem(e.Data);
    }

    /// <summary>Selects the item.</summary>
    /// <param name="data">The data.</param>
    private void SelectItem(BrowserInfo data)
    {
      _selected = null;
      // Only folders that allow file creation become the target; any other selection still updates
      // the subtitle but clears ParentId and disables Upload.
      if(null != data && data.CanCreateFiles)
        _selected = data;
      base.SubTitleText = Resources.AttachToFolderSubTitle(data == null ? string.Empty : data.FullName);
      _panel.SelectItem(_selected);
      _upload.ParentId = null == _selected ? (string)null : _selected.Id;
      AcceptButton.Enabled = null != _selected && _upload.IsValid;
    }

    void _upload_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
    {
      // Upload is enabled only with a writable folder selected and a valid upload.
      AcceptButton.Enabled = null != _selected && _upload.IsValid;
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
