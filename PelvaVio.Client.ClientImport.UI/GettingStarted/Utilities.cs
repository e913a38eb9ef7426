/*
 * Static WinForms helpers that share no state: a lazy pre-order walk over tree nodes, centering a
 * picture box or label inside its parent, modal error dialogs built on ErrorHandling, and a
 * recursive copy of a template folder tree.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using PelvaVio.Client.DataModel.Templates;

namespace PelvaVio.Client.ClientImport.UI.GettingStarted
{
	internal static class Utilities
	{
		/// <summary>
		/// Yields each node before its children, depth first, and lazily as the caller enumerates;
		/// an empty collection yields nothing.
		/// </summary>
		public static IEnumerable<TreeNode> GetTreeNodes(TreeNodeCollection nodes)
		{
			// Walk the tree using recursion
			foreach (var node in nodes.OfType<TreeNode>())
			{
				yield return node;

				foreach (var child in GetTreeNodes(node.Nodes))
				{
					yield return child;
				}
			}
		}

		/// <summary>
		/// Every node of the tree, each before its children (GetTreeNodes of the root nodes).
		/// </summary>
		public static IEnumerable<TreeNode> FlattenTree(this TreeView treeView)
		{
			return GetTreeNodes(treeView.Nodes);
		}

		// Set the location of the picture box to the center of the parent
		public static void CenterPictureBox(PictureBox picBox)
		{
			if (picBox.Image == null)
			{
				return;
			}

			picBox.Anchor = AnchorStyles.None;
			var img = picBox.Image;
			picBox.Image = img;
			// Centers by the image size with integer division: a 400x300 parent and a 100x50 image
			// give (150, 125).
			picBox.Location = new Point((picBox.Parent.ClientSize.Width/2) - ((img.Width)/2),
			                            (picBox.Parent.ClientSize.Height/2) - ((img.Height)/2));
			picBox.Refresh();
		}

		public static void CenterLabel(Label label)
		{
			// Only horizontal centering; the top edge sits at half the parent height.
			label.Location = new Point((label.Parent.ClientSize.Width/2) - (label.Width/2),
			                           (label.Parent.ClientSize.Height/2));
		}
		
		public static void DisplayMessage(IWin32Window owner, string message)
		{
			var er = new ErrorHandling ("Application Error", message,true);

			if (er.ShowDialog(owner) == DialogResult.Cancel)
			{
				er.Close();
			}
		}

		public static void DisplayMessage(IWin32Window owner, string title, string message)
		{
			var er = new ErrorHandling ("Application Error", message,true);

			if (er.ShowDialog()== DialogResult.Cancel)
			{
				er.Close();
			}
		}

		private static void CopyTemplate(TemplateItem templateItem, TemplateItem newTemplateItem)
		{
			TemplateItem newTI;
			// Copies the name, Id and FolderType of each child recursively; a source folder named
			// exactly "Permanent File" is set to Permanent first, so both trees carry that type.
			foreach (TemplateItem ti in templateItem.Folders)
			{
				if (ti.Name.Equals("Permanent File"))
					ti.FolderType = TemplateItem.FolderTypes.Permanent;
				newTI = new TemplateItem(ti.Name) {Id = ti.Id, FolderType = ti.FolderType};
				newTemplateItem.Folders.Add(newTI);
				if (ti.Folders.Count > 0)
					CopyTemplate(ti, newTI);
			}
		}
	}
}
