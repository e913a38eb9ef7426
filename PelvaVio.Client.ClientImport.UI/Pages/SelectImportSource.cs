/*
 * A wizard page where the user picks an import source and a destination account. CreatePanel fills
 * the source list from ImportSources and the target list from AccountList, so both properties must
 * be set before the owner calls it. Choosing a source filters the target list by product name,
 * shows a folder or file panel, and asks PerformImport whether the product is already bound to an
 * account. If it is, the target list is locked on that account. Each selection change raises
 * ValidationChanged so the owner can recheck CanMoveNext. OnMoveNext turns both selections into
 * the next page, and _selectIx restores the source choice when the page is revisited.
 */
using System;
using PelvaVio.Client.Artwork;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using BelnoRen;
using BelnoRen.Exceptions;

using PelvaVio.Client.Common.UI.Dialogs;
using PelvaVio.Client.Common.UI.Panels;
using PelvaVio.Client.BusinessObjects;
using PelvaVio.Client.Import.Interfaces;
using PelvaVio.Client.Import.Implementation;
using PelvaVio.Client.DataModel.Navigation;

namespace PelvaVio.Client.ClientImport.UI.Pages
{
    /// <summary>
    /// This is the primary "Next" page used to select source and target.
    /// </summary>
    public partial class SelectImportSource : UserControl, IWizardPanel
    {
        #region Constructor(s) And Event Initialization
        /// <summary>
        /// Set only by the owner constructor. It supplies the cancel button in CreatePanel and is
        /// passed on to ImportPageFactory in OnMoveNext.
        /// </summary>
        private readonly WizardDialog _owner;

        /// <summary>
        /// Only public constructor used.
        /// </summary>
        public SelectImportSource(WizardDialog owner) : this()
        {
            _owner = owner;
            // -1 means no source is selected. OnShown applies this index, so the first showing
            // starts with nothing selected and later showings restore the index saved in
            // OnMoveNext.
            _selectIx = -1;
        }

        public SelectImportSource()
        {
            // The owner constructor chains here through this(), so the designer controls exist
            // before _owner and _selectIx are set.
            InitializeComponent();
        }
        #endregion

        #region Event Wireup
        /// <summary>
        /// Raised when the selection changes so the owner can recheck whether the page is valid.
        /// </summary>
        public event EventHandler ValidationChanged;
        #endregion

        #region Account List Management
        /// <summary>
        /// Exposed to allow for changes in the list (besides adding account)
        /// </summary>
        public AccountList AccountList { get; set; }

        /// <summary>
        /// These objects are added directly as list box items and shown through their ToString.
        /// OnMoveNext casts the selected item back to this type.
        /// </summary>
        public IClientImporterTypes[] ImportSources { get; set; }
        #endregion

        #region IWizardPanel exposure
        /// <summary>
        /// Create the panel.  No action needed.  For the select page, the owner handles all details
        /// </summary>
        Control IWizardPanel.CreatePanel()
        {
            // A failed image load is swallowed, so the icons stay blank instead of stopping page
            // creation.
            try
            {
                _infoPicture.Image = ClientArtwork.warning_yellow_16;
                _warn16.Image = ClientArtwork.warning_yellow_16;
            }
            catch { }

            //load list boxes.
            _lbSource.Items.Clear();
            // The designer set Sorted to true. Turning it off keeps the sources in array order, so
            // a saved index points at the same entry when the page is revisited.
            _lbSource.Sorted = false;
            _lbSource.Items.AddRange(ImportSources.ToArray());
            
            _lbTarget.Items.Clear();
            // The target list is still sorted, so its indices do not follow AccountList order.
            // OnMoveNext therefore looks accounts up by the selected name, not by index.
            _lbTarget.Items.AddRange(AccountList.Names.ToArray()); // default           

            // Stays disabled until a source is chosen; _lbSource_SelectedIndexChanged enables it.
            groupBoxDestination.Enabled = false;
            _accountBound.Visible = false;

            // Nothing in this class hides the warning panel again once it is shown.
            if (AccountList.Count == 0)
                _noValidAccount.Visible = true;


            (_owner.CancelButton as Button).Visible = true;

            return this;
        }

