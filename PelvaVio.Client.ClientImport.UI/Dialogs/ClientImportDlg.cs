/*
 * Hosts the client import dialog: a source panel picks the connection and account, a status
 * details panel lists clients as they are discovered and imported, and a progress panel runs the
 * import in the background. Source panel changes are marshalled to the UI thread, written into the
 * shared ImportModel and gate the Import button through IsValid. Clicking Import runs Execute
 * through the progress panel, which builds a fresh ImportContext from the model and feeds its
 * events to the status panel and the progress text. Completion either closes the dialog with OK or
 * leaves the failure banner showing. The dialog registers with the event broker on Load and
 * unregisters on Disposed, so that a lost connection can cancel any run and close it.
 */
using System;
using System.ComponentModel;
using System.Threading;
using System.Windows.Forms;
using PelvaVio.Client.ClientImport.UI.Implementation;
using PelvaVio.Client.ClientImport.UI.Panels;
using PelvaVio.Client.Common.Interfaces.Events;
using PelvaVio.Client.Common.UI.Controls;
using PelvaVio.Client.Common.UI.Dialogs;
using PelvaVio.Core.EventBroker;
using PelvaVio.Core.Threading;
using PelvaVio.Core.Threading.Interfaces;
using PelvaVio.Resources;

namespace PelvaVio.Client.ClientImport.UI.Dialogs {
	public class ClientImportDlg: DialogBox {
		#region User controls
		private readonly CombinedSourcePanel       _sourcePanel;
		#endregion
		private readonly ProgressPanel       _progressPanel;
        private readonly StatusDetailsPanel    _statusDetailsPanel;
        private bool _isrunning = false;
		private BannerWarning _bannerWarning;
		private BannerReady  _bannerReady;
        /// <summary>
        /// The one ImportModel shared by selection changes and by every import run; each run reads
        /// it through a new ImportContext.
        /// </summary>
        private readonly ImportModel _model = new ImportModel();

		public ClientImportDlg(PelvaVio.Client.Common.Interfaces.Tasks.ClientImportTask context)
			: this() {
			HeaderImage = Artwork.backup_48;
			TitleText = Resources.ImportClientsTitle;
			SubTitleText = Resources.ImportClientsSubtitle;
		}

        public ClientImportDlg() : base(DialogHeaderStyle.Single, DialogFooterStyle.OkCancel) {

            // InitializeComponent must run first because it creates _bannerReady and
            // _bannerWarning, which this constructor uses further down.
            InitializeComponent();

            AcceptButton.Enabled = false;
            AcceptButton.Text = Resources.Import;
            AcceptButton.Click += AcceptButtonClick;
            // DialogResult None keeps an Import click from closing the dialog; closing is left to
            // Finish, Cancel and a lost connection.
            AcceptButton.DialogResult = System.Windows.Forms.DialogResult.None;

            _sourcePanel = new CombinedSourcePanel {
                Dock = DockStyle.Top,
                Anchor = (AnchorStyles.Top | AnchorStyles.Left),
                Visible = true
            };

            _sourcePanel.ConnectionChanged += OnConnectionChanged;
            DialogBody.Controls.Add(_sourcePanel);
            DialogBody.Controls.SetChildIndex(_sourcePanel, 0);

           
			_statusDetailsPanel = new StatusDetailsPanel {
				Dock = DockStyle.Fill
            };

			DialogBody.Controls.Add(_statusDetailsPanel);
			// Moving the Fill panel to index 0 pushes the source panel to index 1; WinForms docks
			// from the highest index down, so the Fill panel gets only the space the Top and
			// Bottom controls leave.
			DialogBody.Controls.SetChildIndex(_statusDetailsPanel, 0);

            _progressPanel = new ProgressPanel();
            _progressPanel.Text = Resources.ImportProgress;
            _progressPanel.Dock = DockStyle.Bottom;
            _progressPanel.Visible = false;
            _progressPanel.OnError += _progressPanel_OnError;
            
            DialogBody.Controls.Add(_progressPanel);
            // After this the order is status 0, source 1, progress 2, warning 3, ready 4, so the
            // ready banner docks at the very bottom, the warning banner above it and the progress
            // panel above that.
            DialogBody.Controls.SetChildIndex(_progressPanel, 2);
			_bannerReady.Visible = false;
			_bannerWarning.Visible = false;
            Load += ClientImportDlg_Load;
            Disposed += ClientImportDlg_Disposed;
        }

        void OnConnectionChanged(object sender, AdapterChangedEventArgs e) {
            try {
                // Posting with BeginInvoke runs the work on the UI thread whatever thread raised
                // the event; if posting throws, for example before the window handle exists, the
                // change is dropped.
                this.BeginInvoke(new EventHandler<AdapterChangedEventArgs>(OnConnectionChangedDefer), new Object[] { sender, e });
			}
			catch { }
        }

