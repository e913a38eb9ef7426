/*
 * Drives the last step of a client import wizard. When the page is shown, it discovers clients
 * into a sortable list and offers to resume an interrupted batch. Import All or Import Selected
 * then builds a fresh ImportState, fails filtered or invalid clients at once, and passes an import
 * task to a BackgroundWorker through the shared _task field. Per-client status comes back through
 * BeginInvoke to FinishClient, which updates the state and finds the row through _itemMap. The
 * _completed event is reset when a task starts and set when the worker ends, and navigation and
 * cancellation both test it.
 */
using System;
using PelvaVio.Client.Artwork;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using BelnoRen.Core;
using BelnoRen.Exceptions;
using BelnoRen.Shared;
using PelvaVio.Client.ClientImport.UI.Dialogs;
using PelvaVio.Client.Common.Interfaces;
using PelvaVio.Client.Common.Interfaces.Events;
using PelvaVio.Client.Common.Interfaces.Formatting;
using PelvaVio.Client.Common.UI.Controls;
using PelvaVio.Client.Common.UI.Dialogs;
using PelvaVio.Client.Common.UI.Panels;
using PelvaVio.Client.DataModel.Accounting;
using PelvaVio.Client.DataModel.Objects;
using PelvaVio.Client.Import.Implementation;
using PelvaVio.Client.Import.Interfaces;
using PelvaVio.Core;
using PelvaVio.Core.Log;
using System.Threading;
using System.IO;

namespace PelvaVio.Client.ClientImport.UI.Pages
{
	public partial class ImportStatusPanel : UserControl, IWizardWithModalAction
	{
		private static readonly ILog Logger = LogManager.GetLogger();

		#region members
		/// <summary>
		/// Sub-item indexes in each row, whose order GetListItem sets as Name, Type, Id, Status,
		/// Message, so status is 3 and message is 4.
		/// </summary>
		private const int COL_STATUS = 3;
		private const int COL_MESSAGE = 4;
		/// <summary>
		/// Compared with the error code kept from a failing client's SVException; a match shows the
		/// upgrade dialog after the run.
		/// </summary>
		private const int ERR_TRIALLIMITEXCEEDED = unchecked((int)0xE1010027);

		private readonly WizardDialog _owner;
		private readonly PerformImport _import;
		private readonly ImportStateList _stateList;
		/// <summary>
		/// Replaced by a new merged state each time the user starts an import, so earlier states
		/// stay in _stateList.
		/// </summary>
		private ImportState _state;

		/// <summary>
		/// Lets FinishClient find a client's row by identity without scanning the list; CreatePanel
		/// clears it together with the list.
		/// </summary>
		private readonly Dictionary<NamedValue, ListViewItem> _itemMap;
		/// <summary>
		/// Signalled while no import runs. CanMovePrev, CanMoveNext and OnCancel test it with a
		/// zero timeout, so the check never blocks.
		/// </summary>
		private readonly ManualResetEvent _completed;
		/// <summary>
		/// First corrective error code and link seen during a run; RunWorkerCompleted takes it and
		/// clears it with Interlocked.Exchange.
		/// </summary>
		private Tuple<int, string> _correctiveAction;
		/// <summary>
		/// Passed from BeginTask to _worker_DoWork. Each side swaps it with Interlocked.Exchange,
		/// so the worker runs a task once and a pending task that gets replaced is disposed.
		/// </summary>
		private IImportTask _task;
		#endregion

		#region ctor
		/// <summary>
		/// Used by the designer; the readonly fields stay null on this path.
		/// </summary>
		public ImportStatusPanel() {
			InitializeComponent();
		}

