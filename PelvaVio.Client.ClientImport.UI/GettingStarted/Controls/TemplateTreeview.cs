/*
 * Shows a template's folder hierarchy as a tree that stays fully expanded and can never be
 * selected. The constructor builds nodes recursively from the template's folders, with an optional
 * root node for the template itself. Check changes are passed on through CheckedNodeChanged.
 * Public helpers check or uncheck subtrees, ancestors or every node, and insert, remove or look up
 * nodes by text.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using PelvaVio.Client.Common.UI;
using PelvaVio.Client.DataModel.GettingStarted;
using PelvaVio.Client.DataModel.Templates;
using PelvaVio.Core.Log;

namespace PelvaVio.Client.ClientImport.UI.GettingStarted.Controls
{
    public class TemplateTreeview : UserControl
    {
        private static readonly ILog Logger = LogManager.GetLogger();

        public event EventHandler CheckedNodeChanged;

        private readonly FolderTemplateInfo _wizardTemplateInfo;
        private readonly Font _boldFont;
        private readonly Font _regFont;
        private readonly ImageList _imageList = new ImageList();
        private IContainer components;


        public TemplateTreeview(IWizardTemplateInfo wizardTemplateInfo, bool displayRootFolder = false)
        {
            InitializeComponent();
            InitImageList();
            // A template that is not a FolderTemplateInfo leaves this field null instead of
            // throwing.
            _wizardTemplateInfo = wizardTemplateInfo as FolderTemplateInfo;

            TreeView.AfterCheck += TreeOnAfterCheck;
            TreeView.BeforeSelect += TreeViewOnBeforeSelect;
            TreeView.BeforeCollapse += TreeViewOnBeforeCollapse;
            TreeView.FullRowSelect = false;
            TreeView.HideSelection = true;
            // These fonts are built from the TreeView's font, so they must be created after
            // InitializeComponent.
            _boldFont = new Font(TreeView.Font, FontStyle.Bold);
            _regFont = new Font(TreeView.Font, FontStyle.Regular);

            if (displayRootFolder)
            {
                BuildTemplatePreviewRoot(null, wizardTemplateInfo.Template);
            }
            else
            {
                BuildTemplatePreview(null, wizardTemplateInfo.Template);
            }
            
        }

        void TreeViewOnBeforeCollapse(object sender, TreeViewCancelEventArgs treeViewCancelEventArgs)
        {
            // Every collapse is cancelled, so the ExpandAll result always stays in place.
            treeViewCancelEventArgs.Cancel = true;
        }

        void TreeViewOnBeforeSelect(object sender, TreeViewCancelEventArgs treeViewCancelEventArgs)
        {
            // Every selection is cancelled, so no node is ever selected, even by clicking.
            treeViewCancelEventArgs.Cancel = true;
        }

        public TreeView TreeView { get; private set; }

        private void InitImageList()
        {
            // The folder icon is image index 0, which every built node uses; index 1 is the second
            // image.
            _imageList.Images.Add(Client.Artwork.ClientArtwork.folder_icon_small);
            _imageList.Images.Add(Client.Artwork.ClientArtwork.mime_other_16);
        }
        
        public bool HasCheckBoxes
        {
            get { return TreeView.CheckBoxes; }
            set { TreeView.CheckBoxes = value; }
        }

        private void BuildTemplatePreviewRoot(TreeNode node, TemplateItem item)
        {
            var newNode = new TreeNode
            {
                Text = item.Name,
                ImageIndex = 0, 
                NodeFont = _regFont
            };
            TreeView.Nodes.Add(newNode);
            // Nodes[0] is the root just added, because the constructor calls this only on an empty
            // tree.
            BuildTemplatePreview(TreeView.Nodes[0], item);
        }
        
        private void BuildTemplatePreview(TreeNode node, TemplateItem template)
        {
            try
            {
                // The tree font is bold, but each built node overrides it with _regFont, so
                // HighlightNode's bold stands out.
                TreeView.Font = _boldFont;
                TreeView.ImageList = _imageList;
                TreeView.ImageList.ImageSize = new Size(14, 16);

                // A new node is always added last in its collection, so a recursive call passes
                // the last node as the parent. For example, for folders A (with child B) and C, B
                // is placed under A, and C is placed at the top level.
                foreach (var item in template.Folders)
                {
                    var newNode = new TreeNode
                    {
                        Text = item.Name,
                        ImageIndex = 0,
                        NodeFont = _regFont
                    };
                    if (node == null) TreeView.Nodes.Add(newNode);
                    else node.Nodes.Add(newNode);
                    if (item.Folders.Count > 0)
                        BuildTemplatePreview(node == null ? TreeView.Nodes[TreeView.Nodes.Count - 1] : node.LastNode, item);
                }
                // ExpandAll runs at each recursion level, so every level is expanded once building
                // finishes.
                TreeView.ExpandAll();
            }
            catch (Exception ex)
            {
                // Errors are logged and swallowed, which can leave a partially built tree.
                Logger.Warn(ex);
            }
            
        }

        private void TreeOnAfterCheck(object sender, TreeViewEventArgs treeViewEventArgs)
        {
            var handler = CheckedNodeChanged;
            // The TreeViewEventArgs are passed on unchanged, so subscribers can cast the args to
            // get the node.
            if (handler != null) handler(this, treeViewEventArgs);
        }


        protected virtual void OnCheckedNodeChanged()
        {
            var handler = CheckedNodeChanged;
            // Receivers get EventArgs.Empty here, with no node.
            if (handler != null) handler(this, EventArgs.Empty);
        }
        
        /// <summary>
        /// Each assignment to Checked raises AfterCheck, so CheckedNodeChanged fires once for every
        /// descendant.
        /// </summary>
        public void CheckUncheckChildNodes(TreeNode node, bool isChecked)
        {
            foreach (TreeNode childNode in node.Nodes)
            {
                childNode.Checked = isChecked;
                if (childNode.Nodes.Count > 0)
                {
                    CheckUncheckChildNodes(childNode, isChecked);
                }
            }
        }

        /// <summary>
        /// Walks up to the top-level node, setting every ancestor; the node itself is left
        /// unchanged.
        /// </summary>
        public void CheckUncheckParentNodes(TreeNode node, bool isChecked)
        {
            while (node.Parent != null)
            {
                node.Parent.Checked = isChecked;
                node = node.Parent;
            }
        }

        public void CheckUncheckAllNodes(bool isChecked)
        {
            CheckUncheckAllNodesInternal(TreeView.Nodes, isChecked);
        }

        private static void CheckUncheckAllNodesInternal(TreeNodeCollection nodes, bool isChecked)
        {
            foreach (TreeNode tnNode in nodes)
            {
                tnNode.Checked = isChecked;

                if (tnNode.Nodes.Count > 0)
                {
                    CheckUncheckAllNodesInternal(tnNode.Nodes, isChecked);
                }
            }
        } // CheckUncheckAllNodes

        public void HighlightNode(TreeNode node)
        {
            node.NodeFont = _boldFont;
        }

        public TreeNode AddNodeAt(TreeNode parentNode, string text, int position, int imageListIndex)
        {
            // Name is set to text so that RemoveNode's key-based Find can locate the node.
            TreeNode newNode = new TreeNode { Text = text, Name = text, ImageIndex = imageListIndex };
            // .NET puts a position past the end at the end; Mono's Insert throws instead.
            parentNode.Nodes.Insert(Math.Min(position, parentNode.Nodes.Count), newNode);
            return newNode;
        }

        public TreeNode AddNodeAt(TreeNode parentNode, string text, int position)
        {
            TreeNode newNode = new TreeNode { Text = text, Name = text };
            parentNode.Nodes.Insert(Math.Min(position, parentNode.Nodes.Count), newNode);
            return newNode;
        }

        public void RemoveNode(TreeNode parentNode, string text)
        {
            // Find searches all descendants by Name, and indexing [0] throws if no node has that
            // name.
            TreeNode removeNode = parentNode.Nodes.Find(text, true)[0];
            parentNode.Nodes.Remove(removeNode);
        }

        public IEnumerable<TreeNode> FindNode(string searchText)
        {
            // Matching is an exact, case-sensitive comparison of Text. The result is copied into a
            // list, so later tree edits do not change it.
            var foundNodes = TreeView.FlattenTree().Where(n => n.Text == searchText).ToList();
            return foundNodes;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            TreeView = new TreeView();
            SuspendLayout();
            // 
            // TreeView
            // 
            TreeView.BorderStyle = BorderStyle.None;
            TreeView.Dock = DockStyle.Fill;
            TreeView.Font = new Font("Microsoft Sans Serif", 11F, FontStyle.Regular, GraphicsUnit.Pixel);
            TreeView.ForeColor = Color.Black;
            TreeView.Indent = 18;
            TreeView.ItemHeight = 24;
            TreeView.Location = new Point(0, 0);
            TreeView.Name = "TreeView";
            TreeView.ShowLines = false;
            TreeView.ShowNodeToolTips = true;
            TreeView.ShowPlusMinus = false;
            TreeView.Size = new Size(150, 150);
            TreeView.TabIndex = 0;
            // 
            // TemplateTreeview
            // 
            AutoScaleMode = AutoScaleMode.None;
            Controls.Add(TreeView);
            Name = "TemplateTreeview";
            ResumeLayout(false);
        }
    }
}
