/*
 * Runs a wizard page that picks a DMS folder template and previews its folder tree. OnShown builds
 * a fresh DmsTemplateInfo, puts it in the controller's SourceTemplate only if installed, shows its
 * path and, when it has folders, a TemplateTreeview. The Browse button runs a folder dialog on an
 * STA thread, moves the template to the chosen folder and rebuilds the tree. While the page is
 * active, SourceTemplate changes on the controller raise ValidationChanged so the owner rechecks
 * CanMoveNext, which needs a non-null template with folders. The owner constructor must be used,
 * and OnShown must run before Browse is clicked.
 */
using System;
using PelvaVio.Client.Artwork;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Threading;
using PelvaVio.Client.ClientImport.UI.GettingStarted.Dialogs;
using PelvaVio.Client.ClientImport.UI.GettingStarted.Controls;
using PelvaVio.Client.Common.Interfaces;
using PelvaVio.Client.Common.UI.Dialogs;
using PelvaVio.Client.DataModel.GettingStarted;
using PelvaVio.Client.Import.Implementation;
using PelvaVio.Client.Import.Interfaces;
using PelvaVio.Core.Log;
using PelvaVio.Client.DataModel.Controllers;


namespace PelvaVio.Client.ClientImport.UI.GettingStarted.Panels
{
    /// <summary>
    /// The Previewing the template selected for use with importing data into BelnoRen.
    /// </summary>
    internal class DmsTemplatePreview : UserControl, IWizardPanel
    {
        /// <summary>
        /// Shared by every instance; InitTemplatePreview's catch is the only place that writes to
        /// it.
        /// </summary>
        private static readonly ILog Logger = LogManager.GetLogger();

        /// <summary>
        /// Set only by the owner constructor; with the parameterless one, the wizard members that
        /// use these throw NullReferenceException.
        /// </summary>
        private readonly GettingStartedDlg _owner;
        private readonly GettingStartedController _data;

        /// <summary>
        /// Replaced on each OnShown, so a folder chosen earlier with Browse is lost if the page is
        /// shown again.
        /// </summary>
        private DmsTemplateInfo _templateInfo;
        /// <summary>
        /// The tree currently shown in _rightGroupContentPanel; ClearPreview sets it back to null.
        /// </summary>
        private TemplateTreeview _treeview;

        private IContainer components = null;
        private Panel _contentPanel;
        private Panel _hdrPanel;
        private Panel _titlePanel;
        private Panel _pageDescPanel;
        private Label _title;
        private Panel _userPanel;
        private TableLayoutPanel _layoutPanel;
        private Panel _leftLayoutPanel;
        private Panel _rightLayoutPanel;
        private GroupBox _leftGroupBox;
        private GroupBox _rightGroupBox;
        private Panel _leftGroupDescPanel;
        private Panel _leftGroupContentPanel;
        private Panel _dmsImagePanel;
        private Panel _rightGroupContentPanel;
        private Panel panel1;
        private Panel panel2;
        private TableLayoutPanel tableLayoutPanel1;
        private Panel panel3;
        private TextBox _templatePath;
        private Panel panel4;
        private PictureBox _intuitLogo;
        private Button button1;
        private SmoothLinkLabel _description;
        private SmoothLinkLabel _selectSourceDesc;


        /// <summary>
        /// Raised only from DataOnPropertyChanged, so only between OnShown's subscription and
        /// OnMoveNext's removal.
        /// </summary>
        public event EventHandler ValidationChanged;

        /// <summary>
        /// This overload leaves _owner and _data unset. The owner overload is needed before OnShown
        /// runs.
        /// </summary>
        public DmsTemplatePreview()
        {
            InitializeComponent();

            // The image is set before CenterPictureBox is called below.
            _intuitLogo.Image = ClientArtwork.logo_intuit;

            _templatePath.BackColor = Color.White;
            // These resource strings replace the designer placeholder texts such as "_title".
            _title.Text = Resources.PageTitle_PreviewCurrentTemplate;
            _description.Text = Resources.PageSubTitle_PreviewCurrentTemplateDms;
            _leftGroupBox.Text = Resources.DmsTemplateSourceGroupHeader;
            _rightGroupBox.Text = Resources.DmsTemplateTreeGroupHeader;
            _selectSourceDesc.Text = Resources.Page_DmsFolderSource;
            Utilities.CenterPictureBox(_intuitLogo);
        }

