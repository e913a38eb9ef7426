/*
 * Shows the source folder template beside the template that will be created from it, and saves the
 * result when the wizard moves on. The owner constructor builds every preview at once:
 * CopyTemplate deep-copies the source tree twice, the employee copy gains the standard tax
 * engagement and Permanent File folders and is stored on the controller as FinalTemplate, and the
 * client tab is built from the employee copy's tax engagement folder. Sample document nodes are
 * then added to the employee and client trees. OnMoveNext calls the controller's Save and only
 * opens the import panel if no exception escapes.
 */
using System;
using PelvaVio.Client.Artwork;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using PelvaVio.Client.ClientImport.UI.GettingStarted.Controls;
using PelvaVio.Client.ClientImport.UI.GettingStarted.Dialogs;
using PelvaVio.Client.Common.UI;
using PelvaVio.Client.Common.UI.Dialogs;
using PelvaVio.Client.DataModel;
using PelvaVio.Client.DataModel.Controllers;
using PelvaVio.Client.DataModel.GettingStarted;
using PelvaVio.Client.DataModel.Templates;
using PelvaVio.Core.Log;

namespace PelvaVio.Client.ClientImport.UI.GettingStarted.Panels
{
    internal partial class ViewAndCompareTemplates : UserControl, IWizardPanel
    {
        private static readonly ILog Logger = LogManager.GetLogger();

        /// <summary>
        /// Set only by the owner constructor; OnShown, OnMoveNext, OnCancel and the preview
        /// builders read them, so they need that constructor.
        /// </summary>
        private readonly GettingStartedDlg _owner;
        private readonly GettingStartedController _data;
        /// <summary>
        /// Preview trees built by the Create methods; _employeeTemplate is also the object handed
        /// to the controller as FinalTemplate.
        /// </summary>
        private TemplateItem _sourceTemplate;
        private TemplateItem _employeeTemplate;
        private TemplateItem _clientTemplate;

        public ViewAndCompareTemplates()
        {
            InitializeComponent();
            _title.Text = Resources.ViewAndCompare_PageTitle;

            _description.Text = Resources.ViewAndCompare_PageSubTitle;
            // The link starts at character 203 of the subtitle resource and spans the phrase
            // length, 41 characters, so changing that resource text means updating this offset or
            // the phrase.
            _description.Links.Add(203, "uncategorized documents (loose documents)".Length, string.Empty);
            _description.LinkClicked += LinkedLabelClicked;

            _sourceTemplateGroupBox.Text = Resources.ViewAndCompare_SourceTemplateGroupBox;
            _belnoRenTemplateGroupBox.Text = Resources.ViewAndCompare_BelnoRenTemplateGroupBox;
            _iconFooter.Image = ClientArtwork.icon_warning;
            Utilities.CenterPictureBox(_iconFooter);
        }

        public ViewAndCompareTemplates(GettingStartedDlg owner) : this()
        {
            _owner = owner;
            _data = owner.Controller;
            _owner.Title = Resources.PreviewAndSaveFolderTemplate_DialogHdr;
            _owner.SubTitle = Resources.PreviewAndSaveFolderTemplate_DialogSubHdr;
            // Previews are built once here, so they reflect the controller's state when the panel
            // is constructed, not when it is shown.
            InitTemplatePreview();
        }

        /// <summary>
        /// The accessors store nothing, so subscribers are never called; this panel's Next state
        /// never changes, as CanMoveNext always returns true.
        /// </summary>
        public event EventHandler ValidationChanged
        {
            add { }
            remove { }
        }

        public System.Windows.Forms.Control CreatePanel()
        {
            return this;
        }

        public void OnShown()
        {
            _data.CurrentStep = WizardStep.Step.Step10;
        }

        public bool CanRevisit()
        {
            return true;
        }

        public bool CanMovePrev()
        {
            return true;
        }

        public bool CanMoveNext(ref string text)
        {
            // Sets the Next button's caption to "Save" for this step.
            text = "Save";
            return true;
        }

        public bool OnMoveNext(out IWizardPanel nextPanel)
        {
            // Any exception from Save keeps the wizard on this panel: nextPanel is null and false
            // is returned.
            try
            {
                _data.Save();
            }
            catch (Exception e)
            {
                // A bridge-determination failure gets a fixed resource message on the owner
                // dialog; any other error shows its own exception message under a "Save Error"
                // title.
                if (ServerError.IsCannotDetermineBridgeException(e))
                {
                    Utilities.DisplayMessage(_owner, Resources.SaveTemplateError);
                    nextPanel = null;
                    return false;
                }
                Utilities.DisplayMessage(this, "Save Error", e.Message);
                nextPanel = null;
                return false;
            }
            nextPanel = new ImportClientPanel(_owner);
            return true;
        }

        public bool CanCancel()
        {
            return true;
        }

        public void OnCancel(CancelEventArgs e)
        {
            // Flags the cancellation on the controller before disposing this control.
            _data.WizardCancelled = true;
            Dispose();
        }

