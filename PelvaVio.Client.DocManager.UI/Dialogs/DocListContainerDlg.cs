/*
 * Hosts the shared behaviour of document-browsing dialogs: a document list for the body, a
 * property panel docked below it and a refresh link in the button panel. The constructor wires
 * each list event to a handler here, and most handlers wrap a virtual hook (CreateDocUpload,
 * RequestAttach, RefreshContents, BrowseClick, GetLink) that subclasses override; the base
 * versions of the first four throw NotSupportedException. Subclasses call SetContext whenever the
 * shown location changes, storing the queue name and create permission that later drag, drop,
 * delete, save and open operations read. Downloads go through the queue manager service into
 * managed temp files, which are then saved or handed to the shell.
 */
using System;
using System.IO;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using PelvaVio.Client.BusinessObjects;
using PelvaVio.Client.BusinessObjects.Interfaces;
using PelvaVio.Client.Common;
using PelvaVio.Client.Common.Interfaces;
using PelvaVio.Client.Common.UI;
using PelvaVio.Client.Common.UI.Controls;
using PelvaVio.Client.Common.UI.Dialogs;
using PelvaVio.Client.DocManager.UI.Events;
using PelvaVio.Client.DocManager.UI.Panels;
using PelvaVio.Client.DocManager.UI.Utils;
using PelvaVio.Core;
using PelvaVio.Core.EventBroker;
using PelvaVio.Core.Log;
using PelvaVio.Core.Services;
using PelvaVio.Core.Threading.Implementation;
using PelvaVio.Shared.DataLayer.Criteria.Interfaces;
using BelnoRen.Exceptions;

namespace PelvaVio.Client.DocManager.UI.Dialogs
{
    using FeatureTracking = PelvaVio.Client.Common.Interfaces.FeatureTracking;
	/// <summary>
	/// Base dialog used for browsing documentw.  This provides the basics for browsing.
	/// </summary>
	public abstract class DocListContainerDlg : DialogBox
	{
		/// <summary>
		/// Used when browsing and selecting a document.
		/// </summary>
		protected readonly DocumentProperties _propertyDetails;
		/// <summary>
		/// The panel responsible for showing a list of documents.
		/// </summary>
		protected readonly DocumentList _listPanel;
		/// <summary>
		/// A link for refreshing the data.
		/// </summary>
		protected readonly LinkLabel _refresher;
		/// <summary>
		/// Queue that drags, deletes, saves and opens target; it starts as an ImmediateQueue and is
		/// replaced on every SetContext call.
		/// </summary>
		QueueName _queueName = new ImmediateQueue();
		/// <summary>
		/// Whether the current context allows creating documents; set by SetContext and checked
		/// again by the drop handler.
		/// </summary>
		bool _canCreate;

		/// <summary>
		/// Create the document list dialog with the specified footer style.
		/// </summary>
		/// <param name="footerStyle"></param>
		public DocListContainerDlg(DialogFooterStyle footerStyle)
			: base(DialogHeaderStyle.SmallHeader, footerStyle)
		{
			// The list and property panels are created and docked here but not added to
			// DialogBody; a derived dialog adds them.
			_listPanel = new DocumentList();
			_listPanel.Dock = DockStyle.Fill;

			_propertyDetails = new DocumentProperties();
			// Saving in the property panel triggers a refresh, so the list reflects the saved
			// document.
			_propertyDetails.OnDocumentSaved += RefreshContents;
			_propertyDetails.Dock = DockStyle.Bottom;

			_refresher = new LinkLabel();
			_refresher.Name = "_refresher";
			_refresher.Text = Resources.RefereshLink;
			_refresher.AutoSize = true;
			_refresher.Location = new Point(10, 14);
			_refresher.BackColor = Color.Transparent;
			_refresher.TabIndex = 0;
			// Clicking the link goes through the (sender, EventArgs) overload, which forwards to
			// the virtual RefreshContents.
			_refresher.Click += RefreshContents;

			// In the button panel, the tab order is the refresh link first, then Cancel, then
			// Accept.
			CancelButton.TabIndex = 1;
			AcceptButton.TabIndex = 2;

			DialogButtonPanel.Controls.Add(_refresher);
			SetToolTip(_refresher, Resources.RefereshLinkTooltip);
			// wire stuff
			_listPanel.OnDocumentSelected += listPanel_OnDocumentSelected;
			// The browse, attach and get-link handlers swallow OperationCanceledException, so a
			// hook can end the action quietly by throwing it; other exceptions go to the shared
			// error handler.
			_listPanel.OnAttachDocument += _listPanel_OnAttachDocument;
			_listPanel.OnDocumentSave += listPanel_OnDocumentSave;
			_listPanel.OnDocumentOpen += listPanel_OnDocumentOpen;
			_listPanel.OnDocumentPrint += listPanel_OnDocumentPrint;
			_listPanel.OnContentDoubleClick += _listPanel_OnContentDoubleClick;
			_listPanel.OnDocumentDelete += _listPanel_OnDocumentDelete;
			_listPanel.OnDragFiles += _listPanel_OnDragFiles;
			_listPanel.OnDocumentGetLink += _listPanel_OnDocumentGetLink;
			_listPanel.OnBrowse += _listPanel_OnBrowse;
			_listPanel.OnSendLink += _listPanel_OnSendLink;
		}