        /// <summary>
        /// This is the Panel used within the GettingStarted dialog.
        /// </summary>
        public DmsTemplatePreview(GettingStartedDlg owner)
            : this()
        {
            _owner = owner;
            _data = _owner.Controller;
        }

        private void DataOnPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            // Only a change of the source template can change whether Next is allowed.
            if (propertyChangedEventArgs.PropertyName != "SourceTemplate")
                return;

            _templateInfo.Path = _templateInfo.Path;
            // The null check covers the case where the owner has not subscribed.
            if (ValidationChanged != null)
            {
                // let the controlling form know to enable or disable the next button
                ValidationChanged(this, EventArgs.Empty);
            }
        }

        #region IWizardPage Members

        public Control CreatePanel()
        {
            // The page is its own control, so the owner hosts this same instance each time.
            return this;
        }

        public void OnShown()
        {
            try
            {
                // A new instance means any path the user picked on an earlier visit is not kept.
                _templateInfo = new DmsTemplateInfo();
                // Only an installed template is offered. A null keeps CanMoveNext false until the
                // user browses to a valid folder.
                _data.SourceTemplate = _templateInfo.IsInstalled
                                       ? _templateInfo
                                       : null;

                // Header texts go to the owning dialog, not to this panel's own _title and
                // _description labels.
                _owner.Title = Resources.PreviewTemplateHeader;
                _owner.SubTitle = Resources.PreviewTemplateSubHeader;
                _data.CurrentStep = WizardStep.Step.SourceTemplate;
                // This subscription is removed in OnMoveNext, so after leaving the panel, changes
                // no longer raise ValidationChanged here.
                _data.PropertyChanged += DataOnPropertyChanged;

                // The path box is disabled, so the user can change it only through Browse.
                _templatePath.Text = _templateInfo.Path;
                // The tree is built only when the template has folders. Otherwise the right panel
                // stays empty.
                if (((WizardTemplateInfo)_templateInfo).HasFolders)
                {
                    // Initialize the DMS folder structure Tree View
                    _treeview = new TemplateTreeview(_templateInfo, false)
                    {
                        Dock = DockStyle.Fill
                    };

                    _rightGroupContentPanel.Controls.Add(_treeview);
                }
            }
            catch (Exception ex)
            {
                // Errors here are shown to the user but, unlike InitTemplatePreview, not written
                // to Logger.
                Utilities.DisplayMessage(this, "DMS Template Error", ex.Message);
            }
        }

        public bool CanRevisit()
        {
            // return false to bypass this panel going to back
            return true;
        }

        public bool CanMovePrev()
        {
            // ignore the previous command an return false to abort the dialog
            return true;
        }

        public bool CanMoveNext(ref string text)
        {
            // return false to block the dialog from going forward
            return (_data.SourceTemplate != null && _data.SourceTemplate.HasFolders);
        }

        public bool OnMoveNext(out IWizardPanel nextPanel)
        {
            // Removing the handler first keeps one subscription across revisits, because OnShown
            // adds it again each time.
            _data.PropertyChanged -= DataOnPropertyChanged;
            // Each forward move creates a fresh next panel, bound to the same owner.
            nextPanel = new IdentifyTaxEngagementFoldersPanel(_owner);
            // return true to move the the next panel or false to abort the dialog
            return true;
        }

        public bool CanCancel()
        {
            // return false to have the cancel operation to abort
            return true;
        }

        public void OnCancel(CancelEventArgs e)
        {
            // The flag is set before Dispose so the controller records the cancel even though this
            // panel is torn down.
            _data.WizardCancelled = true;

            Dispose();
        }
        #endregion

