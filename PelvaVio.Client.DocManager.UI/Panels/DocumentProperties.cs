/*
 * Shows a document's Name and Description in a collapsible panel of bound fields and lets the user
 * edit and save them. The CurrentDocument setter binds the read-only document; StartEdit rebinds
 * to a writable copy from GetWriteable, and CancelEdit restores the read-only binding. Whether an
 * edit is open is read from the Cancel link's visibility, not from a separate flag. Saving sends
 * the writable copy to the queue manager under the queue name stored by SetContext, then cancels
 * the edit and raises OnDocumentSaved. Any change to the details panel's visibility cancels an
 * open edit.
 */
using System;
using System.Windows.Forms;
using Csla.Core;
using PelvaVio.Client.BusinessObjects;
using PelvaVio.Client.Common.Interfaces;
using PelvaVio.Core;
using PelvaVio.Core.Log;
using BelnoRen.Client;

namespace PelvaVio.Client.DocManager.UI.Panels
{
    public partial class DocumentProperties : UserControl
    {
        private bool _detailCollapsed;
        private const int LABEL_SIZE = 100;
        /// <summary>
        /// Set to the writable copy's validity on each property change and cleared by CancelEdit.
        /// </summary>
        private bool _isDirty;
        private static readonly ILog Logger = LogManager.GetLogger();
        private QueueName _queueName;
        public event EventHandler OnDocumentSaved;
        
        public bool IsDirty
        {
            get { return _isDirty; }
            set { _isDirty = value; }
        }
        /// <summary>
        /// Cancels any edit and clears the document; the stored queue name is later used by the
        /// save.
        /// </summary>
        public void SetContext(bool enabled, QueueName queueName)
        {
            CancelEdit();
            _details.Visible = false;
            _queueName = queueName;
            CurrentDocument = null;
        }
        #region Constructor functions

        /// <summary>
        /// Constructor
        /// </summary>
        public DocumentProperties()
        {
            InitializeComponent();
            // Must run before SetHeight, which reads the height of the first field in the details
            // panel.
            InitBindings();

            _detailCollapsed = false;
            _details.VisibleChanged += _details_VisibleChanged;
            _details.Visible = false;
            _linkShowHide.Enabled = false;
            _linkShowHide.Visible = false;

            _linkEditSave.Text = Resources.EditInfoLink;
            // This handler keeps the event from being null when the save raises it.
            OnDocumentSaved += DocumentProperties_OnDocumentSaved;

            SetHeight();
        }

        #endregion
        #region Event handlers
        void DocumentProperties_OnDocumentSaved(object sender, EventArgs e)
        {
            Logger.Debug("Document Saved.");
        }
        private DocInfoInfo _readOnlyDocument = null;
        public DocInfoInfo CurrentDocument
        {
            set
            {
                // Switching to a different document while editing discards the writable copy
                // first; the same document keeps the edit open and its binding.
                if (!ReferenceEquals(_readOnlyDocument, value))
                    if (IsEditing)
                        CancelEdit();

                _readOnlyDocument = value;
                // A null document leaves the binding source pointing at the previous one, but the
                // panel is hidden and editing is disabled below.
                if (value != null && !IsEditing)
                {
                    _docInfo.DataSource = value;
                }

                _linkShowHide.Enabled = (value != null);

                _details.Visible = (!_detailCollapsed && value != null);
                _linkEditSave.Enabled = _details.Visible
                    && value != null
                    && value.CanWrite;
            }
        }
        #endregion
        #region Private functions

        private void InitBindings()
        {
            AddControl("Name:", "Name", 128);
            AddControl("Description:", "Description", 512);
        }