		/// <summary>
		/// Creates a DocUpload for the installed files.
		/// </summary>
		/// <returns>The upload</returns>
		protected virtual DocUpload CreateDocUpload(out QueueName qname)
		{
			// Derived dialogs return the upload that dropped files are added to and set qname to
			// the queue it is sent to; this base version throws, and the drop handler reports that
			// as a file-drop failure.
			throw new NotSupportedException();
		}

		/// <summary>
		/// Requests to attach a document.
		/// </summary>
		protected virtual void RequestAttach()
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// Requests to refresh the data.
		/// </summary>
		protected virtual void RefreshContents()
		{
			// Called by F5, the refresh link and a property-panel save; a derived dialog overrides
			// it to reload the list.
			throw new NotSupportedException();
		}

		/// <summary>
		/// Performs a browse for a destination.
		/// </summary>
		protected virtual void BrowseClick()
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// Gets a link
		/// </summary>
		protected virtual void GetLink()
		{
			// Acts only on the focused document; nothing is shown when no document is current or
			// when it yields no writeable copy.
			var d = _listPanel.CurrentDocument;
			if (d != null)
			{
				var doc = d.GetWriteable();
				if (doc != null)
				{
					LinkContainerDlg dlg = new LinkContainerDlg(doc);
					dlg.ShowDialog(this);
				}
			}
		}

		/// <summary>
		/// Processes a command key.  In this case, we are trapping 'F5' to cause the
		/// document list to be refreshed.
		/// </summary>
		/// <param name="msg"></param>
		/// <param name="keyData"></param>
		/// <returns></returns>
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			// F5 is consumed here so it refreshes from anywhere in the dialog; every other key
			// goes to the base handling.
			if (keyData == Keys.F5)
			{
				RefreshContents();
				return true;
			}
			return base.ProcessCmdKey(ref msg, keyData);
		}

		/// <summary>
		/// Set's the context that we should use for opreation sensitivity.
		/// </summary>
		protected void SetContext(bool enable, string title, string subtitle, QueueName queueName, bool canRead, bool canCreate, IDocInfoEnumerator documents)
		{
			// files may only be dropped into the list when documents can be created there.
			_listPanel.OnDropFiles -= _listPanel_OnDropFiles;
			// The queue and create permission are stored before the enabled check, so even a
			// disabled context replaces the previous queue.
			_queueName = queueName;
			_canCreate = canCreate;
			if (!enable)
			{
				// A disabled context clears the subtitle and disables the whole body, leaves the
				// property panel on its previous context, and still passes the new document set to
				// the list, such as DocInfoEnumerator.Empty when no folder is selected.
				SubTitleText = string.Empty;
				DialogBody.Enabled = false;
				_listPanel.SetContextInfo(enable, canRead, canCreate, documents);
			}
			else
			{
				// A null subtitle becomes an empty string.
				SubTitleText = string.IsNullOrEmpty(subtitle) ? string.Empty : subtitle;
				DialogBody.Enabled = true;
				_propertyDetails.SetContext(enable, queueName);
				_listPanel.SetContextInfo(enable, canRead, canCreate, documents);
				// Subscribing only when creation is allowed, after the unconditional unsubscribe
				// above, keeps at most one drop subscription however often SetContext runs.
				if (canCreate)
					_listPanel.OnDropFiles += _listPanel_OnDropFiles;
			}
		}

		void _listPanel_OnDragFiles(object sender, EventArgs e)
		{
			// Starts a copy drag of all selected documents, wrapped in a FileBeingDragged tagged
			// with the silent form of the current queue; with nothing selected, no drag starts.
			var docs = _listPanel.CurrentDocuments;
			if (docs.Length > 0)
			{
				System.Windows.Forms.IDataObject dataObject = new FileBeingDragged(_queueName.MakeSilent(), docs);
				DoDragDrop(dataObject, DragDropEffects.Copy);
			}
		}

