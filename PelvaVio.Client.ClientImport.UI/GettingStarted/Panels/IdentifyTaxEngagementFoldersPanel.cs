using System;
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

namespace PelvaVio.Client.ClientImport.UI.GettingStarted.Panels
{
	/// <summary>
	/// The user marks, in the source template, the folders that hold one tax year of a client
	/// (engagement folders): they get the TaxEngagement folder type, which the next page
	/// (CreateTaxEngagementsPanel) offers to build the engagement template from. Folders already
	/// of that type, else folders named with a year ("2012", "TY12"), start checked.
	/// </summary>
	internal class IdentifyTaxEngagementFoldersPanel : UserControl, IWizardPanel
	{
		private static readonly Regex MatchYearFolder = new Regex(@"(^|\D)(19|20)\d\d(\D|$)|^TY\s?\d\d$", RegexOptions.IgnoreCase);

		private readonly GettingStartedDlg _owner;
		private readonly GettingStartedController _data;
		private readonly TemplateTreeview _templateTreeView;

		public event EventHandler ValidationChanged;

		public IdentifyTaxEngagementFoldersPanel(GettingStartedDlg owner)
		{
			_owner = owner;
			_data = owner.Controller;

			Panel content = PageLayout.Build(this, Resources.PageTitle_IdentifyTaxEngagementFolder, Resources.PageSubTitle_IdentifyTaxEngagementFolder,
				Resources.TipTitle_WhatIsEngagement, Resources.TipText_WhatIsEngagement);

			GroupBox group = PageLayout.Group(Resources.CreateTaxEngagement_TreeviewGroupHdr, DockStyle.Fill);
			_templateTreeView = new TemplateTreeview(_data.SourceTemplate, false) { HasCheckBoxes = true, Dock = DockStyle.Fill };
			group.Controls.Add(_templateTreeView);
			content.Controls.Add(group);

			DetectTaxEngagementFolders();
			_templateTreeView.CheckedNodeChanged += TemplateTreeViewOnCheckedNodeChanged;
		}

		public Control CreatePanel()
		{
			return this;
		}

		public void OnShown()
		{
			_owner.Title = Resources.PreviewTemplateHeader;
			_owner.SubTitle = Resources.PreviewTemplateSubHeader;
			_data.CurrentStep = WizardStep.Step.Step3;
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
			return _data.SourceTemplate != null && _data.SourceTemplate.HasTaxEngagementFolder;
		}

		public bool OnMoveNext(out IWizardPanel nextPanel)
		{
			nextPanel = new CreateTaxEngagementsPanel(_owner);
			return true;
		}

		public bool CanCancel()
		{
			return true;
		}

		public void OnCancel(CancelEventArgs e)
		{
			_data.WizardCancelled = true;
			Dispose();
		}

		private void DetectTaxEngagementFolders()
		{
			var nodes = Utilities.GetTreeNodes(_templateTreeView.TreeView.Nodes).ToList();
			var typed = nodes.Where(n => _data.SourceTemplate.FindItemsByName(n.Text).Any(i => i.FolderType == TemplateItem.FolderTypes.TaxEngagement)).ToList();
			foreach (TreeNode node in typed.Any() ? typed : nodes.Where(n => MatchYearFolder.IsMatch(n.Text)))
			{
				node.Checked = true;
				SetFolderType(node);
			}
		}

		private void TemplateTreeViewOnCheckedNodeChanged(object sender, EventArgs eventArgs)
		{
			SetFolderType(((TreeViewEventArgs)eventArgs).Node);

			if (ValidationChanged != null)
			{
				ValidationChanged(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// Every folder of the node's name becomes an engagement folder when checked, a plain
		/// folder when unchecked.
		/// </summary>
		private void SetFolderType(TreeNode node)
		{
			foreach (TemplateItem item in _data.SourceTemplate.FindItemsByName(node.Text))
			{
				item.FolderType = node.Checked ? TemplateItem.FolderTypes.TaxEngagement : TemplateItem.FolderTypes.Standard;
			}
		}
	}
}