        private void SetHeight()
        {
            // Keeps the height of everything outside the details panel plus padding. With the
            // designer sizes 129 and 105, this gives 129 - 105 + 4 = 28; if two fields were 21
            // pixels tall each, the expanded height would be 28 + 2 * 21 = 70.
            int height = Height - _details.Height + PADDING;

            // At most five field rows are counted, so longer lists scroll inside the details
            // panel.
            Height = height + (_detailCollapsed ? 0 : Math.Min(MAX_FIELDS_TO_SHOW, _details.Controls.Count) * _details.Controls[0].Height);
        }
        /// <summary>
        /// Fields are added as they are named here, so the first one gets TabIndex 0, and the call
        /// passes one less than the given limit (128 becomes 127).
        /// </summary>
        private void AddControl(string title, string field, int maxLen)
        {
            var value = new Common.UI.Controls.NameValuePair();
            value.DataBindings.Add(new Binding("Value", _docInfo, field, true));
            value.Dock = DockStyle.Top;
            value.Label = title;
            value.SetMaxLen(maxLen-1);
            value.Value = string.Empty;
            value.LabelSize = LABEL_SIZE;
            value.Name = String.Format("{0}={1}", title, field);
            value.TabIndex = _details.Controls.Count;

            _details.Controls.Add(value);
            // Moving the new field to the front of the z-order makes top-docked fields stack in
            // the order they were added, so Name appears above Description.
            _details.Controls.SetChildIndex(value, 0);
        }

        private const int MAX_FIELDS_TO_SHOW = 5;
        private const int PADDING = 4;

        private void _linkShowHide_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            _detailCollapsed = !_detailCollapsed;

            _details.Visible = _readOnlyDocument != null && !_detailCollapsed;
            _linkEditSave.Enabled = _details.Visible && _readOnlyDocument.CanWrite;

            SetHeight();

            _linkShowHide.Text = (_detailCollapsed) ? "Show" : "Hide";
        }
        void _details_VisibleChanged(object sender, EventArgs e)
        {
            CancelEdit();
            _linkCancel.Visible = false;
        }
        private bool IsEditing
        {
            get { return _linkCancel.Visible; }
        }

        /// <summary>
        /// The writable copy's PropertyChanged is watched so that the Save link is only enabled
        /// while the copy is valid.
        /// </summary>
        private void StartEdit()
        {
            if (!_details.Visible) return;
            SuspendLayout();
            DocInfo writableDocument = _readOnlyDocument.GetWriteable();
            writableDocument.PropertyChanged += info_PropertyChanged;
            _docInfo.DataSource = writableDocument;
            _linkEditSave.Text = Resources.SaveInfoLink;
            _linkCancel.Visible = true;
            foreach (Common.UI.Controls.NameValuePair nvp in _details.Controls) { nvp.ReadOnly = false; }
            ResumeLayout(true);
            Update();
        }

        void info_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            var di = _docInfo.DataSource as DocInfo;
            if (di != null)
                _linkEditSave.Enabled = di.IsValid;
            IsDirty = di.IsValid;
        }

        /// <summary>
        /// Unhooks the writable copy first so its later changes no longer touch the Save link or
        /// IsDirty.
        /// </summary>
        private void CancelEdit()
        {
            SuspendLayout();
            var di = _docInfo.DataSource as DocInfo;
            if (di != null)
                di.PropertyChanged -= info_PropertyChanged;

            _linkEditSave.Text = Resources.EditInfoLink;
            _linkCancel.Visible = false;

            foreach (Common.UI.Controls.NameValuePair nvp in _details.Controls) { nvp.CancelEdit(); }

            if (_readOnlyDocument != null)
                _docInfo.DataSource = _readOnlyDocument;

            ResumeLayout(true);
            Update();
            IsDirty = false;

        }

        #endregion
        #region Public functions

        /// <summary>
        /// Changing the panel's visibility here also triggers the VisibleChanged handler, which
        /// cancels any open edit.
        /// </summary>
        public void ToggleState(bool state)
        {
            _details.Visible = state;
            _linkShowHide.Enabled = state;
            _linkShowHide.Visible = state;
        }

        #endregion

        private void _linkEditSave_LinkClicked(object sender, LinkLabelLinkClickedEventArgs args)
        {
            if (!IsEditing)
                StartEdit();
            else
            {
                // The save only runs while the binding source holds the writable copy. If
                // validation or the update throws, the error goes to the shared handler and the
                // edit stays open.
                if (_docInfo.DataSource is DocInfo)
                {
                    try
                    {
                        var di = _docInfo.DataSource as DocInfo;
                        DocumentNotValidException.Assert((di != null && di.IsValid));

                        ServiceManager.Instance.Get<IQueueManager>().UpdateDocument(_queueName, di);
                        CancelEdit();
                        
                        OnDocumentSaved(this, new EventArgs());
                    }
                    catch (Exception e)
                    {
                        ExceptionHandling.Instance.OnError(e);
                    }
                }
            }
        }

        private void _linkCancel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            CancelEdit();
        }
    }
}
