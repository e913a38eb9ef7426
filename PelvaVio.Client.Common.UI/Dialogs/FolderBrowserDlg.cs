using System;
using System.Windows.Forms;
using PelvaVio.Client.BusinessObjects;

namespace PelvaVio.Client.Common.UI.Dialogs
{
    /// <summary>
    /// Lets the user pick a folder of the vault from a tree. The tree shows the folders or the
    /// inboxes, following the tab last selected in the inbox view (SelectedTab).
    /// </summary>
    public class FolderBrowserDlg : DialogBox
    {
        /// <summary>
        /// The tab of the inbox view the tree follows.
        /// </summary>
        public static InboxTab SelectedTab = InboxTab.AllFolders;

        readonly TreeView _tree;

        public FolderBrowserDlg(BrowserInfo current)
            : base(DialogHeaderStyle.SmallHeader, DialogFooterStyle.OKCancel)
        {
            Text = TitleText = "Browse for Folder";
            SubTitleText = "Select the folder to show.";
            Size = new System.Drawing.Size(420, 480);

            _tree = new TreeView();
            _tree.Dock = DockStyle.Fill;
            _tree.HideSelection = false;
            _tree.ImageList = BrowserInfo.ImageList;
            _tree.AfterSelect += delegate { AcceptButton.Enabled = _tree.SelectedNode != null; };
            _tree.NodeMouseDoubleClick += delegate { if (_tree.SelectedNode != null) { DialogResult = DialogResult.OK; Close(); } };
            DialogBody.Controls.Add(_tree);

            AcceptButton.Enabled = false;
            BrowserInfo root = SelectedTab == InboxTab.AllFolders ? current.FoldersRoot : current.InboxesRoot;
            TreeNode rootNode = AddNode(_tree.Nodes, root, current);
            rootNode.Expand();
            if (_tree.SelectedNode == null)
                _tree.SelectedNode = rootNode;
        }

        TreeNode AddNode(TreeNodeCollection nodes, BrowserInfo item, BrowserInfo current)
        {
            TreeNode node = new TreeNode(item.Name, item.ImageIndex, item.ImageIndex);
            node.Tag = item;
            nodes.Add(node);
            foreach (BrowserInfo child in item.GetFolders())
                AddNode(node.Nodes, child, current);
            if (current != null && item.Id == current.Id)
            {
                _tree.SelectedNode = node;
                node.EnsureVisible();
            }
            return node;
        }

        /// <summary>
        /// The folder picked, or null.
        /// </summary>
        public BrowserInfo SelectedItem
        {
            get { return _tree.SelectedNode == null ? null : (BrowserInfo)_tree.SelectedNode.Tag; }
        }

        /// <summary>
        /// True when the dialog was left to show a folder created from it (NewFolder).
        /// </summary>
        public bool SelectNewFolder
        {
            get { return NewFolder != null; }
        }

        /// <summary>
        /// The folder created from the dialog, or null.
        /// </summary>
        public BrowserInfo NewFolder
        {
            get;
            private set;
        }
    }
}
