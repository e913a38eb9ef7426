/*
 * Lets the user pick the tax returns folder on a checkbox tree built from the controller's
 * template info. The owner constructor builds the tree, checks every node whose text contains "Tax
 * Returns", then raises ValidationChanged. Each later check change passes through one handler that
 * keeps a single node checked, writes the folder type into the template info and records
 * TaxReturnFolder. CanMoveNext then reads HasTaxReturnsFolder from that template info.
 */
namespace PelvaVio.Client.ClientImport.UI.GettingStarted.Panels {
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Drawing;
	using System.Linq;
	using System.Text.RegularExpressions;
	using System.Windows.Forms;

	using PelvaVio.Client.ClientImport.UI.GettingStarted.Controls;
	using PelvaVio.Client.ClientImport.UI.GettingStarted.Dialogs;
	using PelvaVio.Client.Common.UI.Dialogs;
	using PelvaVio.Client.DataModel.Controllers;
	using PelvaVio.Client.DataModel.GettingStarted;
	using PelvaVio.Client.DataModel.Templates;
	using PelvaVio.Core.Log;

	internal class IdentifyTaxReturnsFolderPanel : UserControl, IWizardPanel {
		private static readonly ILog Logger = LogManager.GetLogger();

		/// <summary>
		/// Matches "Tax Returns" anywhere in a node's text, ignoring case, so a folder named "2019
		/// tax returns archive" is detected too.
		/// </summary>
		private static readonly Regex MatchReturnsFolder = new Regex( "Tax Returns", RegexOptions.IgnoreCase | RegexOptions.Compiled );

		private readonly GettingStartedDlg _owner;

		private readonly GettingStartedController _data;

		private TemplateTreeview _templateTreeView;

		private IContainer components;

		private Panel _hdrPanel;

		private Label _title;

		private SmoothLinkLabel _description;

		private Panel _descPanel;

		private GroupBox _folderGrpBox;

		private Panel _treeviewPanel;

		private Panel _userPanel;

		private Panel _contentPanel;


		/// <summary>
		/// Built this way, _owner and _data stay null, so members that use them need the owner
		/// constructor.
		/// </summary>
		public IdentifyTaxReturnsFolderPanel() {
			InitializeComponent();

			_title.Text = Resources.IdentifyTaxReportsFolder_PageHeader;
			_description.Text = Resources.IdentifyTaxReportsFolder_PageSubTitle;
			_folderGrpBox.Text = Resources.IdentifyTaxReportsFolder_GroupHdr;
		}

		public IdentifyTaxReturnsFolderPanel( GettingStartedDlg owner )
			: this() {
			_owner = owner;
			_data = _owner.Controller;
			_owner.Title = Resources.PreviewTemplateHeader;
			_owner.SubTitle = Resources.PreviewTemplateSubHeader;
			// Runs after _data is set, because the tree is built from _data.TaxTemplateInfo.
			InitTemplatePreview();
		}


		public event EventHandler ValidationChanged;


		public Control CreatePanel() {
			return ( this );
		}

		public void OnShown() {
			// Sets the controller's current step to Step5, the step the step list labels as
			// identifying the tax returns folder.
			_data.CurrentStep = WizardStep.Step.Step5;
		}

		public Boolean CanRevisit() {
			return ( true );
		}

		public Boolean CanMovePrev() {
			return ( true );
		}

		public Boolean CanMoveNext( ref String text ) {
			// Moving on requires template info with a tax returns folder marked; the text argument
			// is left untouched.
			return ( _data.TaxTemplateInfo != null && _data.TaxTemplateInfo.HasTaxReturnsFolder );
		}

		public Boolean OnMoveNext( out IWizardPanel nextPanel ) {
			// A new CreateClientSharingFolders page with the same owner is built on every call.
			nextPanel = new CreateClientSharingFolders( _owner );
			return ( true );
		}

		public Boolean CanCancel() {
			return ( true );
		}

		public void OnCancel( CancelEventArgs e ) {
			// The cancel flag is set on the shared controller before this panel disposes itself.
			_data.WizardCancelled = true;
			Dispose();
		}

		protected override void Dispose( Boolean disposing ) {
			if ( disposing && components != null ) {
				components.Dispose();
			}

			base.Dispose( disposing );
		}