		/// <summary>
		/// Handles files dropped onto the list.
		/// </summary>
		void _listPanel_OnDropFiles(object sender, FileDropEventArgs e)
		{
			// The permission is checked again here, and a drop is ignored when creation is not
			// allowed.
			if (!_canCreate)
				return;
			try
			{
				QueueName qname;
				// The derived dialog supplies the upload and its target queue; throwing
				// OperationCanceledException, as the inbox dialog does without a selected folder,
				// ends the drop silently.
				DocUpload upload = CreateDocUpload(out qname);
				// The upload is named automatically rather than after one file, and every dropped
				// path becomes its own attachment.
				upload.Name = DocUpload.UseAutomaticNaming;
				foreach (string fname in e.FileNames)
					upload.DocAttachments.Add(DocAttachment.New(fname));

				// The upload call to the queue manager runs inside a delegate handed to the
				// drag-and-drop feature-tracking call, with a NullStatus as its status object.
				FeatureTracking.CreateAttachByDragAndDropDialog(delegate { ServiceManager.Instance.Get<IQueueManager>().Upload(new NullStatus(), qname, upload); });
			}
			catch (OperationCanceledException) { }
			catch (Exception ex)
			{
				// The failure message is built from the exception's own message, and the exception
				// is passed along with it.
				ExceptionHandling.Instance.OnError(Resources.FileDropFailed(ex.Message), ex);
			}
		}

		private void _listPanel_OnBrowse(object sender, EventArgs e)
		{
			try
			{
				BrowseClick();
			}
			catch (OperationCanceledException)
			{ }
			catch (Exception ex)
			{
				ExceptionHandling.Instance.OnError(ex);
			}
		}

		private void _listPanel_OnDocumentGetLink(object sender, EventArgs e)
		{
			try
			{
				GetLink();
			}
			catch (OperationCanceledException)
			{ }
			catch (Exception ex)
			{
				ExceptionHandling.Instance.OnError(ex);
			}
		}

		/// <summary>
		/// Double-click acts only when a document is current, passing it to the virtual
		/// OnDoubleClickDocument, whose base version opens the current document with the "open"
		/// verb.
		/// </summary>
		private void _listPanel_OnContentDoubleClick(object sender, EventArgs e)
		{
			DocInfoInfo document = _listPanel.CurrentDocument;
			if (document != null)
				OnDoubleClickDocument(document);
		}

		protected virtual void OnDoubleClickDocument(DocInfoInfo document)
		{
			OpenDocument(_listPanel.CurrentDocument, "open");
		}

		private void _listPanel_OnSendLink(object sender, EventArgs e)
		{
			var doc = _listPanel.CurrentDocument;
			// Only a document with a non-empty Id gets a send-link dialog; unlike the get-link
			// dialog, it is shown without an owner window.
			if (!string.IsNullOrEmpty(doc.Id))
			{
				var write = doc.GetWriteable();
				var dlg = new SendLinkDlg(write);
				dlg.ShowDialog();
			}
		}

		private void _listPanel_OnAttachDocument(object sender, EventArgs e)
		{
			try
			{
				RequestAttach();
			}
			catch (OperationCanceledException)
			{ }
			catch (Exception ex)
			{
				ExceptionHandling.Instance.OnError(ex);
			}
		}

		private void _listPanel_OnDocumentDelete(object sender, EventArgs e)
		{
			QueueName qname = _queueName.MakeSilent();
			

			try
			{
				DocInfoInfo[] docs = _listPanel.CurrentDocuments;
				// A null or empty selection throws here and is reported through the shared error
				// handler; no prompt is shown.
				ParameterChecker.IsTrue(docs != null && docs.Length > 0, "Current document not available.");
				// One selected document is named in the prompt; more than one switches to the
				// count-based message, so three documents give the multi-document text with 3.
				string message = Resources.DeleteConfirm(docs[0].Name);
				if (docs.Length > 1)
					message = Resources.MultiDocDeleteConfirm(docs.Length);
				// Button2 (No) is the default, so only an explicit Yes deletes; all selected
				// documents go to the queue manager in one call on the silent queue.
				if (DialogResult.Yes == MessageBox.Show(this, message, Resources.ConfirmTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2))
				{
					// go to the data layer service
					ServiceManager.Instance.Get<IQueueManager>().DeleteDocument(qname, docs);
				}
			}
			catch (Exception ex)
			{
				ExceptionHandling.Instance.OnError(ex);
			}
		}