        void InitTemplatePreview()
        {
            // Order matters: the client preview reads _employeeTemplate, so the employee preview
            // must be built first. Find searches top-level folders only and returns null when none
            // is a tax engagement folder, which leaves the client tab empty.
            CreateSourceTemplatePreview();
            CreateEmployeeTemplatePreview();
            CreateClientTemplatePreview(_employeeTemplate.Folders.Find(x =>  x.FolderType == TemplateItem.FolderTypes.TaxEngagementFolder));
        }

        /// <summary>
        /// Recursively copies name, Id and FolderType of each folder into newTemplateItem. It also
        /// changes the source: a folder named exactly "Permanent File" (case-sensitive) gets the
        /// permanent-file type on the original item. Tax engagement folders are copied, with their
        /// subtrees, only when their name equals _data.TaxEngagementFolder; e.g. with folders
        /// "2022" and "2023" and TaxEngagementFolder "2023", only "2023" survives.
        /// </summary>
        void CopyTemplate(TemplateItem templateItem, TemplateItem newTemplateItem)
        {
            foreach (var folderItem in templateItem.Folders)
            {
                
                //First make sure the permanent file is set properly
                if (folderItem.Name.Equals("Permanent File"))
                {
                    folderItem.FolderType = TemplateItem.FolderTypes.PermanentFileFolder;
                }
                if (folderItem.FolderType != TemplateItem.FolderTypes.TaxEngagementFolder)
                {
                    var newItem = new TemplateItem(folderItem.Name) {Id = folderItem.Id, FolderType = folderItem.FolderType};
                    newTemplateItem.Folders.Add(newItem);
                    if (folderItem.Folders.Count > 0)
                    {
                        CopyTemplate(folderItem, newItem);
                    }
                }
                else
                {
                    var newItem = new TemplateItem(folderItem.Name) { Id = folderItem.Id, FolderType = folderItem.FolderType };
                    if (folderItem.Name == _data.TaxEngagementFolder)
                    {
                        newTemplateItem.Folders.Add(newItem);
                        if (folderItem.Folders.Count > 0)
                        {
                            CopyTemplate(folderItem, newItem);
                        }
                    }
                }
            }
        }

        void CreateSourceTemplatePreview()
        {
            // The root is copied by hand because CopyTemplate copies only children.
            _sourceTemplate = new TemplateItem(_data.SourceTemplate.Template.Name) { Id = _data.SourceTemplate.Template.Id, FolderType = _data.SourceTemplate.Template.FolderType };
            CopyTemplate(_data.SourceTemplate.Template, _sourceTemplate);
            var treeView = new TemplateTreeview(new TemplateInfo { Template = _sourceTemplate }) { Dock = DockStyle.Fill };
            _sourceTemplateGroupBox.Controls.Add(treeView);
        }

        void CreateEmployeeTemplatePreview()
        {
            // A second, independent copy of the source, so changes below never show in the source
            // preview.
            _employeeTemplate = new TemplateItem(_data.SourceTemplate.Template.Name) { Id = _data.SourceTemplate.Template.Id, FolderType = _data.SourceTemplate.Template.FolderType };
            CopyTemplate(_data.SourceTemplate.Template, _employeeTemplate);
            var taxEngagement = _employeeTemplate.Folders.Find(x => x.FolderType == TemplateItem.FolderTypes.TaxEngagementFolder);
            if (taxEngagement != null)
            {
                // The tax engagement folder takes the naming pattern in place of the source
                // folder's name.
                taxEngagement.Name = _data.TaxEngagementPattern;
                // Each check looks in _data.TaxTemplateInfo, not in the copied tree. Indexes 0, 1
                // and 2, capped at the list size, put the added folders first, in a fixed order,
                // ahead of the copied subfolders.
                if (!_data.TaxTemplateInfo.FindItemsByFolderType(TemplateItem.FolderTypes.ClientOrganizerFolder).Any())
                {
                    taxEngagement.Folders.Insert(0, new TemplateItem("Client Organizer") {FolderType =  TemplateItem.FolderTypes.ClientOrganizerFolder});
                }
                if (!_data.TaxTemplateInfo.FindItemsByFolderType(TemplateItem.FolderTypes.ClientSourceDocumentsFolder).Any())
                {
                    taxEngagement.Folders.Insert(Math.Min(1, taxEngagement.Folders.Count), new TemplateItem("Client Source Documents") { FolderType =  TemplateItem.FolderTypes.ClientSourceDocumentsFolder });
                }
                if (!_data.TaxTemplateInfo.FindItemsByFolderType(TemplateItem.FolderTypes.ClientTaxReturnFolder).Any())
                {
                    taxEngagement.Folders.Insert(Math.Min(2, taxEngagement.Folders.Count), new TemplateItem("Client Tax Returns") {FolderType = TemplateItem.FolderTypes.ClientTaxReturnFolder});
                }
            }
            // Only top-level names are checked. The new folder goes at the tax engagement folder's
            // index when that is above 0, else first: folders [A, Tax] give [A, Permanent File,
            // Tax]; if Tax is first or absent (index -1), it goes in at 0.
            if (!_employeeTemplate.Folders.Any(x => x.Name.Equals("Permanent File")))
            {
                var permanentFileIndex = _employeeTemplate.Folders.FindIndex(x => x.FolderType == TemplateItem.FolderTypes.TaxEngagementFolder);
                _employeeTemplate.Folders.Insert(permanentFileIndex > 0 ? permanentFileIndex : 0, new TemplateItem("Permanent File") {FolderType = TemplateItem.FolderTypes.PermanentFileFolder });
            }
            // The controller gets a new TemplateInfo around the same _employeeTemplate object that
            // the employee tree below displays.
            _data.FinalTemplate = new TemplateInfo { Template = _employeeTemplate };

            var employeeTreeView = new TemplateTreeview(new TemplateInfo { Template = _employeeTemplate }) { Dock = DockStyle.Fill };
            AddSampleDocsToPreview(employeeTreeView);
            _employeeView.Controls.Add(employeeTreeView);
        }

