using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

using PelvaVio.Resources;
using PelvaVio.Client.BusinessObjects;
using PelvaVio.Client.BusinessObjects.Interfaces;
using PelvaVio.Client.Common.Interfaces;
using PelvaVio.Client.Common.Interfaces.Tasks;
using PelvaVio.Client.Common.Interfaces.Events;
using PelvaVio.Client.Common.UI.Dialogs;
using PelvaVio.Client.Common.UI.Utilities;
using PelvaVio.Core.EventBroker;

namespace PelvaVio.Client.DocManager.UI.Dialogs
{
    using Artwork = PelvaVio.Resources.Artwork;
  /// <summary>
  /// Document Manager dialog supporting attaching and removing files from documents.
  /// </summary>
  public class DocManagerDlg : DocListContainerDlg, IHaveUserContext
  {
    #region Member Data

    /// <summary>Defines the context for displaying the document list.</summary>
    IDocManagementTask _context;

    /// <summary>Required designer variable.</summary>
    IContainer components = null;

    #endregion

    #region Constructors

    /// <summary>
    /// Initializes a new instance of the <see cref="DocManagerDlg"/> class.
    /// </summary>
    public DocManagerDlg()
      : base(DialogFooterStyle.Close)
    {
      // Title, icon and header are set around InitializeComponent, which also writes Text, so the
      // Text assigned here is overwritten by the designer value.
      TitleText = Resources.DocumentListTitle;
      SubTitleText = "";
      Text = Resources.DocumentListTitle;
      Icon = Artwork.ico_document_16;
      InitializeComponent();

      // Wire up our cleanup routine.
      Disposed += DocManagerDlg_Disposed;
      Load += DocManagerDlg_Load;

      HeaderImage = Artwork.folder_document_48;
      DialogBody.Padding = new Padding(0);
      DialogBody.Controls.Add(_listPanel);
      DialogBody.Controls.Add(_propertyDetails);
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="DocManagerDlg"/> class.
    /// </summary>
    /// <param name="context">The context.</param>
    public DocManagerDlg(IDocManagementTask context)
        : this()
    {
      // Only stores the context at this point; the list is filled in OnShown once the dialog is
      // visible.
      SetContext(context);
    }

    #endregion

    #region IHaveUserContext Members

    IUserContext IHaveUserContext.Context
    {
      // Delegates to the task's user context, so a context must have been set before this is read.
      get { return _context.Context; }
    }

    #endregion

    #region Overrides

    /// <summary>
    /// Raises the <see cref="E:System.Windows.Forms.Form.Shown"/> event.
    /// </summary>
    /// <param name="e">An <see cref="T:System.EventArgs"/> that contains the event data.</param>
    protected override void OnShown(EventArgs e)
    {
      base.OnShown(e);
      try
      {
        // The form is disabled while the list loads so the user cannot act on a half-filled view;
        // the finally block re-enables it even if loading throws.
        Enabled = false;
        SetContext(_context);
        // SetContext is handed to a deferred context switch bound to this dialog.
        new DeferredContextSwitch<DocManagerDlg, IDocManagementTask>(this, SetContext);
      }
      finally
      {
        Enabled = true;
      }
    }

    /// <summary>
    /// Sets the context.
    /// </summary>
    protected void SetContext(IDocManagementTask context)
    {
      // The context is stored even while hidden so OnShown can apply it later; nothing is loaded
      // until the dialog is visible.
      _context = context;
      if(!Visible)
        return;

      // Documents are read only for an enabled task; a disabled task shows an empty list.
      bool enabled = context.Enabled;
      IDocInfoEnumerator docs = DocInfoEnumerator.Empty;
      if(enabled)
        docs = context.Documents;
      // If applying the context throws, the dialog falls back to a disabled, empty state with an
      // immediate queue instead of propagating the error.
      try
      {
        SetContext(enabled,
                    context.OperationName,
                    context.OperationType,
                    context.Queue,
                    context.Read,
                    context.Create,
                    docs);
      }
      catch
      {
        // May have been called during partial initialization of dialog
        // with immediate memory failure
        SetContext(false, string.Empty, string.Empty,
                    new ImmediateQueue(), false, false, DocInfoEnumerator.Empty);
      }
    }

    /// <summary>
    /// Gets the context queue for upload.
    /// </summary>
    /// <returns></returns>
    protected override DocUpload CreateDocUpload(out QueueName qname)
    {
      // With no context there is no target queue, so the upload is cancelled with
      // OperationCanceledException.
      if (null == _context)
        throw new System.OperationCanceledException();
      qname = _context.Queue;
      return _context.CreateDocUpload();
    }

    /// <summary>
    /// Attaches via browsing.
    /// </summary>
    protected override void RequestAttach()
    {
      if (null != _context)
        _context.RequestAttach();
    }

    /// <summary>
    /// Reloads the contents
    /// </summary>
    protected override void RefreshContents()
    {
      // The task refreshes first so the following SetContext reads the new document list.
      _context.Refresh();
      SetContext(_context);
    }

    void DocManagerDlg_Load(object sender, EventArgs e)
    {
      // Subscribes on Load and unsubscribes on Disposed, so broker events reach only a loaded
      // dialog and it is dropped once disposed.
      ServiceManager.Instance.Get<IEventBroker>().RegisterSubscriber(this);
    }

    void DocManagerDlg_Disposed(object sender, EventArgs e)
    {
      ServiceManager.Instance.Get<IEventBroker>().UnregisterSubscriber(this);
    }

    #endregion

    #region Events

    [EventSubscription("event://PelvaVio/ConnectionChanged")]
    public void OnConnectionChanged(object sender, ConnectionChangedEventArgs args)
    {
      // If changing away from connected, close this dialog.
      if (!args.Data.CanConnect)
      {
        // Closes with Cancel as soon as the connection can no longer be made.
        DialogResult = DialogResult.Cancel;
        Close();
      }
    }

    [EventSubscription("event://PelvaVio/ContextClosing")]
    [EventSubscription("event://PelvaVio/QuickBooks/CloseDatabase")]
    public void OnContextClosing(object sender, EventArgs args)
    {
      // Closing the context or the database also closes this dialog with Cancel.
      DialogResult = DialogResult.Cancel;
      Close();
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
      SuspendLayout();
      DialogBody.Size = new System.Drawing.Size(640, 380);
      ClientSize = new System.Drawing.Size(640, 480);
      Name = "DocManagerDlg";
      Text = "Document List - BelnoRen";
      ResumeLayout(false);
    }

    #endregion
  }
}