		private void listPanel_OnDocumentSave(object sender, EventArgs e)
		{
			try
			{
				DocInfoInfo doc = _listPanel.CurrentDocument;
				ParameterChecker.NotNull(doc, "Current document not available.");
				SaveFileDialog dlg = new SaveFileDialog();
				// The dialog starts in the user's Personal folder with the document's name, and
				// the first filter matches its stored extension, so ".pdf" gives "Original Type
				// (*.pdf)|*.pdf".
				dlg.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
				dlg.FileName = doc.Name;
				dlg.Title = String.Format("Save document: {0}", doc.Name);
				var ext = doc.FileExtension;
				dlg.Filter = String.Format("Original Type (*{0})|*{0}|All Files|*.*", ext);

				if (DialogResult.OK == dlg.ShowDialog(this))
				{
					string path = dlg.FileName;

					// The chosen path is wrapped as a managed temp file, and the download task
					// writes into it while ProgressDlg shows it; this save uses the plain queue,
					// while open and delete use the silent form.
					IManagedTempFile tmpFile = ServiceManager.Instance.Get<IManagedTempFileService>().Create(path);

					ProgressDlg.ShowDialog(this,
						ServiceManager.Instance.Get<IQueueManager>().CreateDownloadTask(_queueName, doc, tmpFile));
				}
			}
			catch (Exception ex)
			{
				ExceptionHandling.Instance.OnError(ex);
			}
		}

		private void listPanel_OnDocumentPrint(object sender, EventArgs e)
		{
			// Print and open share OpenDocument and differ only in the shell verb.
			OpenDocument(_listPanel.CurrentDocument, "print");
		}

		private void listPanel_OnDocumentOpen(object sender, EventArgs e)
		{
			OpenDocument(_listPanel.CurrentDocument, "open");
		}

		private void OpenDocument(DocInfoInfo doc, string verb)
		{
			ParameterChecker.NotNull(doc, "Current document not available.");
			var docName = doc.Name;
			// Path.GetExtension keeps only the part from the last dot, which is then rebuilt with
			// exactly one leading dot, so ".pdf" stays ".pdf" and ".tar.gz" becomes ".gz".
			var ext = "." + Path.GetExtension(doc.FileExtension).TrimStart('.');
			// The extension is appended unless the name already ends with it, ignoring case:
			// "Report" becomes "Report.pdf", while "report.PDF" is left unchanged.
			if (!docName.EndsWith(ext, StringComparison.OrdinalIgnoreCase))
				docName += ext;
			// Each open gets its own new temp directory, so the file can keep the document's name.
			IManagedTempDirectory tmp = ServiceManager.Instance.Get<IManagedTempFileService>().CreateDirectory();
			IManagedTempFile tmpFile = tmp.CreateFileByName(docName);

			try
			{
				DialogResult result = ProgressDlg.ShowDialog(this,
					ServiceManager.Instance.Get<IQueueManager>().CreateDownloadTask(_queueName.MakeSilent(), doc, tmpFile));

				// Only a download that ends with OK is launched, through the shell with the given
				// verb and the Personal folder as working directory.
				if (result == DialogResult.OK)
				{
					Process proc = Process.Start(new ProcessStartInfo
					{
						FileName = tmpFile.Path,
						UseShellExecute = true,
						Verb = verb,
						WorkingDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal)
					});
					// When the shell returns a process, the temp file and directory are handed to
					// DisposeOnProcessExit for cleanup once it exits.
					if (proc != null)
						// stuff to cleanup when the process finishes.
						new DisposeOnProcessExit(proc, tmpFile, tmp);
				}
			}
			catch (Exception ex)
			{
				// On failure, the temp file is disposed before its directory, and then the error
				// is reported.
				tmpFile.Dispose();
				tmp.Dispose();
				ExceptionHandling.Instance.OnError(ex);
			}
		}

		private void listPanel_OnDocumentSelected(object sender, DocumentSelectedEventArgs argument)
		{
			// The list selection goes through the virtual OnDocumentSelected, whose base version
			// just shows the document in the property panel.
			OnDocumentSelected(_propertyDetails, argument.Data);

		}

		/// <summary>
		/// Receives the document selected event from the property detail panel
		/// </summary>
		protected virtual void OnDocumentSelected(DocumentProperties properties, DocInfoInfo document)
		{
			properties.CurrentDocument = document;
		}
		/// <summary>
		/// Receives the refresh list event from the toolbar
		/// </summary>
		private void RefreshContents(object sender, EventArgs e)
		{
			// we will refresh the list at this point
			RefreshContents();
		}

		/// <summary>
		/// Perform a closing of the dialog
		/// </summary>
		/// <param name="e"></param>
		protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
		{
			// Closing is cancelled only when the property panel has unsaved edits and the user
			// answers No, which is the default button.
			if (_propertyDetails.IsDirty)
			{
				if (DialogResult.No == MessageBox.Show(this, Resources.CloseConfirm, Resources.ConfirmTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2))
				{
					e.Cancel = true;
				}
			}
			base.OnClosing(e);
		}
	}
}