        void OnConnectionChangedDefer(object sender, AdapterChangedEventArgs e) {
            try {

                // Every change, of any kind, is first written into the shared model.
                e.UpdateModel(_model);

                // Only a source change triggers account selection: a throwaway ImportContext and
                // PerformImport try to pick an account for the new source, and when none is picked
                // both account fields are cleared before the panel is told.
                if (e is SourceChangedEventArgs) {
                    try {
                        ImportContext context = new ImportContext(_model);
                        PerformImport performImport = new PerformImport(context);
                        if (!performImport.SelectAccount(_model, context.Importer, null)) {
                            _model.Account = null;
                            _model.AccountName = null;
                        }
                        _sourcePanel.SelectAccount(_model.Account);                        
                    }
                    catch (Exception exception) {
                        // On failure the error is logged and the panel shows no account, but the
                        // model keeps whatever UpdateModel wrote.
                        Logger.Error(exception);
                        _sourcePanel.SelectAccount(null);
                    }

                }

                // The Import button and the ready banner always follow validity; any exception
                // above disables and hides both.
                AcceptButton.Enabled = _bannerReady.Visible = IsValid;
            }
            catch {
                AcceptButton.Enabled = _bannerReady.Visible = false;
            }
            finally {
                Update();
            }
        }

		bool IsValid {
			get {
                return _sourcePanel.IsValid;
			}
		}
        /// <summary>
        /// Completion callback of the progress panel's task: a non-success result only clears
        /// Running, leaving any warning banner that OnError showed, while success is posted to the
        /// UI thread to run Finish.
        /// </summary>
        void StatusOnComplete(object sender, CompleteEventArgs e) {
            if (e.Data.Success != CompleteStatus.Success) {
                Running = false;
                return;
            }
            BeginInvoke(new MethodInvoker(Finish));
        }

		void AcceptButtonClick(object sender, EventArgs e)
		{
			if (IsDisposed || Disposing)
				return;
			try
			{

                // These placeholder texts are set before the run, but the banner is only shown by
                // the progress panel's OnError, which replaces them.
                _bannerWarning.Text = "Import Failed";
				_bannerWarning.Description = "Import Failed";

                StatusComplete     status  = new StatusComplete();
                status.OnComplete += StatusOnComplete;

                _progressPanel.Text = "Importing Clients";

                // StatusOnComplete is hooked above before RunTask starts Execute with this status
                // object.
                _progressPanel.RunTask(status, Execute);
                _progressPanel.Visible = true;
                // Setting Running disables the source panel, Cancel and Import and hides both
                // banners for the length of the run.
                Running = true;
			}
			finally			{

            }
        }

        private void Execute(IStatusComplete status) {
            // Each run builds a new ImportContext from the current model, so these handlers are
            // attached to that context alone and do not pile up across runs.
            ImportContext context = new ImportContext(_model);
            context.OnDiscoverClient    += _statusDetailsPanel.OnDiscoverClient;
            context.OnStatusClient      += _statusDetailsPanel.OnStatusClient;
            context.OnStartImport       += _statusDetailsPanel.OnStartImport;
            context.OnEndImport         += _statusDetailsPanel.OnEndImport;

            context.OnStartImport       += ContextOnStartImport;
            context.OnEndImport         += ContextOnEndImport;
            context.OnStartDiscoveryPhase += ContextOnStartDiscoveryPhase;
            context.OnStartImportPhase  += ContextOnStartImportPhase;


            PerformImport performImport = new PerformImport(context);
            // Runs the discovery and import phases; the Context handlers below set the progress
            // text at each phase boundary.
            performImport.Execute(this, status);
        }

        private void ContextOnStartImport(object sender, EventArgs e) {
            _progressPanel.Text = Resources.StartingImport;
        }

        private void ContextOnEndImport(object sender, EventArgs e) {
            _progressPanel.Text = Resources.EndingImport;
        }

         private void ContextOnStartDiscoveryPhase(object sender, EventArgs e) {
            _progressPanel.Text = Resources.DiscoveringClients;
        }

        private void ContextOnStartImportPhase(object sender, EventArgs e) {
            _progressPanel.Text = Resources.ImportingClients;
        }
        /// <summary>
        /// True disables the source panel, Cancel and Import and hides both banners; false
        /// re-enables the source panel and Cancel but leaves Import disabled.
        /// </summary>
        bool Running {
            get {
                return _isrunning;
            }
            set {
                _isrunning = value;
                _sourcePanel.Enabled = !_isrunning;

                // Once DialogResult is Cancel the dialog is closing, as after a lost connection,
                // so only the source panel is changed and Cancel and the progress panel stay as
                // they are.
                if (System.Windows.Forms.DialogResult.Cancel == DialogResult)
                    return;

                CancelButton.Enabled = !_isrunning;
                _progressPanel.Visible = _isrunning;

                if (_isrunning) {
                    AcceptButton.Enabled = false;
					_bannerReady.Visible = false;
					_bannerWarning.Visible = false;
                }

           
            }
        }
        void Finish() {
            Running = false;
 
            // The warning banner is only visible after OnError, so it separates success from
            // failure: success closes with OK, while failure keeps the dialog open with the source
            // panel and Import disabled, so no new run can start here.
            if (!_bannerWarning.Visible) {
                DialogResult = DialogResult.OK;
                Close();
            }

            else {
                _sourcePanel.Enabled = false;
                AcceptButton.Enabled = false;
            }
        
        }