		private void TemplateTreeViewOnCheckedNodeChanged( Object sender, EventArgs eventArgs ) {
			// The event arguments are cast to TreeViewEventArgs, so any other EventArgs type
			// throws InvalidCastException here.
			TreeNode node = ( ( TreeViewEventArgs ) eventArgs ).Node;
			// Unhooked while clearing the other nodes and restoring this one, so those changes do
			// not run this handler again.
			_templateTreeView.CheckedNodeChanged -= TemplateTreeViewOnCheckedNodeChanged;
			// Read before CheckUncheckAllNodes, which would clear it; at most this one node ends
			// up checked.
			Boolean isChecked = node.Checked;

			_templateTreeView.CheckUncheckAllNodes( false );
			node.Checked = isChecked;
			_templateTreeView.CheckedNodeChanged += TemplateTreeViewOnCheckedNodeChanged;

			// Saving comes after single selection is restored, so it sees the node's final checked
			// state; unchecking the checked node clears the earlier marking and marks nothing.
			SaveTaxReturnsFolder( node );
			
			// Raised after the save, so listeners see the updated template info.
			if ( ValidationChanged != null ) {
				ValidationChanged( this, EventArgs.Empty );
			}
		}

		private void InitTemplatePreview() {
			_templateTreeView = new TemplateTreeview( _data.TaxTemplateInfo, false ) {
				HasCheckBoxes = true,
				Dock = DockStyle.Fill
			};
			// Hooked before detection, so if checking a node raises CheckedNodeChanged, detection
			// goes through the same single-selection path.
			_templateTreeView.CheckedNodeChanged += TemplateTreeViewOnCheckedNodeChanged;

			_folderGrpBox.Controls.Add( _templateTreeView );

			DetectTaxReturnFolder();
		}

		private void DetectTaxReturnFolder() {
			// The pattern is tested against the text of every node that Utilities.GetTreeNodes
			// returns for the tree's root nodes.
			IEnumerable<TreeNode> matchedFolders = Utilities.GetTreeNodes( _templateTreeView.TreeView.Nodes ).Where( n => MatchReturnsFolder.IsMatch( n.Text ) );
			// Every matching folder is checked, not just the first.
			foreach ( TreeNode folder in matchedFolders ) {
				folder.Checked = true;
			}

			// Raised even when no node matched, so listeners re-check once after detection.
			if ( ValidationChanged != null ) {
				ValidationChanged( this, EventArgs.Empty );
			}
		}

		private void SaveTaxReturnsFolder( TreeNode node ) {
			// Any earlier tax-return marking is cleared first, so at most one item keeps the type;
			// if no item has the node's name, nothing is marked.
			_data.TaxTemplateInfo.ClearTaxReturnTypes();
			List<TemplateItem> items = _data.TaxTemplateInfo.FindItemsByName( node.Text );
			if ( items == null ) {
				return;
			}

			// Only the first item with this name is changed; unchecking sets it back to Standard
			// and leaves TaxReturnFolder as it was.
			items.First().FolderType = node.Checked ? TemplateItem.FolderTypes.TaxReturn : TemplateItem.FolderTypes.Standard;
			if ( node.Checked ) {
				// For example, checking a node "Tax Returns" marks the first item of that name as
				// TaxReturn and stores "Tax Returns" as TaxReturnFolder.
				_data.TaxReturnFolder = items.First().Name;
			}
		}