        public void OnShown()
        {
            // Changing SelectedIndex raises _lbSource_SelectedIndexChanged, which repeats the
            // bound-account lookup for the restored source.
            _lbSource.SelectedIndex = _selectIx;
        }

        private void RefreshLBTarget(IClientImporterTypes type)
        {
            // This is a case-insensitive prefix test. For example, "ProSeries Basic" gets the
            // feature-filtered names, and any other name gets every account. Clearing the items
            // also drops the current target selection.
            if (type.Name.ToLower().StartsWith("lacerte") || 
                type.Name.ToLower().StartsWith("proseries"))
            {
                _lbTarget.Items.Clear();
                _lbTarget.Items.AddRange(AccountList.NamesWithFeatureLacerteProseries.ToArray());
            }
            else
            {
                _lbTarget.Items.Clear();
                _lbTarget.Items.AddRange(AccountList.Names.ToArray());
            }
        }

        /// <summary>
        /// This should be handled by validationchanged event
        /// </summary>
        public bool CanMovePrev()
        {
            return false;
        }

        public bool CanRevisit()
        {
            return true;
        }

        public bool CanMoveNext(ref string text)
        {
            // The page is valid only when both lists have a selection; text is left unchanged.
            return _lbSource.SelectedIndex >= 0 && _lbTarget.SelectedIndex >= 0;
        }

        /// <summary>
        /// Create the next panel control for the selected source and account.
        /// </summary>
        public bool OnMoveNext(out IWizardPanel nextPanel)
        {
            IClientImporterTypes _product;
            AccountNode _account;

            try
            {
                // The index is saved before the lookups, so a revisit restores it even if the
                // lookup below fails.
                _selectIx = _lbSource.SelectedIndex;

                // Any failure in this block is rethrown as an ArgumentException with a fixed
                // message, and the original exception is not carried along. That covers no target
                // selected, a failed cast, or a failed indexer lookup.
                _account = AccountList[(string)_lbTarget.SelectedItem];
                _product = (IClientImporterTypes)_lbSource.SelectedItem;
            }
            catch
            {
                throw new ArgumentException("Invalid account selected.");
            }
                        
            nextPanel = ImportPageFactory.CreateBeginImportPage(_owner, _product, ImportSources, 
                _account, AccountList);
            // Returns true only when the factory produced a page.
            return nextPanel != null;
        }

        public bool CanCancel()
        {
            return true;
        }

        public void OnCancel(CancelEventArgs e)
        {
            // return false is left to the Dialog window
        }
        #endregion

        private void _lbSource_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            IClientImporterTypes ImporterType;
            ImportContext _context;
            PerformImport Importer;

            AccountNode _account;

            try
            {
                // The target list is rebuilt and cleared first, so the account selected after the
                // bound check belongs to the freshly filled list.
                RefreshLBTarget(_lbSource.SelectedItem as IClientImporterTypes);

                //enable target selection
                groupBoxDestination.Enabled = true;
                _lbTarget.Enabled = true;
                _accountBound.Visible = false;
                // Clearing the target selection can raise _lbTarget_SelectedIndexChanged and with
                // it ValidationChanged.
                _lbTarget.SelectedIndex = -1; // leave no selection
                _sourceFolderPanel.Visible = false;
                _sourceFilePanel.Visible = false;

                // The status message is disposed when the using block ends, including on the early
                // return below.
                using (QuickStatusMessage.Show(this, "Looking up BelnoRen account..."))
                {
                    ImporterType = _lbSource.SelectedItem as IClientImporterTypes;
                    if (ImporterType == null)
                        return;


                    // DataFolder takes precedence; the file panel appears only when DataFolder is
                    // empty and DataFile is set.
                    if (!string.IsNullOrEmpty(ImporterType.DataFolder))
                    {
                        _sourceFolder.Text = ImporterType.DataFolder;
                        _sourceFolderPanel.Visible = true;
                    }
                    else if (!string.IsNullOrEmpty(ImporterType.DataFile))
                    {
                        _sourceFile.Text = ImporterType.DataFile;
                        _sourceFilePanel.Visible = true;
                    }

                    _context = new ImportContext(ImporterType);
                    Importer = new PerformImport(_context);

                    // A true result means the product is already bound. The target list is then
                    // locked, and the bound account is selected if AccountList knows it. If it
                    // does not, no target is selected and CanMoveNext stays false.
                    if (Importer.SelectAccount(_context, _context.Importer, null))
                    {
                        //the product is already bound to an account
                        _lbTarget.Enabled = false; // don't let them shoot themselves in the foot and bind twice
                        _accountBound.Visible = true;

                        if (AccountList.TryGetItem(_context.Account, out _account))
                            _lbTarget.SelectedItem = _account.Name;

                    }


                }

            }
            catch (BelnoRenException ex)
            {
                // Only BelnoRenException shows an error panel. Other exceptions are just logged.
                Logger.Error(ex);

                (this.FindForm() as WizardDialog)?.ShowPanel(
                    new GeneralErrorMessage("Unable to bind product.", ex));
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
            finally
            {
                // Runs on every path, including the early return and both catch blocks, so the
                // owner always rechecks validity.
                EventHandler changedEvent = ValidationChanged;
                if (changedEvent != null)
                    changedEvent(this, EventArgs.Empty);
            }
        }