        private void _progressPanel_OnError(object sender, ErrorEventArgs e) {
            _progressPanel.Visible = false;
			_bannerReady.Visible = false;
			_bannerWarning.Text = Resources.ClientImportFailedTitle;
			// The error's Message comes first; the exception's own message is used only when it is
			// null.
			_bannerWarning.Description = e.Data.Message ?? e.Data.Error.Message;
			_bannerWarning.Visible = true;
		}

        private void ClientImportDlg_Load(object sender, EventArgs e) {


            Visible = true;
            Update();

            // Registering lets the EventSubscription handler below receive connection changes;
            // ClientImportDlg_Disposed undoes it.
            ServiceManager.Instance.Get<IEventBroker>().RegisterSubscriber(this);
            // RefreshItems is posted so it runs after the form has been shown; the whole form is
            // disabled meanwhile and re-enabled in finally whatever happens.
            BeginInvoke(new MethodInvoker(()=> {
               Enabled = false;

                try {
                    try {
                        _sourcePanel.RefreshItems();
                    }
                    catch (OperationCanceledException) { }

                    catch (ThreadAbortException) { }

                    catch (Exception x) {
                        // Cancellation and thread aborts are ignored quietly; any other error is
                        // reported and the dialog closes.
                        PelvaVio.Core.ExceptionHandling.Instance.OnError(x);
                        Close();

                    }
                }
                finally {
                    Enabled = true;
                }
                    
            }));
        }


        private void ClientImportDlg_Disposed(object sender, EventArgs e) {
            ServiceManager.Instance.Get<IEventBroker>().UnregisterSubscriber(this);
        }


        /// <summary>
        /// Broker subscription, separate from the source panel handler of the same name: when the
        /// connection can no longer connect, a running import is cancelled as a user cancel and the
        /// dialog closes with Cancel. Setting DialogResult first makes later Running updates skip
        /// the Cancel button and progress panel.
        /// </summary>
        [EventSubscription("event://PelvaVio/ConnectionChanged")]
        public void OnConnectionChanged(object sender, ConnectionChangedEventArgs args) {
            if (!args.Data.CanConnect) {
                if (Running) {
                    _progressPanel.Cancel(CancelReason.User);
                }

                DialogResult = DialogResult.Cancel;
                Close();
            }

        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private System.ComponentModel.IContainer components = null;

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
			this._bannerReady = new PelvaVio.Client.Common.UI.Controls.BannerReady();
			this._bannerWarning = new PelvaVio.Client.Common.UI.Controls.BannerWarning();
			this.DialogBody.SuspendLayout();
			this.SuspendLayout();
			// 
			// DialogBody
			// 
			this.DialogBody.Controls.Add(this._bannerWarning);
			this.DialogBody.Controls.Add(this._bannerReady);
			this.DialogBody.Padding = new System.Windows.Forms.Padding(0);
			this.DialogBody.Size = new System.Drawing.Size(570, 300);
			// 
			// _bannerReady
			// 
			this._bannerReady.BackColor = System.Drawing.SystemColors.Control;
			this._bannerReady.Description = "You can lock your computer but do not logout or shut down while the import is ru" +
    "nning.";
			this._bannerReady.Dock = System.Windows.Forms.DockStyle.Bottom;
			this._bannerReady.Location = new System.Drawing.Point(0, 240);
			this._bannerReady.MaximumSize = new System.Drawing.Size(32767, 60);
			this._bannerReady.MinimumSize = new System.Drawing.Size(50, 60);
			this._bannerReady.Name = "_bannerReady";
			this._bannerReady.Padding = new System.Windows.Forms.Padding(60, 3, 10, 3);
			this._bannerReady.Size = new System.Drawing.Size(570, 60);
			this._bannerReady.TabIndex = 0;
			this._bannerReady.Text = "Click Import to start the import process.";
			// 
			// _bannerWarning
			// 
			this._bannerWarning.BackColor = System.Drawing.SystemColors.Control;
			this._bannerWarning.Description = "";
			this._bannerWarning.Dock = System.Windows.Forms.DockStyle.Bottom;
			this._bannerWarning.Location = new System.Drawing.Point(0, 180);
			this._bannerWarning.MaximumSize = new System.Drawing.Size(32767, 60);
			this._bannerWarning.MinimumSize = new System.Drawing.Size(50, 60);
			this._bannerWarning.Name = "_bannerWarning";
			this._bannerWarning.Padding = new System.Windows.Forms.Padding(60, 3, 10, 3);
			this._bannerWarning.Size = new System.Drawing.Size(570, 60);
			this._bannerWarning.TabIndex = 1;
			this._bannerWarning.Text = "Message";
			// 
			// ClientImportDlg
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(570, 400);
			this.MinimumSize = new System.Drawing.Size(400, 360);
			this.Name = "ClientImportDlg";
			this.Text = "Client Import - BelnoRen";
			this.DialogBody.ResumeLayout(false);
			this.ResumeLayout(false);

        }
		#endregion
	}
}
