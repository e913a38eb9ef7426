/*
 * Lets the user pick a folder inside a tree of templates and writes the choice into a migration
 * selector builder supplied by the caller. Each template becomes a root node with its folders
 * nested recursively. The node whose id matches the builder's current MatchTo is preselected by a
 * breadth-first search. On OK, closing is refused unless a non-root node is selected; otherwise
 * MatchTo is set to that folder's id and the template scope is rebuilt from the radio buttons.
 */
using PelvaVio.Client.Common.UI;
using PelvaVio.Client.Common.UI.Panels;
using PelvaVio.Client.DataModel.Templates;
using BelnoRen.Proto;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace PelvaVio.Client.ClientImport.UI.Dialogs
{
	public partial class BrowseTemplateFolders : Form
	{
		private readonly MigrationSelector.Builder _builder;

		public BrowseTemplateFolders()
		{
			this.InitializeComponent();
			_buttonPanel.SetButtons(this);

			((Button) this.AcceptButton).Enabled = false;
		}

		public BrowseTemplateFolders(ITemplateInfo[] items, MigrationSelector.Builder builder)
			: this()
		{
			_builder = builder;

			_tree.Nodes.AddRange(this.CreateNodes(items));
			_tree.ExpandAll();

			// The "this template only" choice is restored only when the builder's template name
			// matches a root id. The search then starts under that template, or under all roots if
			// no root node matches.
			if (_builder.HasApplyToTemplate && items.Any(i => i.Id == _builder.ApplyToTemplate.TemplateName))
			{
				_anyTemplate.Checked = false;
				_thisTemplateOnly.Checked = true;
				
				var node = _tree.Nodes.OfType<TreeNode>().FirstOrDefault(n => n.Tag is ITemplateInfo && ((ITemplateInfo)n.Tag).Id == _builder.ApplyToTemplate.TemplateName);
				
				this.SelectNode(node != null ? new[] { node } : _tree.Nodes.OfType<TreeNode>(), _builder.MatchTo);
			}
			else
			{
				_anyTemplate.Checked = true;
				_thisTemplateOnly.Checked = false;

				this.SelectNode(_tree.Nodes.OfType<TreeNode>(), _builder.MatchTo);
			}
		}

		protected override void OnFormClosing(FormClosingEventArgs e)
		{
			if (DialogResult == DialogResult.OK)
			{
				var selected = _tree.SelectedNode;

				if (selected == null || selected.Parent == null || !(selected.Tag is ITemplateInfo))
				{
					e.Cancel = true;
				}
				else
				{
					var model = (ITemplateInfo) selected.Tag;

					_builder.MatchTo = model.Id;
					// ClearApplyToTemplate runs before the argument is evaluated, so the template
					// scope is reset on every OK. With "any template" checked, the &&
					// short-circuits, ApplySelectedTemplate is skipped, and fail-if-missing
					// becomes false.
					_builder.ClearApplyToTemplate().SetFailIfTargetMissing(!_anyTemplate.Checked && this.ApplySelectedTemplate(selected));
				}
			}

			base.OnFormClosing(e);
		}

		private bool ApplySelectedTemplate(TreeNode node)
		{
			if (node == null) return false;

			while (node.Parent != null)
			{
				node = node.Parent;
			}

			var template = node.Tag as ITemplateInfo;
			if (template == null) return false;

			_builder.SetApplyToTemplate(new MigrationTemplate.Builder().SetGlobal(template.IsGlobal).SetTemplateName(template.Id));
			return true;
		}

		private void SelectNode(IEnumerable<TreeNode> nodes, string selected)
		{
			var queue = new Queue<TreeNode>(nodes);

			while (queue.Count > 0)
			{
				var node = queue.Dequeue();
				var model = node.Tag as ITemplateInfo;
				if (model != null && StringComparer.Ordinal.Equals(model.Id, selected))
				{
					_tree.SelectedNode = node;
					return;
				}

				foreach (var child in node.Nodes.OfType<TreeNode>())
				{
					queue.Enqueue(child);
				}
			}
		}

		private TreeNode[] CreateNodes(ITemplateInfo[] items)
		{
			return items.Select(i => new TreeNode(i.Name, this.CreateNodes(i.Folders)) { Tag = i }).ToArray();
		}
	}
}
