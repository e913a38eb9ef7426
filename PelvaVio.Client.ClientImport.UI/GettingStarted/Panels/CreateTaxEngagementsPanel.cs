#region

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using PelvaVio.Client.ClientImport.UI.GettingStarted.Dialogs;
using PelvaVio.Client.Common.UI.Dialogs;
using PelvaVio.Client.DataModel.Controllers;
using PelvaVio.Client.DataModel.GettingStarted;
using PelvaVio.Client.DataModel.Templates;
using PelvaVio.Client.ClientImport.UI.GettingStarted.Controls;
using PelvaVio.Core.Log;

#endregion

namespace PelvaVio.Client.ClientImport.UI.GettingStarted.Panels
{
    /// <summary>
    ///   Panel to confirm creation of engagment folder.
    /// </summary>
    internal partial class CreateTaxEngagementsPanel : UserControl, IWizardPanel
    {
// ReSharper disable InconsistentNaming
        private static readonly ILog Logger = LogManager.GetLogger();

        /// <summary>
        /// These stay null when only the parameterless constructor runs.
        /// </summary>
        private readonly GettingStartedDlg _owner;
        private readonly GettingStartedController _data;

// ReSharper restore InconsistentNaming

        private EventHandler _validationChangedEvent;

        /// <summary>
        ///   Occurs when the validation state changes.
        /// </summary>
        public event EventHandler ValidationChanged
        {
            add { _validationChangedEvent += value; }
            remove { _validationChangedEvent -= value; }
        }

        /// <summary>
        ///   Initializes a new instance of the <see cref = "CreateTaxEngagementsPanel" /> class.
        /// </summary>
        public CreateTaxEngagementsPanel()
        {
            InitializeComponent();

            _title.Text = Resources.PageTitle_CreateTaxEngagementFolder;
            _description.Text = Resources.PageSubTitle_CreateTaxEngagementFolder;

            _treeviewGroupbox.Text = Resources.CreateTaxEngagement_TreeviewGroupHdr;
            _taxYearDesc.Text = Resources.CreateTaxEngagement_SelectYearDesc;
            _yearGroupbox.Text = Resources.CreateTaxEngagement_SelectYearGroupHdr;
            _taxYearDesc.Text = Resources.CreateTaxEngagement_SelectYearDesc;

            _taxYear.SelectedIndexChanged += TaxYearOnSelectedIndexChanged;
        }

        /// <summary>
        ///   Initializes a new instance of the <see cref = "CreateTaxEngagementsPanel" /> class.
        /// </summary>
        /// <param name = "owner">The owner.</param>
        public CreateTaxEngagementsPanel(GettingStartedDlg owner)
            : this()
        {
            _owner = owner;
            _owner.Title = Resources.PreviewTemplateHeader;
            _owner.SubTitle = Resources.PreviewTemplateSubHeader;

            // This must be assigned before the list is bound. Binding selects the first item and
            // fires the selection handler, which uses _data.
            _data = _owner.Controller;
            InitTaxEngagementsList(_data.SourceTemplate);
        }

        #region IWizardPanel Members

        /// <summary>
        ///   Creates the panel.
        /// </summary>
        /// <returns> </returns>
        public Control CreatePanel()
        {
            return this;
        }

        /// <summary>
        ///   Called when [shown].
        /// </summary>
        public void OnShown()
        {
            _data.CurrentStep = WizardStep.Step.CreateTaxEngagementsFolder;
        }

        /// <summary>
        ///   Determines whether this instance can revisit.
        /// </summary>
        /// <returns> <c>true</c> if this instance can revisit; otherwise, <c>false</c> . </returns>
        public bool CanRevisit()
        {
            return true;
        }

        /// <summary>
        ///   Determines whether this instance can move prev.
        /// </summary>
        /// <returns> <c>true</c> if this instance can move prev; otherwise, <c>false</c> . </returns>
        public bool CanMovePrev()
        {
            return true;
        }