		/// <summary>
		/// Refreshes the account before checking limits. The banner shows when the remaining client
		/// count is below Int32.MaxValue, or when the import uses the options-enabled domain and
		/// the account lacks the migration feature.
		/// </summary>
		public ImportStatusPanel(WizardDialog owner, PerformImport import, ImportStateList state) :
			this() {
			_owner = owner;
			_progress.CancelText = "Pause";
			_correctiveAction = null;
			_completed = new ManualResetEvent(false);
			_itemMap = new Dictionary<NamedValue, ListViewItem>();

			_images.Images.Add(ClientArtwork.arrow_16);
			_images.Images.Add(ClientArtwork.success_16);
			_images.Images.Add(ClientArtwork.warning_16);

			// Only one import domain gets the Options button; without it, the title panel shrinks
			// to 28 pixels.
			_importOptions.Visible = import.Context.ImportType.Domain == "dms.intuit.com";
			if (!_importOptions.Visible) {
				_titlePanel.Height = 28;
			}

			_importTitle.Text = string.Format("Import from {0}", import.Context.ImportType.DisplayName);
			if (!String.IsNullOrEmpty(import.Context.ImportType.DataFolder))
				_importTitle.Text = string.Format("{0} ({1})", _importTitle.Text, import.Context.ImportType.DataFolder);

			_import = import;
			_stateList = state;
			_import.FirmEntity.Account.Refresh();

			if (_import.FirmEntity.Account.RemainingClientsAvailable() < Int32.MaxValue || 
				(import.Context.ImportType.Domain == "dms.intuit.com" && !_import.FirmEntity.Account.IsFeatureDmsMigration)) {

				_limitedImportsIcon.Image = ClientArtwork.info_16;
				_limitedImportsLabel.LinkClicked += PurchaseBelnoRenClicked;
				_limitedImportsContainer.Show();
			}

			// Continues from the first saved state if one exists, otherwise creates a new one.
			_state = state.FirstOrDefault() ?? state.CreateNew();

			((Button)_owner.CancelButton).Visible = false; //just a little bit obnoxious in the middle of things.
		}
		#endregion //ctor

		/// <summary>
		/// Opens the purchase address with the query parameters that FormPurchaseUri adds.
		/// </summary>
		void PurchaseBelnoRenClicked(object sender, LinkLabelLinkClickedEventArgs e) {
			_limitedImportsLabel.LinkVisited = true;
			Process.Start(FormPurchaseUri(_import.FirmEntity.Account.PurchaseUri()));
		}

		#region methods
		public bool CanShutdown() {
			return _worker == null || _worker.IsBusy == false;
		}

		public bool IsDebug {
			get;
			protected set;
		}

		private int FailureCount {
			get {
				return _state.FailedCount();
			}
		}

		public event EventHandler ValidationChanged;

		/// <summary>
		/// Resets the page each time the wizard shows it: empties the list and map, marks the page
		/// idle so navigation works, enables the buttons, and hides the error banner and progress.
		/// </summary>
		public Control CreatePanel() {
			_results.SortColumn = -1;
			_results.Items.Clear();
			_itemMap.Clear();
			_completed.Set();
			_actionPanel.Enabled = true;
			_errorMessage.Visible = false;
			_progress.Visible = false;
			return this;
		}

		/// <summary>
		/// Callback for client discovery: registers the client in the state, then shows its saved
		/// status. Success gives "Completed" and image 1, failure gives "Failed" and image 2,
		/// anything else gives an empty status and no image (-1). Image indexes follow the order
		/// used in the constructor: 0 arrow, 1 success, 2 warning.
		/// </summary>
		private void ExistingClient(ClientInfo client) {
			_state.AddClientInfo(client);
			ImportStatus status;
			DateTime update;
			string message;
			_state.GetClientStatus(client, out status, out update, out message);
			var statusText = status == ImportStatus.STATUS_SUCCESS ? "Completed" :
				(status == ImportStatus.STATUS_FAILED ? "Failed" : "");
			var li = GetListItem(client, statusText, message);
			li.ImageIndex = status == ImportStatus.STATUS_SUCCESS ? 1 :
				(status == ImportStatus.STATUS_FAILED ? 2 : -1);
		}