        /// <summary>
        /// Sets the current template path.
        /// </summary>
        private void InitTemplatePreview()
        {
            try
            {
                // The lambda below writes this captured local, which the UI thread reads after
                // Join.
                string selectedPath = "";
                // FolderBrowserDialog needs a single-threaded apartment, so it runs on its own STA
                // thread. Join blocks here until the dialog closes, so selectedPath is set before
                // it is read below.
                var staTask = new Thread(() =>
                {
                    // The dialog opens at the path now shown in the text box.
                    var fbDlg = new FolderBrowserDialog
                    {
                        SelectedPath = _templatePath.Text,
                        ShowNewFolderButton = false,
                    };
                    // On Cancel selectedPath stays empty, and the check below then skips any
                    // change.
                    if (fbDlg.ShowDialog() == DialogResult.Cancel)
                        return;
                    selectedPath = fbDlg.SelectedPath;
                });
                // The apartment state must be set before Start; setting it after the thread has
                // started throws.
                staTask.SetApartmentState(ApartmentState.STA);
                staTask.Start();
                staTask.Join();

                // Example: if the user cancels, selectedPath is still "", Length is 0, and nothing
                // below runs.
                if (selectedPath.Length > 0)
                {
                    // The text box still holds the previous path, which is used to restore the
                    // template if the new folder is refused.
                    if (_templateInfo.ChangePath(selectedPath))
                    {
                        // Clearing first removes the old tree, so only one tree is ever in the
                        // content panel.
                        ClearPreview();
                        _templatePath.Text = selectedPath;

                        // Initialize the DMS folder structure Tree View
                        _treeview = new TemplateTreeview(_templateInfo, false)
                        {
                            Dock = DockStyle.Fill
                        };

                        _rightGroupContentPanel.Controls.Add(_treeview);
                    }
                    else
                    {
                        // This restores the previous path and rebuilds its tree before throwing.
                        // The catch below then reports the error while the preview still shows a
                        // usable template.
                        ClearPreview();
                        // The text box still holds the old path here, because it is updated only
                        // on success; the result of this call is not checked.
                        _templateInfo.ChangePath(_templatePath.Text);
                        // Initialize the DMS folder structure Tree View
                        _treeview = new TemplateTreeview(_templateInfo, false)
                        {
                            Dock = DockStyle.Fill
                        };
                        _rightGroupContentPanel.Controls.Add(_treeview);
                        // The message is built from the ChangeDmsPathError resource and the
                        // refused path, and the catch below shows it.
                        throw new Exception(string.Format(Resources.ChangeDmsPathError, selectedPath));
                    }
                    // This is reached only after a successful change, since the failure branch
                    // throws. CanMoveNext then sees the new template.
                    _data.SourceTemplate = _templateInfo;
                }
            }
            catch (Exception ex)
            {
                // Display the userfriendly version of the Exception and log the orginal exception. 
                Logger.Error(ex);
                // For the exception thrown above, this shows the formatted resource text, not a
                // system message.
                Utilities.DisplayMessage(this, "DMS Template Error", ex.Message);
            }
        }

        /// <summary>
        /// This is wired to the Browse button's Click event, not to text changes.
        /// </summary>
        private void TemplatePathChanged(object sender, EventArgs e)
        {
            // Each click runs the whole browse-and-rebuild sequence on the UI thread, which blocks
            // until the dialog closes.
            InitTemplatePreview();
        }

        /// <summary>
        /// Clear the preview Panel.
        /// </summary>
        private void ClearPreview()
        {
            // In this code the tree is the only child ever added to this panel, so this removes
            // just the tree.
            _rightGroupContentPanel.Controls.Clear();
            _treeview = null;
        }


