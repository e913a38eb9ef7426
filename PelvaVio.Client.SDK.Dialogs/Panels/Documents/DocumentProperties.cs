/*
 * Shows one document's name and description in a collapsible panel and lets the user edit and save
 * them. Setting CurrentDocument copies the document's values into a DocumentBinding that _binding
 * ties to the rows AddControl created. The Edit/Save link calls StartEdit on its first click; on
 * the next click it validates the copy, writes it back with Edit and raises OnDocumentSaved.
 * CancelEdit runs on cancel, on save, on a document change and on each visibility change of the
 * panel, and it rebuilds the copy from the document so unsaved text is dropped.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Interop.PelvaVio.Client.SDK;
using PelvaVio.Core;
using PelvaVio.Core.Log;
using PelvaVio.Core.Utils;
using PelvaVio.Client.SDK.Dialogs.Bases;
using PelvaVio.Client.SDK.Dialogs.Controls;
using PelvaVio.Client.SDK.Dialogs.Objects;

namespace PelvaVio.Client.SDK.Dialogs.Panels.Documents
{
  public class DocumentProperties : UserControl, INotifyPropertyChanged
  {
    private const int LabelSize = 100;

    private readonly static ILog Logger = LogManager.GetLogger();
    /// <summary>
    /// Set by the Show/Hide link and kept across document changes, so a collapsed panel stays
    /// collapsed when a new document is set.
    /// </summary>
    private  bool _detailCollapsed;
    private  IContextDocument _document;
    /// <summary>
    /// Editable copy bound to the rows; the document itself changes only through Edit when saving.
    /// </summary>
    private  DocumentBinding _doc;

    public event EventHandler OnDocumentSaved;

    public event PropertyChangedEventHandler PropertyChanged
    {
      add { }
      remove { }
    }

    public void SetContext()
    {
      CancelEdit();
      _details.Visible = false;
      CurrentDocument = null;
    }

    public DocumentProperties()
    {
      InitializeComponent();
      InitBindings();

      _detailCollapsed = false;
      // The handler is attached before hiding, so any visibility change of the panel from here on
      // ends editing.
      _details.VisibleChanged += DetailsVisibleChanged;
      _details.Visible = false;
      _linkShowHide.Enabled = false;
      _linkShowHide.Visible = false;

      _linkEditSave.Text = Resources.EditInfoLink;

      OnDocumentSaved += DocumentProperties_OnDocumentSaved;

      // Needs InitBindings to have added the rows, because SetHeight measures the first one.
      SetHeight();
    }

    static void DocumentProperties_OnDocumentSaved(object sender, EventArgs e)
    {
      Logger.Debug("Document Saved.");
    }

    public IContextDocument CurrentDocument
    {
      set
      {
        // The same document set again while editing keeps the values being edited.
        if (value == _document && IsEditing)
          return;
        // A different document discards the pending edit first; CancelEdit rebuilds _doc from the
        // old document, which the next lines then replace.
        if (value != _document && IsEditing)
          CancelEdit();

        _document = value;
        _doc = new DocumentBinding(_document == null ? String.Empty : _document.Name,
                                  _document == null ? String.Empty : _document.Description);

        _binding.DataSource = _doc;
        _linkShowHide.Enabled = value != null;
        _details.Visible = !_detailCollapsed && value != null;

        // Editing is offered only while the details show and the document reports CanEdit.
        _linkEditSave.Enabled = _details.Visible && value != null && value.CanEdit;
      }
    }

    private void InitBindings()
    {
      //set default data source
      _doc = new DocumentBinding(String.Empty, String.Empty);
      _binding.DataSource = _doc;

      PropertyChanged += InfoPropertyChanged;

      AddControl("Name:", "Name", 128);
      AddControl("Description:", "Description", 512);
    }

    void SetHeight()
    {
      var h = Height - _details.Height + 4;
      // Keeps the fixed part and sizes the panel to at most five rows. Example: Height 129 and
      // panel height 105 give 28, so two expanded rows of height R yield 28 + 2R and collapsed
      // yields 28.
      Height = h + (_detailCollapsed ? 0 : Math.Min(5, _details.Controls.Count) * _details.Controls[0].Height);
    }

    void AddControl(string title, string field, int maxLen)
    {
      var c = new NameValuePair();
      c.DataBindings.Add("Value", _binding, field, true);
      c.Dock = DockStyle.Top;
      c.Label = title;
      // Passes one less than maxLen, so Name gets 127 and Description 511.
      c.SetMaxLen(maxLen - 1);
      c.Value = string.Empty;
      c.LabelSize = LabelSize;
      c.Name = string.Format("{0}={1}", title, field);
      
      c.TabIndex = _details.Controls.Count;

      _details.Controls.Add(c);
      // Index 0 docks after the earlier Top-docked rows, so each new row sits below them and Name
      // stays above Description.
      _details.Controls.SetChildIndex(c, 0);
    }

    void LinkShowHideLinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
      _detailCollapsed = !_detailCollapsed;
      _details.Visible = _document != null && !_detailCollapsed;
      // When no document is set the panel is hidden, so the && stops before CanEdit is read.
      _linkEditSave.Enabled = _details.Visible && _document.CanEdit;
      SetHeight();
      _linkShowHide.Text = _detailCollapsed ? "Show" : "Hide";
    }

    void DetailsVisibleChanged(object sender, EventArgs e)
    {
      CancelEdit();
      _linkCancel.Visible = false;
    }

    bool IsEditing 
    {
      // Edit mode has no field of its own; the Cancel link is visible only between StartEdit and
      // CancelEdit.
      get { return _linkCancel.Visible; }
    }

    void StartEdit()
    {
      if (!_details.Visible) return;

      //manage controls
      SuspendLayout();

      _linkEditSave.Text = Resources.SaveInfoLink;
      _linkCancel.Visible = true;

      foreach (NameValuePair c in _details.Controls)
        c.ReadOnly = false;

      ResumeLayout(true);
      Update();
    }

    void InfoPropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      bool valid = true;

      foreach (NameValuePair c in _details.Controls)
        valid &= DialogBox.ValidateControl(c, null);

      _linkEditSave.Enabled = valid;
    }

    void CancelEdit()
    {
      SuspendLayout();

      _linkEditSave.Text = Resources.EditInfoLink;
      _linkCancel.Visible = false;

      // Each row drops its uncommitted text before the binding is rebuilt from the document's
      // stored values.
      foreach (NameValuePair c in _details.Controls)
        c.CancelEdit();

      _doc = new DocumentBinding(_document == null ? String.Empty : _document.Name, _document == null ? String.Empty : _document.Description);
      _binding.DataSource = _doc;

      ResumeLayout(true);
      Update();
    }

    public void ToggleState(bool state)
    {
      // A change in visibility here raises DetailsVisibleChanged, which cancels any edit.
      _details.Visible = state;
      _linkShowHide.Enabled = state;
      _linkShowHide.Visible = state;
    }

    void LinkEditSaveLinkClicked(object sender, LinkLabelLinkClickedEventArgs args)
    {
      if (!IsEditing)
      {
        StartEdit();
        return;
      }
      
      try
      {
        var sb = new System.Text.StringBuilder();
        // Validation messages are joined one per line into the exception, which the catch hands to
        // the shared error handler; edit mode stays on so the values can be corrected.
        if (!_doc.Validate(delegate(string s) { sb.AppendLine(s); }))
          throw new InvalidOperationException(sb.ToString());

        _document.Edit(_doc.Name, _doc.Description);

        // Leaves edit mode and reloads the values from the updated document.
        CancelEdit();
        OnDocumentSaved(this, new EventArgs());
      }
      catch (Exception ex)
      {
        PelvaVio.Core.ExceptionHandling.Instance.OnError(ex);
      }
    }

    void LinkCancelLinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
      CancelEdit();
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
        components.Dispose();
      
      base.Dispose(disposing);
    }

    /// <summary>
    /// Designer layout; the typeof data source set on _binding here is replaced by the
    /// DocumentBinding in InitBindings.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      this._details = new System.Windows.Forms.Panel();
      this._propertiesHdr = new PelvaVio.Client.SDK.Dialogs.Controls.HeaderLabel();
      this._binding = new System.Windows.Forms.BindingSource(this.components);
      this._linkShowHide = new System.Windows.Forms.LinkLabel();
      this._linkEditSave = new System.Windows.Forms.LinkLabel();
      this._linkCancel = new System.Windows.Forms.LinkLabel();
      ((System.ComponentModel.ISupportInitialize)(this._binding)).BeginInit();
      this.SuspendLayout();
      // 
      // _details
      // 
      this._details.AutoScroll = true;
      this._details.Dock = System.Windows.Forms.DockStyle.Fill;
      this._details.Location = new System.Drawing.Point(10, 24);
      this._details.Name = "_details";
      this._details.Size = new System.Drawing.Size(449, 105);
      this._details.TabIndex = 0;
      // 
      // _propertiesHdr
      // 
      this._propertiesHdr.Dock = System.Windows.Forms.DockStyle.Top;
      this._propertiesHdr.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
      this._propertiesHdr.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(153)))));
      this._propertiesHdr.Location = new System.Drawing.Point(10, 0);
      this._propertiesHdr.MaximumSize = new System.Drawing.Size(99999, 24);
      this._propertiesHdr.MinimumSize = new System.Drawing.Size(5, 24);
      this._propertiesHdr.Name = "_propertiesHdr";
      this._propertiesHdr.Padding = new System.Windows.Forms.Padding(2);
      this._propertiesHdr.Size = new System.Drawing.Size(449, 24);
      this._propertiesHdr.TabIndex = 1;
      this._propertiesHdr.TabStop = false;
      this._propertiesHdr.Text = "Properties";
      this._propertiesHdr.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
      // 
      // _binding
      // 
      this._binding.DataSource = typeof(DocumentProperties);
      // 
      // _linkShowHide
      // 
      this._linkShowHide.AutoSize = true;
      this._linkShowHide.Location = new System.Drawing.Point(293, 8);
      this._linkShowHide.Name = "_linkShowHide";
      this._linkShowHide.Size = new System.Drawing.Size(29, 13);
      this._linkShowHide.TabIndex = 2;
      this._linkShowHide.TabStop = true;
      this._linkShowHide.Text = "Hide";
      this._linkShowHide.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.LinkShowHideLinkClicked);
      // 
      // _linkEditSave
      // 
      this._linkEditSave.AutoSize = true;
      this._linkEditSave.Location = new System.Drawing.Point(150, 8);
      this._linkEditSave.Name = "_linkEditSave";
      this._linkEditSave.Size = new System.Drawing.Size(38, 13);
      this._linkEditSave.TabIndex = 3;
      this._linkEditSave.TabStop = true;
      this._linkEditSave.Text = "Modify";
      this._linkEditSave.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.LinkEditSaveLinkClicked);
      // 
      // _linkCancel
      // 
      this._linkCancel.AutoSize = true;
      this._linkCancel.Location = new System.Drawing.Point(220, 8);
      this._linkCancel.Name = "_linkCancel";
      this._linkCancel.Size = new System.Drawing.Size(40, 13);
      this._linkCancel.TabIndex = 3;
      this._linkCancel.TabStop = true;
      this._linkCancel.Text = "Cancel";
      this._linkCancel.Visible = false;
      this._linkCancel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.LinkCancelLinkClicked);
      // 
      // DocumentProperties
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this._linkCancel);
      this.Controls.Add(this._linkEditSave);
      this.Controls.Add(this._linkShowHide);
      this.Controls.Add(this._details);
      this.Controls.Add(this._propertiesHdr);
      this.Name = "DocumentProperties";
      this.Padding = new System.Windows.Forms.Padding(10, 0, 10, 0);
      this.Size = new System.Drawing.Size(469, 129);
      ((System.ComponentModel.ISupportInitialize)(this._binding)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();

    }

    private System.ComponentModel.IContainer components;
    private PelvaVio.Client.SDK.Dialogs.Controls.HeaderLabel _propertiesHdr;
    private System.Windows.Forms.BindingSource _binding;
    private System.Windows.Forms.Panel _details;
    private System.Windows.Forms.LinkLabel _linkShowHide;
    private System.Windows.Forms.LinkLabel _linkEditSave;
    private System.Windows.Forms.LinkLabel _linkCancel;
  }
}