        void CreateClientTemplatePreview(TemplateItem taxEngagement)
        {
            if (taxEngagement == null)
            {
                return;
            }
            // The client view root reuses the employee tax engagement folder's Id and type but
            // none of its subfolders; it always gets exactly the three fixed client folders.
            _clientTemplate = new TemplateItem("") {Name = _data.TaxEngagementPattern, Id = taxEngagement.Id, FolderType = taxEngagement.FolderType};
            _clientTemplate.Folders.Insert(0, new TemplateItem("Client Organizer") { FolderType = TemplateItem.FolderTypes.ClientOrganizerFolder });
            _clientTemplate.Folders.Insert(1, new TemplateItem("Client Source Documents") { FolderType = TemplateItem.FolderTypes.ClientSourceDocumentsFolder });
            _clientTemplate.Folders.Insert(2, new TemplateItem("Client Tax Returns") { FolderType = TemplateItem.FolderTypes.ClientTaxReturnFolder });


            var treeview = new TemplateTreeview(new TemplateInfo { Template = _clientTemplate }, true) { Dock = DockStyle.Fill };
            AddSampleDocsToPreview(treeview);
            _clientView.Controls.Add(treeview);
        }

        /// <summary>
        /// Adds sample document nodes under the first node matching each name, so a name that
        /// appears more than once only gets samples under its first match. Missing nodes are
        /// skipped, and without "Client Tax Returns" the copy and complete-return samples are all
        /// left out.
        /// </summary>
        void AddSampleDocsToPreview(TemplateTreeview treeView)
        {
            var permanentFileNode = treeView.FindNode("Permanent File");
            if (permanentFileNode.Any())
            {
                var addedNode = treeView.AddNodeAt(permanentFileNode.ToArray()[0], "Loose Document (A)", 0, 1);
                addedNode.NodeFont = DefaultFont;
            }
            var taxReturnsNode = treeView.FindNode("Tax Returns");
            if (taxReturnsNode.Any())
            {
                var addedNode = treeView.AddNodeAt(taxReturnsNode.ToArray()[0], "Loose Document (B)", 0, 1);
                addedNode.NodeFont = DefaultFont;
            }
            var clientTaxReturnsNode = treeView.FindNode("Client Tax Returns");
            if (!clientTaxReturnsNode.Any())
            {
                return;
            }
            var govtCopyNode = treeView.AddNodeAt(clientTaxReturnsNode.ToArray()[0], "Government Copy", 0, 1);
            govtCopyNode.NodeFont = DefaultFont;
            var clientCopyNode = treeView.AddNodeAt(clientTaxReturnsNode.ToArray()[0], "Client Copy", 1, 1);
            clientCopyNode.NodeFont = DefaultFont;

            // "Complete Return" goes under Client Tax Returns when complete returns are shared
            // with clients; otherwise it goes under the folder named by _data.TaxReturnFolder, and
            // is omitted if that folder is not in the tree.
            if (_data.ShareCompleteReturnWithClients)
            {
                var completeReturnNode = treeView.AddNodeAt(clientTaxReturnsNode.ToArray()[0], "Complete Return", 2, 1);
                completeReturnNode.NodeFont = DefaultFont;
            }
            else
            {
                var clientCompleteReturnNode = treeView.FindNode(_data.TaxReturnFolder);
                if (!clientCompleteReturnNode.Any())
                {
                    return;
                }
                var completeReturnNode = treeView.AddNodeAt(clientCompleteReturnNode.ToArray()[0], "Complete Return", 2, 1);
                completeReturnNode.NodeFont = DefaultFont;
            }
        }

        void LinkedLabelClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Marks the link as visited, then shows the loose-documents tip modally; the
            // description has only the one link, added in the constructor.
            _description.LinkVisited = true;
            var tip = new BelnoRenTipDlg(Resources.TipTitle_LooseDocs, Resources.TipDesc_LooseDocs);
            tip.ShowDialog();
        }
    }
}