        /// <summary>
        /// Clean up any resources being used.
        /// </summary> 
        protected override void Dispose(bool disposing)
        {
            // components is never assigned in this class, so this branch is skipped and only the
            // base cleanup runs.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Builds the layout: a 65-pixel header with title and description, then a two-column table
        /// split 50/50. The left column holds the source text, the logo and a 28-pixel row with the
        /// disabled path box and an 85-pixel Browse button. The right column's content panel holds
        /// the tree. The Browse button's Click event is wired to TemplatePathChanged.
        /// </summary>
        private void InitializeComponent()
        {
            this._contentPanel = new Panel();
            this._userPanel = new Panel();
            this._layoutPanel = new TableLayoutPanel();
            this._leftLayoutPanel = new Panel();
            this._leftGroupBox = new GroupBox();
            this._leftGroupContentPanel = new Panel();
            this.panel1 = new Panel();
            this.panel2 = new Panel();
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this.panel3 = new Panel();
            this._templatePath = new TextBox();
            this.panel4 = new Panel();
            this.button1 = new Button();
            this._dmsImagePanel = new Panel();
            this._intuitLogo = new PictureBox();
            this._leftGroupDescPanel = new Panel();
            this._selectSourceDesc = new SmoothLinkLabel();
            this._rightLayoutPanel = new Panel();
            this._rightGroupBox = new GroupBox();
            this._rightGroupContentPanel = new Panel();
            this._hdrPanel = new Panel();
            this._pageDescPanel = new Panel();
            this._description = new SmoothLinkLabel();
            this._titlePanel = new Panel();
            this._title = new Label();
            this._contentPanel.SuspendLayout();
            this._userPanel.SuspendLayout();
            this._layoutPanel.SuspendLayout();
            this._leftLayoutPanel.SuspendLayout();
            this._leftGroupBox.SuspendLayout();
            this._leftGroupContentPanel.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panel4.SuspendLayout();
            this._dmsImagePanel.SuspendLayout();
            ((ISupportInitialize)(this._intuitLogo)).BeginInit();
            this._leftGroupDescPanel.SuspendLayout();
            this._rightLayoutPanel.SuspendLayout();
            this._rightGroupBox.SuspendLayout();
            this._hdrPanel.SuspendLayout();
            this._pageDescPanel.SuspendLayout();
            this._titlePanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // _contentPanel
            // 
            this._contentPanel.Controls.Add(this._userPanel);
            this._contentPanel.Controls.Add(this._hdrPanel);
            this._contentPanel.Dock = DockStyle.Fill;
            this._contentPanel.Location = new Point(0, 0);
            this._contentPanel.Margin = new Padding(2);
            this._contentPanel.Name = "_contentPanel";
            this._contentPanel.Padding = new Padding(5);
            this._contentPanel.Size = new Size(709, 370);
            this._contentPanel.TabIndex = 0;
            // 
            // _userPanel
            // 
            this._userPanel.Controls.Add(this._layoutPanel);
            this._userPanel.Dock = DockStyle.Fill;
            this._userPanel.Location = new Point(5, 70);
            this._userPanel.Margin = new Padding(2);
            this._userPanel.Name = "_userPanel";
            this._userPanel.Padding = new Padding(0, 10, 0, 0);
            this._userPanel.Size = new Size(699, 295);
            this._userPanel.TabIndex = 1;
            // 
            // _layoutPanel
            // 
            this._layoutPanel.ColumnCount = 2;
            this._layoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            this._layoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            this._layoutPanel.Controls.Add(this._leftLayoutPanel, 0, 0);
            this._layoutPanel.Controls.Add(this._rightLayoutPanel, 1, 0);
            this._layoutPanel.Dock = DockStyle.Fill;
            this._layoutPanel.Location = new Point(0, 10);
            this._layoutPanel.Margin = new Padding(2);
            this._layoutPanel.Name = "_layoutPanel";
            this._layoutPanel.RowCount = 1;
            this._layoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
            this._layoutPanel.Size = new Size(699, 285);
            this._layoutPanel.TabIndex = 0;
            // 
            // _leftLayoutPanel
            // 
            this._leftLayoutPanel.Controls.Add(this._leftGroupBox);
            this._leftLayoutPanel.Dock = DockStyle.Fill;
            this._leftLayoutPanel.Location = new Point(2, 2);
            this._leftLayoutPanel.Margin = new Padding(2);
            this._leftLayoutPanel.Name = "_leftLayoutPanel";
            this._leftLayoutPanel.Size = new Size(345, 281);
            this._leftLayoutPanel.TabIndex = 0;
            // 
            // _leftGroupBox
            // 
            this._leftGroupBox.Controls.Add(this._leftGroupContentPanel);
            this._leftGroupBox.Controls.Add(this._leftGroupDescPanel);
            this._leftGroupBox.Dock = DockStyle.Fill;
            this._leftGroupBox.Font = new Font("Microsoft Sans Serif", 14F, FontStyle.Regular, GraphicsUnit.Pixel);
            this._leftGroupBox.ForeColor = Color.FromArgb(51, 51, 153);
            this._leftGroupBox.Location = new Point(0, 0);
            this._leftGroupBox.Margin = new Padding(2);
            this._leftGroupBox.Name = "_leftGroupBox";
            this._leftGroupBox.Padding = new Padding(6);
            this._leftGroupBox.Size = new Size(345, 281);
            this._leftGroupBox.TabIndex = 0;
            this._leftGroupBox.TabStop = false;
            this._leftGroupBox.Text = "_leftGroupBox";
            // 
            // _leftGroupContentPanel
            // 
            this._leftGroupContentPanel.Controls.Add(this.panel1);
            this._leftGroupContentPanel.Controls.Add(this._dmsImagePanel);
            this._leftGroupContentPanel.Dock = DockStyle.Fill;
            this._leftGroupContentPanel.Location = new Point(6, 97);
            this._leftGroupContentPanel.Margin = new Padding(2);
            this._leftGroupContentPanel.Name = "_leftGroupContentPanel";
            this._leftGroupContentPanel.Padding = new Padding(3);
            this._leftGroupContentPanel.Size = new Size(333, 178);
            this._leftGroupContentPanel.TabIndex = 1;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Dock = DockStyle.Fill;
            this.panel1.Location = new Point(3, 61);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(327, 114);
            this.panel1.TabIndex = 1;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.tableLayoutPanel1);
            this.panel2.Dock = DockStyle.Top;
            this.panel2.Location = new Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new Size(327, 100);
            this.panel2.TabIndex = 0;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 85F));
            this.tableLayoutPanel1.Controls.Add(this.panel3, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.panel4, 1, 0);
            this.tableLayoutPanel1.Dock = DockStyle.Fill;
            this.tableLayoutPanel1.Location = new Point(0, 0);
            this.tableLayoutPanel1.MaximumSize = new Size(0, 28);
            this.tableLayoutPanel1.MinimumSize = new Size(0, 28);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new Size(327, 28);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this._templatePath);
            this.panel3.Dock = DockStyle.Fill;
            this.panel3.Location = new Point(3, 3);
            this.panel3.Name = "panel3";
            this.panel3.Padding = new Padding(0, 1, 0, 0);
            this.panel3.Size = new Size(236, 22);
            this.panel3.TabIndex = 0;
            // 
            // _templatePath
            // 
            this._templatePath.Dock = DockStyle.Fill;
            this._templatePath.Enabled = false;
            this._templatePath.Font = new Font("Microsoft Sans Serif", 11F, FontStyle.Regular, GraphicsUnit.Pixel);
            this._templatePath.ForeColor = Color.Black;
            this._templatePath.Location = new Point(0, 1);
            this._templatePath.Name = "_templatePath";
            this._templatePath.Size = new Size(236, 20);
            this._templatePath.TabIndex = 0;
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.button1);
            this.panel4.Dock = DockStyle.Fill;
            this.panel4.Location = new Point(245, 3);
            this.panel4.Name = "panel4";
            this.panel4.Size = new Size(79, 22);
            this.panel4.TabIndex = 1;
            // 
            // button1
            // 
            this.button1.Dock = DockStyle.Fill;
            this.button1.Font = new Font("Microsoft Sans Serif", 11F, FontStyle.Regular, GraphicsUnit.Pixel);
            this.button1.ForeColor = Color.Black;
            this.button1.Location = new Point(0, 0);
            this.button1.Name = "button1";
            this.button1.Size = new Size(79, 22);
            this.button1.TabIndex = 1;
            this.button1.Text = "Browse...";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new EventHandler(this.TemplatePathChanged);
            // 
            // _dmsImagePanel
            // 
            this._dmsImagePanel.Controls.Add(this._intuitLogo);
            this._dmsImagePanel.Dock = DockStyle.Top;
            this._dmsImagePanel.Location = new Point(3, 3);
            this._dmsImagePanel.Margin = new Padding(2);
            this._dmsImagePanel.MaximumSize = new Size(0, 58);
            this._dmsImagePanel.MinimumSize = new Size(0, 58);
            this._dmsImagePanel.Name = "_dmsImagePanel";
            this._dmsImagePanel.Padding = new Padding(0, 5, 0, 15);
            this._dmsImagePanel.Size = new Size(327, 58);
            this._dmsImagePanel.TabIndex = 0;
            // 
            // _intuitLogo
            // 
            this._intuitLogo.Dock = DockStyle.Fill;
            this._intuitLogo.Location = new Point(0, 5);
            this._intuitLogo.Name = "_intuitLogo";
            this._intuitLogo.Size = new Size(327, 38);
            this._intuitLogo.TabIndex = 0;
            this._intuitLogo.TabStop = false;
            // 
            // _leftGroupDescPanel
            // 
            this._leftGroupDescPanel.Controls.Add(this._selectSourceDesc);
            this._leftGroupDescPanel.Dock = DockStyle.Top;
            this._leftGroupDescPanel.Location = new Point(6, 22);
            this._leftGroupDescPanel.Margin = new Padding(2);
            this._leftGroupDescPanel.MinimumSize = new Size(0, 75);
            this._leftGroupDescPanel.Name = "_leftGroupDescPanel";
            this._leftGroupDescPanel.Padding = new Padding(3);
            this._leftGroupDescPanel.Size = new Size(333, 75);
            this._leftGroupDescPanel.TabIndex = 0;
            // 
            // _selectSourceDesc
            // 
            this._selectSourceDesc.Dock = DockStyle.Fill;
            this._selectSourceDesc.Font = new Font("Microsoft Sans Serif", 11F, FontStyle.Regular, GraphicsUnit.Pixel);
            this._selectSourceDesc.ForeColor = Color.Black;
            this._selectSourceDesc.LinkArea = new LinkArea(0, 0);
            this._selectSourceDesc.Location = new Point(3, 3);
            this._selectSourceDesc.Name = "_selectSourceDesc";
            this._selectSourceDesc.Padding = new Padding(0, 3, 0, 0);
            this._selectSourceDesc.Size = new Size(327, 69);
            this._selectSourceDesc.TabIndex = 3;
            this._selectSourceDesc.Text = "_selectSourceDesc";
            // 
            // _rightLayoutPanel
            // 
            this._rightLayoutPanel.Controls.Add(this._rightGroupBox);
            this._rightLayoutPanel.Dock = DockStyle.Fill;
            this._rightLayoutPanel.Location = new Point(351, 2);
            this._rightLayoutPanel.Margin = new Padding(2);
            this._rightLayoutPanel.Name = "_rightLayoutPanel";
            this._rightLayoutPanel.Padding = new Padding(5, 0, 5, 0);
            this._rightLayoutPanel.Size = new Size(346, 281);
            this._rightLayoutPanel.TabIndex = 1;
            // 
            // _rightGroupBox
            // 
            this._rightGroupBox.Controls.Add(this._rightGroupContentPanel);
            this._rightGroupBox.Dock = DockStyle.Fill;
            this._rightGroupBox.Font = new Font("Microsoft Sans Serif", 14F, FontStyle.Regular, GraphicsUnit.Pixel);
            this._rightGroupBox.ForeColor = Color.FromArgb(51, 51, 153);
            this._rightGroupBox.Location = new Point(5, 0);
            this._rightGroupBox.Margin = new Padding(2);
            this._rightGroupBox.Name = "_rightGroupBox";
            this._rightGroupBox.Padding = new Padding(6);
            this._rightGroupBox.Size = new Size(336, 281);
            this._rightGroupBox.TabIndex = 0;
            this._rightGroupBox.TabStop = false;
            this._rightGroupBox.Text = "_rightGroupBox";
            // 
            // _rightGroupContentPanel
            // 
            this._rightGroupContentPanel.Dock = DockStyle.Fill;
            this._rightGroupContentPanel.Font = new Font("Microsoft Sans Serif", 8.75F);
            this._rightGroupContentPanel.ForeColor = Color.Black;
            this._rightGroupContentPanel.Location = new Point(6, 22);
            this._rightGroupContentPanel.Margin = new Padding(2);
            this._rightGroupContentPanel.Name = "_rightGroupContentPanel";
            this._rightGroupContentPanel.Padding = new Padding(3);
            this._rightGroupContentPanel.Size = new Size(324, 253);
            this._rightGroupContentPanel.TabIndex = 0;
            // 
            // _hdrPanel
            // 
            this._hdrPanel.Controls.Add(this._pageDescPanel);
            this._hdrPanel.Controls.Add(this._titlePanel);
            this._hdrPanel.Dock = DockStyle.Top;
            this._hdrPanel.Location = new Point(5, 5);
            this._hdrPanel.Margin = new Padding(2);
            this._hdrPanel.MaximumSize = new Size(0, 65);
            this._hdrPanel.MinimumSize = new Size(0, 65);
            this._hdrPanel.Name = "_hdrPanel";
            this._hdrPanel.Size = new Size(699, 65);
            this._hdrPanel.TabIndex = 0;
            // 
            // _pageDescPanel
            // 
            this._pageDescPanel.Controls.Add(this._description);
            this._pageDescPanel.Dock = DockStyle.Fill;
            this._pageDescPanel.Location = new Point(0, 26);
            this._pageDescPanel.Margin = new Padding(2);
            this._pageDescPanel.Name = "_pageDescPanel";
            this._pageDescPanel.Size = new Size(699, 39);
            this._pageDescPanel.TabIndex = 1;
            // 
            // _description
            // 
            this._description.Dock = DockStyle.Fill;
            this._description.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Regular, GraphicsUnit.Pixel);
            this._description.ForeColor = Color.Black;
            this._description.LinkArea = new LinkArea(0, 0);
            this._description.Location = new Point(0, 0);
            this._description.Name = "_description";
            this._description.Padding = new Padding(0, 3, 0, 0);
            this._description.Size = new Size(699, 39);
            this._description.TabIndex = 2;
            this._description.Text = "_description";
            // 
            // _titlePanel
            // 
            this._titlePanel.Controls.Add(this._title);
            this._titlePanel.Dock = DockStyle.Top;
            this._titlePanel.Location = new Point(0, 0);
            this._titlePanel.Margin = new Padding(2);
            this._titlePanel.MaximumSize = new Size(0, 26);
            this._titlePanel.MinimumSize = new Size(0, 26);
            this._titlePanel.Name = "_titlePanel";
            this._titlePanel.Size = new Size(699, 26);
            this._titlePanel.TabIndex = 0;
            // 
            // _title
            // 
            this._title.AutoSize = true;
            this._title.Dock = DockStyle.Fill;
            this._title.Font = new Font("Microsoft Sans Serif", 16F, FontStyle.Regular, GraphicsUnit.Pixel);
            this._title.ForeColor = Color.FromArgb(51, 51, 153);
            this._title.Location = new Point(0, 0);
            this._title.Margin = new Padding(2, 0, 2, 0);
            this._title.Name = "_title";
            this._title.Size = new Size(43, 20);
            this._title.TabIndex = 0;
            this._title.Text = "_title";
            // 
            // DmsTemplatePreview
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this._contentPanel);
            this.Margin = new Padding(2);
            this.Name = "DmsTemplatePreview";
            this.Size = new Size(709, 370);
            this._contentPanel.ResumeLayout(false);
            this._userPanel.ResumeLayout(false);
            this._layoutPanel.ResumeLayout(false);
            this._leftLayoutPanel.ResumeLayout(false);
            this._leftGroupBox.ResumeLayout(false);
            this._leftGroupContentPanel.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.panel4.ResumeLayout(false);
            this._dmsImagePanel.ResumeLayout(false);
            ((ISupportInitialize)(this._intuitLogo)).EndInit();
            this._leftGroupDescPanel.ResumeLayout(false);
            this._rightLayoutPanel.ResumeLayout(false);
            this._rightGroupBox.ResumeLayout(false);
            this._hdrPanel.ResumeLayout(false);
            this._pageDescPanel.ResumeLayout(false);
            this._titlePanel.ResumeLayout(false);
            this._titlePanel.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