		public void OnShown() {
			if (ValidationChanged != null) {
				ValidationChanged(this, EventArgs.Empty);
			}

			// Discovery runs on the UI thread behind a waiting message. While the import source
			// has its own UI the wizard is hidden, and the finally block shows it again even if
			// discovery throws.
			var task = _import.CreateDiscoverClients(ExistingClient);
			var wizard = _owner;

			var hadExternalUI = _import.Context.HasExternalUI;
			try {
				if (hadExternalUI) {
					wizard.Hide();
				}
				else {
					wizard.Update();
				}

				using (task as IDisposable) {
					Action<int> progress = i => { };

					using (QuickStatusMessage.Show(null, String.Format("Waiting for {0}...", _import.Context.ProductName))) {
						task.PerformOperation(progress);
					}
				}

				// CreatePanel turns sorting off, so rows keep their order while discovery adds
				// them; sorting by the first column comes back here.
				_results.SortColumn = 0;
				_results.Sort();
			}
			finally {
				if (hadExternalUI) {
					wizard.Show();
				}
			}

			var remaining = _state.SelectedClients.Count();

			// Stays true unless the user chooses to continue. When true, the open batch is closed
			// and close errors are ignored. For example, an open batch with 12 selected clients
			// prompts the user: Yes restarts importing those 12, No closes the batch.
			bool resume = true;
			var batch = _import.GetExistingBatch(_state.ImportJobId);
			if (batch != null && batch.IsClosed == false) {
				if (remaining > 0) {
					var prompt = MessageBox.Show(this,
						string.Format("A previous import was interrupted, would you like to continue where you left " +
							"off and import the {0:n0} remaining items?", remaining),
						"Resume Import", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
					if (prompt == DialogResult.Yes) {
						resume = false;
						ResumeImporting();
					}
				}
				if (resume) {
					try {
						batch.Close();
					}
					catch { }
				}
			}
		}

		public bool CanRevisit() {
			return false;
		}

		public bool CanMovePrev() {
			return _completed.WaitOne(0, false);
		}

		public bool CanMoveNext(ref string text) {
			text = "Exit";
			return _completed.WaitOne(0, false);
		}

		/// <summary>
		/// When FindWindow returns a non-zero handle, publishes ShowClientViewEventArgs; closing is
		/// allowed either way.
		/// </summary>
		public bool OnMoveNext(out IWizardPanel nextPanel) {
			nextPanel = null;

			IntPtr wnd = Utilities.FindWindow("Getting Started Wizard - BelnoRen");
			if (wnd != IntPtr.Zero) {
				ShowClientViewEventArgs.Publish(new object());
			}

			return true;

		}
		#endregion

		#region event handlers
		private void OnImportAll(object sender, EventArgs e) {
			OnImportClients(_results.Items.OfType<ListViewItem>());
		}
		private void OnImportSelected(object sender, EventArgs e) {
			OnImportClients(_results.SelectedItems.OfType<ListViewItem>());
		}

		/// <summary>
		/// Closes any still-open earlier batch and only logs a failure to do so. It then merges a
		/// new state from the current one and clears status, message and image on each chosen row.
		/// Only rows whose Tag is a ClientInfo become the new selection.
		/// </summary>
		private void OnImportClients(IEnumerable<ListViewItem> liclients) {
			try {
				try {
					var batch = _import.GetExistingBatch(_state.ImportJobId);
					if (batch != null && batch.IsClosed == false) {
						batch.Close();
					}
				}
				catch (Exception x) {
					Logger.Warn("Unable to close previous import job.", x);
				}

				var state = _stateList.CreateNew().MergeWith(_state);

				var clients = new List<ClientInfo>();
				foreach (var li in liclients.Where(li => li.Tag is ClientInfo)) {
					var client = (ClientInfo)li.Tag;
					li.ImageIndex = -1;
					li.SubItems[COL_STATUS].Text = "";
					li.SubItems[COL_MESSAGE].Text = "";
					clients.Add(client);
				}

				state.SelectedClients = clients;
				_state = state;

				ResumeImporting();
			}
			catch (Exception x) {
				Logger.Error(x);
				MessageBox.Show(this, x.Message, x.GetType().Name, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// Clients the state filters as password protected, and invalid ones, are failed right away
		/// through FinishClient; only the rest go into the task. A client in both groups gets two
		/// failure updates, and the later one shows. The online task receives 5 as its first
		/// argument, and the offline task also gets the upload-file request.
		/// </summary>
		private void ResumeImporting() {
			try {
				var safechars = _state.SelectedClients;
				var topass = safechars.ToList();
				var badpass = (from c in topass where _state.IsClientFiltered(c) select c).ToArray();
				var badformat = (from c in topass where _state.IsInvalid(c) select c).ToArray();

				foreach (var c in badpass) {
					var status = new ClientUploadStatus(c);
					status.SetFailure(new System.UnauthorizedAccessException("Password Protected.  Remove password to import."));
					FinishClient(this, status);
				}
				foreach (var c in badformat) {
					var status = new ClientUploadStatus(c);
					status.SetFailure(new InvalidFileFormatException());
					FinishClient(this, status);
				}

				topass = topass.Except(badpass).Except(badformat).ToList();

				var task = _state.IsOfflineImport ?
					_import.CreateOfflineImportClients(_state.ImportJobId, topass.Count, topass,
						_state.StoreUpdloadFileRequest, OnClientStatus) :
					_import.CreateImportClients(5,
					_state.ImportJobId, topass.Count, topass, OnClientStatus);

				BeginTask(task);
			}
			catch (Exception x) {
				Logger.Error(x);
				MessageBox.Show(this, x.Message, x.GetType().Name, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// Disables the buttons and resets _completed so navigation stays blocked while the worker
		/// runs. The cancel label changes from the constructor's "Pause" to "Cancel". Errors here
		/// are swallowed.
		/// </summary>
		private void BeginTask(IImportTask task) {
			try {
				_actionPanel.Enabled = false;
				_errorMessage.Visible = false;
				_progress.Visible = true;
				_completed.Reset();
				using (Interlocked.Exchange(ref _task, task) as IDisposable) { }
				if (ValidationChanged != null) {
					ValidationChanged(this, EventArgs.Empty);
				}

				_progress.CancelText = "Cancel";
				_progress.RunTask(_worker);
			}
			catch { }
		}

		public bool CanCancel() {
			return true;
		}
		/// <summary>
		/// While a run is active, asks for cancellation and then polls _completed in 1 ms waits, up
		/// to 30000 times, pumping messages between polls. Pumping is needed because _completed is
		/// set in RunWorkerCompleted, which runs on this UI thread. If the run is still active
		/// after that, e.Cancel refuses the cancel.
		/// </summary>
		public void OnCancel(CancelEventArgs e) {
			// pause worker (waits for 30 seconds worst case scenario)
			if (!_completed.WaitOne(0, false) && _worker.IsBusy) {
				_worker.CancelAsync();

				// verify work is complete
				for (int i = 0; i < 30000; ++i) {
					if (_completed.WaitOne(1, false))
						break;
					Application.DoEvents();
				}

				e.Cancel = !_completed.WaitOne(0, false);
			}
		}

		/// <summary>
		/// Runs on the worker thread. Cancellation arrives as an OperationCanceledException thrown
		/// from ReportProgress or OnClientStatus and becomes e.Cancel. Other errors are logged and
		/// passed to the global handler.
		/// </summary>
		private void _worker_DoWork(object sender, DoWorkEventArgs e) {
			var task = Interlocked.Exchange(ref _task, null);

			using (task as IDisposable) {
				try {
					if (task != null)
						task.PerformOperation(prog => ReportProgress(prog, task.Name));
				}
				catch (OperationCanceledException) {
					e.Cancel = true;
				}
				catch (Exception x) {
					Logger.Error(x);
					ExceptionHandling.Instance.OnError(x);
				}
			}
		}

		/// <summary>
		/// Called from the import task. Completed statuses are always delivered. For in-progress
		/// ones, a pending cancel throws first to stop the task.
		/// </summary>
		private void OnClientStatus(ClientUploadStatus status) {
			if (status.IsComplete) {
				BeginInvoke(new EventHandler<ClientUploadStatus>(FinishClient), this, status);
				return;
			}


			if (_worker.CancellationPending) {
				throw new OperationCanceledException();
			}
			BeginInvoke(new EventHandler<ClientUploadStatus>(FinishClient), this, status);
		}

		/// <summary>
		/// Runs on the UI thread. Image 0 (arrow) means in progress, 1 success, 2 failure. Only the
		/// first SVException with a CorrectiveLink in a run is kept.
		/// </summary>
		private void FinishClient(object sender, ClientUploadStatus status) {
			try {
				_state.UpdateClientStatus(status);
				SetClientMessage(status.Client,
					!status.IsComplete ? 0 : (status.IsSuccess ? 1 : 2),
					status.StatusText, status.Message);

				var svx = status.Exception == null ? null : status.Exception.GetBaseException() as SVException;
				if (_correctiveAction == null && svx != null && svx.Data.Contains("CorrectiveLink")) {
					_correctiveAction = new Tuple<int, string>(svx.ErrorCode, svx.CorrectiveLink);
				}
			}
			catch (Exception x) {
				Logger.Warn(x);
			}
		}

		/// <summary>
		/// Clients not in the map are ignored. A null status or message leaves that cell as it is,
		/// and cells and image change only when the value differs. Changing the image to the arrow
		/// scrolls to the row, and any image change repaints.
		/// </summary>
		private void SetClientMessage(ClientInfo client, int image, string status, string message) {
			try {
				ListViewItem item;
				if (_itemMap.TryGetValue(client.Identity, out item)) {
					if (status != null && item.SubItems[COL_STATUS].Text != status)
						item.SubItems[COL_STATUS].Text = status;

					if (message != null && item.SubItems[COL_MESSAGE].Text != message)
						item.SubItems[COL_MESSAGE].Text = message;

					if (image >= 0 && item.ImageIndex != image) {
						item.ImageIndex = image;
						if (image == 0)
							EnsureVisible(item);
						Update();
					}
				}
			}
			catch (Exception x) {
				Logger.Warn(x);
			}
		}

		/// <summary>
		/// Posts to the UI thread and waits at most 1000 ms, which keeps updates from piling up. A
		/// timeout is not an error, and exceptions are swallowed.
		/// </summary>
		private void BeginInvoke<T>(EventHandler<T> handler, object sender, T arg) where T : EventArgs {
			try {
				var result = BeginInvoke((Delegate)handler, new object[] { sender, arg });
				result.AsyncWaitHandle.WaitOne(1000);
			}
			catch { }
		}

		private void EnsureVisible(ListViewItem item) {
			try {
				if (item.Index > 0)
					_results.EnsureVisible(item.Index);
			}
			catch { }
		}

		/// <summary>
		/// Reuses the row for a known identity and updates only status and message. New rows carry
		/// the ClientInfo in Tag, which OnImportClients depends on. The map is updated at once, but
		/// off the UI thread the row is added to the list through BeginInvoke.
		/// </summary>
		private ListViewItem GetListItem(ClientInfo client, string status, string msg) {
			ListViewItem li;
			if (_itemMap.TryGetValue(client.Identity, out li)) {
				li.SubItems[COL_STATUS].Text = status;
				li.SubItems[COL_MESSAGE].Text = msg;
				return li;
			}

			li = new ListViewItem(client.DisplayName) {
				ImageIndex = -1,
				Tag = client,
				SubItems = { client.TypeQualifier, client.ClientId, status, msg }
			};
			_itemMap[client.Identity] = li;
			if (InvokeRequired)
				BeginInvoke((Action<ListViewItem>)((i)=> _results.Items.Add(i)), li);
			else
				_results.Items.Add(li);
			return li;
		}

		/// <summary>
		/// Called on each progress tick, so a pending cancel stops the task at its next report.
		/// </summary>
		private void ReportProgress(int progress, string text) {
			// this is a little weird, but we need a better signal path rather than
			// throwing OperationCanceledException... which isn't very coherent
			if (_worker.CancellationPending) {
				throw new OperationCanceledException();
			}

			_worker.ReportProgress(progress, text);
		}

		/// <summary>
		/// Runs on the UI thread: marks the page idle and re-enables the buttons. A worker error
		/// outside cancellation opens a general error panel, and the banner shows if the state has
		/// any failed client.
		/// </summary>
		private void _worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e) {
			try {
				_completed.Set();
				_progress.Visible = false;
				_actionPanel.Enabled = true;

				if (!e.Cancelled && e.Error != null) {
					_owner.ShowPanel(new GeneralErrorMessage(e.Error.Message, e.Error));
				}

				if (FailureCount > 0) {
					_errorMessage.Visible = true;
				}

				if (ValidationChanged != null) {
					ValidationChanged(sender, EventArgs.Empty);
				}
			}
			catch (Exception x) {
				Logger.Warn(x);
			}
			finally {
				try {
					// Taken and cleared whatever happened above; a code matching the trial-limit
					// constant shows the upgrade dialog, and OK opens its link.
					var action = Interlocked.Exchange(ref _correctiveAction, null);
					if (action != null && action.Item1 == ERR_TRIALLIMITEXCEEDED) {
						var domain = _import.Context.ImportType.Name;
						var product = ServiceManager.Instance.Get<IClientImporterFactory>().Enumerate.FirstOrDefault(
							i => i.Domain == "dms.intuit.com" && i.IsActive(true));

						var uri = FormPurchaseUri(action.Item2);

						using (var dlg = new UpgradeAccountDlg()) {
							if (dlg.ShowDialog(this) == DialogResult.OK) {
								Process.Start(uri);
							}
						}
					}
				}
				catch (Exception x) {
					Logger.Warn(x);
				}
			}
		}

		/// <summary>
		/// Adds '?' or '&amp;' depending on whether the address already has a query. dms is 1 when
		/// an active importer of that domain exists, else 0, and source is the lowercased, escaped
		/// import type name. For example, an address with no '?' and source "My Files" gains
		/// "?dms=0&amp;ui=import&amp;source=my%20files".
		/// </summary>
		private string FormPurchaseUri(string uri) {
			var source = _import.Context.ImportType.Name;
			var quickbooks = ServiceManager.Instance.Get<IClientImporterFactory>().Enumerate.FirstOrDefault(
				i => i.Domain == "dms.intuit.com" && i.IsActive(true));
			uri += string.Format("{0}dms={1}&ui=import&source={2}", uri.Contains('?') ? '&' : '?', quickbooks != null ? "1" : "0",
				Uri.EscapeDataString(source.ToLowerInvariant()));
			return uri;
		}

		private void SelectAll(object sender, EventArgs e) {
			foreach (var li in _results.Items.OfType<ListViewItem>()) {
				li.Selected = true;
			}
		}

		private void Copy(object sender, EventArgs e) {
			CopyToClipboard(_results.SelectedItems.OfType<ListViewItem>());
		}

		/// <summary>
		/// Writes a header row of column titles, then one CSV row per item. The clipboard is set
		/// from a separate STA thread because clipboard calls need a single-threaded apartment, and
		/// Join blocks the caller until it ends. All errors are dropped.
		/// </summary>
		private void CopyToClipboard(IEnumerable<ListViewItem> items) {
			//simply don't copy in case otherwise we break - not worth the risk
			try {
				var csv = new CsvWriter(new StringWriter());
				csv.WriteRow(_results.Columns.OfType<ColumnHeader>().Select(c => c.Text).ToArray());
				foreach (var item in items) {
					csv.WriteRow(item.SubItems.OfType<ListViewItem.ListViewSubItem>().Select(i => i.Text));
				}

				var data = csv.TextWriter.ToString();
				
				var thd = new Thread(() => {
					try {
						Clipboard.SetText(data);
					} catch { }
				});
				thd.SetApartmentState(ApartmentState.STA);
				thd.Start();
				thd.Join();
			}
			catch { }
		}

		private void PrepareMenu(object sender, CancelEventArgs e) {

		}

		/// <summary>
		/// Edits the state's import definition with the current data folder filled in; changes are
		/// stored only on OK when the dialog allows saving.
		/// </summary>
		private void _importOptions_Click(object sender, EventArgs e) {
			var def = _state.ImportDefinition;
			def.DataFolder = _import.Context.ImportType.DataFolder;
			using (var dlg = new ImportOptionsDlg(_import, def)) {
				if (dlg.ShowDialog(this) == DialogResult.OK && dlg.CanSaveChanges()) {
					def = dlg.SaveChanges();
					_state.ImportDefinition = def;
				}
			}
		}
		#endregion
	}
}