        /// <summary>
        ///   Determines whether this instance can move next.
        /// </summary>
        /// <param name = "text">The text.</param>
        /// <returns> <c>true</c> if this instance can move next; otherwise, <c>false</c> . </returns>
        public bool CanMoveNext(ref string text)
        {
            try
            {
                // Moving on needs both a tax-engagement folder and folders. Any exception while
                // checking counts as not ready.
                return null != _data.TaxTemplateInfo && _data.TaxTemplateInfo.HasTaxEngagementFolder &&
                       _data.TaxTemplateInfo.HasFolders;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        ///   Called when [move next].
        /// </summary>
        /// <param name = "nextPanel">The next panel.</param>
        /// <returns> </returns>
        public bool OnMoveNext(out IWizardPanel nextPanel)
        {
            // A new next panel is built on every move forward.
            nextPanel = new IdentifyTaxReturnsFolderPanel(_owner);
            return true;
        }

        /// <summary>
        ///   Determines whether this instance can cancel.
        /// </summary>
        /// <returns> <c>true</c> if this instance can cancel; otherwise, <c>false</c> . </returns>
        public bool CanCancel()
        {
            return true;
        }

        /// <summary>
        ///   Called when [cancel].
        /// </summary>
        /// <param name = "e">The <see cref = "System.ComponentModel.CancelEventArgs" /> instance containing the event data.</param>
        public void OnCancel(CancelEventArgs e)
        {
            _data.WizardCancelled = true;
            // Cancelling disposes this panel after flagging the wizard as cancelled.
            Dispose();
        }

        #endregion

        /// <summary>
        ///   Initializes the tax engagements list.
        /// </summary>
        /// <param name="templateInfo">
        ///   The template info.
        /// </param>
        private void InitTaxEngagementsList(WizardTemplateInfo templateInfo)
        {
            List<TemplateItem> items = templateInfo.FindItemsByFolderType(TemplateItem.FolderTypes.TaxEngagement);
            // With no list the combo stays empty, so this panel never sets TaxTemplateInfo.
            if (null == items)
            {
                return;
            }
            //reverse
            items.Reverse();
            _taxYear.DataSource = items;
            _taxYear.DisplayMember = "Name";
            // DropDownList blocks typed text, so SelectedItem is either a TemplateItem or null.
            _taxYear.DropDownStyle = ComboBoxStyle.DropDownList;
        }

        /// <summary>
        ///   Initializes the template preview.
        /// </summary>
        private void InitTemplatePreview()
        {
            try
            {
                _previewTreeviewPanel.Controls.Clear();

                var preview = new TemplateTreeview(_data.TaxTemplateInfo, true)
                                  {
                                      Dock = DockStyle.Fill
                                  };
                _previewTreeviewPanel.Controls.Add(preview);
                // The wizard is told to re-check CanMoveNext for the new template. This only
                // happens if the preview was built without an exception.
                if (null != _validationChangedEvent)
                {
                    _validationChangedEvent(this, EventArgs.Empty);
                }
            }
            catch (Exception ex)
            {
                Logger.Warn(ex);
            }
        }

        /// <summary>
        ///   Handles the SelectedIndexChanged event of the TaxYear control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="eventArgs">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void TaxYearOnSelectedIndexChanged(object sender, EventArgs eventArgs)
        {
            var selectedItem = _taxYear.SelectedItem as TemplateItem;
            // This must run before the preview, because InitTemplatePreview reads
            // _data.TaxTemplateInfo.
            SaveTaxEngagementsFolder();

            if (null != selectedItem)
            {
                InitTemplatePreview();    
            }
        }

        /// <summary>
        ///   Saves the tax folder.
        /// </summary>
        private void SaveTaxEngagementsFolder()
        {
            var selectedItem = _taxYear.SelectedItem as TemplateItem;
            if (null == selectedItem)
            {
                return;
            }

            // Each selection starts from a fresh TemplateInfo, so folders from an earlier
            // selection are not kept.
            _data.TaxTemplateInfo = new TemplateInfo
                                        {
                                            Template = { FolderType = TemplateItem.FolderTypes.TaxEngagement }
                                        };

            // A null name falls back to "TY12", which yields the pattern "TYYY" and the rule
            // "replace:TY%YEAR2%".
            var tempStr = selectedItem.Name ?? "TY12";
            // Any '%' in the name becomes a space, so existing markers cannot merge with the
            // inserted %YEAR% tokens.
            tempStr = tempStr.Replace('%', ' '); //replace % with spaces in case dir name already follows convention
            // The pattern matches a run of four digits, or else two, and is greedy. A four-digit
            // run becomes %YEAR% and a two-digit run becomes %YEAR2%. "Tax 2012" gives
            // "replace:Tax %YEAR%" and "TY12" gives "replace:TY%YEAR2%". A six-digit run such as
            // "201213" is split into %YEAR% followed by %YEAR2%.
            _data.TaxEngagementReplacement = @"replace:" + Regex.Replace(tempStr, @"(?:\d\d)?\d\d",
                                                                        m =>
                                                                        m.Length == 2 ? "%YEAR2%" : "%YEAR%");
            _data.TaxEngagementPattern = Regex.Replace(tempStr, @"(?:\d\d)?\d\d",
                                                       m => m.Length == 2 ? "YY" : "YYYY") ?? tempStr;
            // This stores the name after the '%' substitution, not the raw item name.
            _data.TaxEngagementFolder = tempStr;
			
	          // The name is set here as well, so the template carries the pattern even when no
	          // source item matches below.
	          _data.TaxTemplateInfo.Template.Name = _data.TaxEngagementPattern;

            //find the tax engagement folders
            var items = _data.SourceTemplate.FindItemsByFolderType(TemplateItem.FolderTypes.TaxEngagement);
            if (null == items)
            {
                return;
            }
            //find item with selected name
            foreach (TemplateItem item in items)
            {
                // This compares against the raw selected name, not tempStr. If several items share
                // that name, the last one wins.
                if (string.Equals(item.Name, selectedItem.Name))
                {
                    // The cloned item replaces the template, so its name has to be set to the
                    // pattern again.
                    _data.TaxTemplateInfo.Template = item.Clone();	
	                  _data.TaxTemplateInfo.Template.Name = _data.TaxEngagementPattern;
                }
            }
        }
    }
}