		/// <summary>
		/// The header and description dock to the top and are added after _userPanel, so they stack
		/// above it. The header stays 31 pixels high, and the description is at least 75.
		/// _userPanel fills the remaining space, and the tree is later added into its group box.
		/// </summary>
		private void InitializeComponent() {
			_hdrPanel = new Panel();
			_title = new Label();
			_descPanel = new Panel();
			_folderGrpBox = new GroupBox();
			_treeviewPanel = new Panel();
			_userPanel = new Panel();
			_contentPanel = new Panel();
			_description = new SmoothLinkLabel();
			_hdrPanel.SuspendLayout();
			_descPanel.SuspendLayout();
			_treeviewPanel.SuspendLayout();
			_userPanel.SuspendLayout();
			_contentPanel.SuspendLayout();
			SuspendLayout();

			// _hdrPanel
			_hdrPanel.Controls.Add( _title );
			_hdrPanel.Dock = DockStyle.Top;
			_hdrPanel.Location = new Point( 7, 6 );
			_hdrPanel.Margin = new Padding( 4 );
			_hdrPanel.MaximumSize = new Size( 0, 31 );
			_hdrPanel.MinimumSize = new Size( 0, 31 );
			_hdrPanel.Name = "_hdrPanel";
			_hdrPanel.Size = new Size( 1117, 31 );
			_hdrPanel.TabIndex = 0;

			// _title
			_title.Dock = DockStyle.Fill;
			_title.Font = new Font( "Microsoft Sans Serif", 16F, FontStyle.Regular, GraphicsUnit.Pixel );
			_title.ForeColor = Color.FromArgb( 51, 51, 153 );
			_title.Location = new Point( 0, 0 );
			_title.Margin = new Padding( 4, 0, 4, 0 );
			_title.Name = "_title";
			_title.Size = new Size( 1117, 31 );
			_title.TabIndex = 0;
			_title.Text = "_title";

			// _descPanel
			_descPanel.Controls.Add( _description );
			_descPanel.Dock = DockStyle.Top;
			_descPanel.Location = new Point( 7, 37 );
			_descPanel.Margin = new Padding( 4 );
			_descPanel.MinimumSize = new Size( 0, 75 );
			_descPanel.Name = "_descPanel";
			_descPanel.Size = new Size( 1117, 75 );
			_descPanel.TabIndex = 1;

			// _folderGrpBox
			_folderGrpBox.Dock = DockStyle.Fill;
			_folderGrpBox.Font = new Font( "Microsoft Sans Serif", 14F, FontStyle.Regular, GraphicsUnit.Pixel );
			_folderGrpBox.ForeColor = Color.FromArgb( 51, 51, 153 );
			_folderGrpBox.Location = new Point( 0, 0 );
			_folderGrpBox.Margin = new Padding( 4 );
			_folderGrpBox.Name = "_folderGrpBox";
			_folderGrpBox.Padding = new Padding( 8, 7, 8, 7 );
			_folderGrpBox.Size = new Size( 1117, 498 );
			_folderGrpBox.TabIndex = 0;
			_folderGrpBox.TabStop = false;
			_folderGrpBox.Text = "_folderGrpBox";

			// _treeviewPanel
			_treeviewPanel.Controls.Add( _folderGrpBox );
			_treeviewPanel.Dock = DockStyle.Fill;
			_treeviewPanel.Location = new Point( 0, 12 );
			_treeviewPanel.Margin = new Padding( 4 );
			_treeviewPanel.Name = "_treeviewPanel";
			_treeviewPanel.Size = new Size( 1117, 498 );
			_treeviewPanel.TabIndex = 1;

			// _userPanel
			_userPanel.Controls.Add( _treeviewPanel );
			_userPanel.Dock = DockStyle.Fill;
			_userPanel.Location = new Point( 7, 112 );
			_userPanel.Margin = new Padding( 4 );
			_userPanel.Name = "_userPanel";
			_userPanel.Padding = new Padding( 0, 12, 0, 0 );
			_userPanel.Size = new Size( 1117, 510 );
			_userPanel.TabIndex = 2;

			// _contentPanel
			_contentPanel.Controls.Add( _userPanel );
			_contentPanel.Controls.Add( _descPanel );
			_contentPanel.Controls.Add( _hdrPanel );
			_contentPanel.Dock = DockStyle.Fill;
			_contentPanel.Location = new Point( 0, 0 );
			_contentPanel.Margin = new Padding( 4 );
			_contentPanel.Name = "_contentPanel";
			_contentPanel.Padding = new Padding( 7, 6, 7, 6 );
			_contentPanel.Size = new Size( 1131, 628 );
			_contentPanel.TabIndex = 1;

			// _description
			_description.Dock = DockStyle.Fill;
			_description.Font = new Font( "Microsoft Sans Serif", 12F, FontStyle.Regular, GraphicsUnit.Pixel );
			_description.LinkArea = new LinkArea( 0, 0 );
			_description.Location = new Point( 0, 0 );
			_description.Margin = new Padding( 4, 0, 4, 0 );
			_description.Name = "_description";
			_description.Padding = new Padding( 0, 4, 0, 0 );
			_description.Size = new Size( 1117, 75 );
			_description.TabIndex = 3;
			_description.Text = "_description";

			// IdentifyTaxReturnsFolderPanel
			AutoScaleDimensions = new SizeF( 8F, 16F );
			AutoScaleMode = AutoScaleMode.Font;
			Controls.Add( _contentPanel );
			Margin = new Padding( 4 );
			Name = "IdentifyTaxReturnsFolderPanel";
			Size = new Size( 1131, 628 );
			_hdrPanel.ResumeLayout( false );
			_descPanel.ResumeLayout( false );
			_treeviewPanel.ResumeLayout( false );
			_userPanel.ResumeLayout( false );
			_contentPanel.ResumeLayout( false );
			ResumeLayout( false );
		}
	}
}
