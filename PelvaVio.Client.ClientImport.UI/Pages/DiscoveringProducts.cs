/*
 * Wizard page that loads the account list and the active import sources on a background worker as
 * soon as the page has a window handle, then advances the wizard by itself. Loading errors are
 * stored rather than thrown. When the work completes, MoveNext shows an error panel for a failure,
 * a missing list or no active sources, and then moves on. OnMoveNext passes both results to
 * SelectImportSource.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using PelvaVio.Client.Common.UI.Dialogs;
using PelvaVio.Client.Import.Implementation;
using PelvaVio.Client.Import.Interfaces;

using PelvaVio;
using PelvaVio.Core.Log;
using PelvaVio.Client.Common.UI.Panels;

namespace PelvaVio.Client.ClientImport.UI.Pages
{
    public partial class DiscoveringProducts : UserControl, IWizardPanel
    {
        private static readonly ILog Logger = LogManager.GetLogger();
        private readonly WizardDialog _owner;
        /// <summary>
        /// Set only by DoWork when loading throws; MoveNext checks it before the null checks, so
        /// its message takes priority.
        /// </summary>
        private Exception _exception;
        public DiscoveringProducts(WizardDialog owner) : this()
        {
            _owner = owner;
        }

        public DiscoveringProducts()
        {
            InitializeComponent();
        }

        public AccountList AccountList { get; set; }
        public IClientImporterTypes[] ImportSources { get; set; }
        
        #region IWizardPanel

        public event EventHandler ValidationChanged;

        public void OnShown()
        {
        }

        public bool CanCancel()
        {
            // The wizard cannot cancel this page while discovery runs.
            return false;
        }

        public void OnCancel(CancelEventArgs e)
        {
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            // Work starts only once a handle exists, because DoWork and RunWorkerCompleted both
            // marshal back to the UI thread through Invoke and BeginInvoke.
            _backgroundWorker.RunWorkerAsync();
        }

        private void _backgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                AccountList = new AccountList();
                
                // An empty list passes false to each IsActive call, so the set of active sources
                // depends on whether any account exists.
                bool hasAccount = AccountList.Count > 0;
                Invoke(new Action(() =>
                {
                    Update();
                    // Stays null if this query throws; an empty array means no source is active.
                    ImportSources = ServiceManager.Instance.Get<IClientImporterFactory>().Enumerate.Where((tmp) => tmp.IsActive(hasAccount)).ToArray();
                }));
            }
            catch (Exception error)
            {
                _exception = error;
                Logger.Error(error);
            }
        }

        private void _backgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Queued on the UI thread so the wizard re-evaluates CanMoveNext before MoveNext runs.
            BeginInvoke(ValidationChanged, this, EventArgs.Empty);
            BeginInvoke(new Action(MoveNext));
        }

        private void MoveNext()
        {
            if (_exception != null)
                _owner.ShowPanel(new GeneralErrorMessage(_owner, Resources.ErrorProductAccountInfo, _exception.Message));
            else if (AccountList == null)
                _owner.ShowPanel(new GeneralErrorMessage(_owner, Resources.ErrorNoValidAccount, Resources.ErrorNoValidAccountDetails));
            else if (ImportSources == null || ImportSources.Length == 0)
                _owner.ShowPanel(new GeneralErrorMessage(_owner, Resources.ErrorNoValidProducts, Resources.ErrorNoValidProductsDetails));

            // These two lines run in every case, including after an error panel has been shown.
            _owner.NextButton.Enabled = true;
            _owner.NextPage();
        }

        public Control CreatePanel()
        {
            return this;
        }

        public bool CanMovePrev()
        {
            return false;
        }

        public bool CanRevisit()
        {
            return false;
        }

        public bool CanMoveNext(ref string text)
        {
            // An empty ImportSources array still returns true here; only null blocks moving on.
            return AccountList != null && ImportSources != null;
        }

        public bool OnMoveNext(out IWizardPanel nextPanel)
        {
            if (AccountList != null && ImportSources != null)
            {
                nextPanel = new SelectImportSource(_owner)
                    {
                        AccountList = AccountList,
                        ImportSources = ImportSources
                    };
                return true;
            }
            else
            {
                nextPanel = null;
                return false;
            }
        }

        #endregion
    }
}