        private void _lbTarget_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            
            //tell the parent we have change so validation notes are recomputed
            EventHandler changedEvent = ValidationChanged;
            if (changedEvent != null)
                changedEvent(this, EventArgs.Empty);
        }

        private void btnFolderBrowse_Click(object sender, EventArgs e)
        {
            try
            {
                IClientImporterTypes _importerType = _lbSource.SelectedItem as IClientImporterTypes;
                if (_importerType == null || string.IsNullOrEmpty(_importerType.DataFolder))
                    return;

                // The guard above rejects a null DataFolder, so the ?? fallback never applies
                // here.
                _sourceFolder.Text = (_importerType.DataFolder ?? string.Empty);
                using (FolderBrowserDialog _dlg = new FolderBrowserDialog())
                {
                    _dlg.Description = "Select the destination folder for export";
                    _dlg.RootFolder = Environment.SpecialFolder.MyComputer;
                    _dlg.SelectedPath = _sourceFolder.Text;
                    if (_dlg.ShowDialog(this) == DialogResult.OK)
                    {
                        // The chosen path is written back to the importer object in ImportSources.
                        // The selection handler is then rerun so the panels and the bound check
                        // use the new location.
                        _importerType.DataFolder = _dlg.SelectedPath;
                        _sourceFolder.Text = _dlg.SelectedPath;

                        _lbSource_SelectedIndexChanged(this, EventArgs.Empty);
                    }

                }
            }
            catch (Exception ex)
            {
                // Any failure, including one raised by the rerun handler, is shown to the user
                // with ex.Source as the caption.
                MessageBox.Show(this, ex.Message, ex.Source, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void btnFileBrowse_Click(object sender, EventArgs e)
        {
            try
            {
                IClientImporterTypes _importerType = _lbSource.SelectedItem as IClientImporterTypes;
                if (_importerType == null || string.IsNullOrEmpty(_importerType.DataFile))
                    return;

                _sourceFile.Text = (_importerType.DataFile ?? string.Empty);
                using (OpenFileDialog _dlg = new OpenFileDialog())
                {
                    _dlg.Title = "Select the file for import";
                    _dlg.InitialDirectory = Environment.SpecialFolder.MyComputer.ToString();
                    _dlg.FileName = _sourceFile.Text;
                    // The dialog refuses names of files that do not exist.
                    _dlg.CheckFileExists = true;

                    if (_dlg.ShowDialog(this) == DialogResult.OK)
                    {
                        // As with the folder case, the importer keeps the new file, and the rerun
                        // handler refreshes the page from it.
                        _importerType.DataFile = _dlg.FileName;
                        _sourceFile.Text = _dlg.FileName;

                        _lbSource_SelectedIndexChanged(this, EventArgs.Empty);
                    }

                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, ex.Source, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// A single static logger shared by every instance of the page.
        /// </summary>
        private static readonly PelvaVio.Core.Log.ILog Logger = PelvaVio.Core.Log.LogManager.GetLogger();

        /// <summary>
        /// Holds the source index between visits; it is set in the constructor and OnMoveNext and
        /// read in OnShown.
        /// </summary>
        private int _selectIx;

    }
}
