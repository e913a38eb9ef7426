/*
 * Shows a breadcrumb bar above two tabs for browsing a folder tree: tab 0 lists all folders and
 * tab 1 lists inbox folders. Picking an item rebuilds the bar from the root down to that item,
 * giving each crumb a dropdown of its child folders. It then stores the item's path for the
 * current tab, saves it through OptionsConfig and raises SelectionChanged. Each tab keeps its own
 * last path in _vwState, so switching tabs returns to that tab's last location by walking down
 * from the matching root. The constructor restores saved paths and the tab, and SetSelection
 * starts navigation.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using PelvaVio.Core;
using PelvaVio.Resources;
using PelvaVio.Client.Common.UI.Dialogs;
using Csla;
using PelvaVio.Core.EventBroker;
using PelvaVio.Client.BusinessObjects;
using PelvaVio.Core.Log;

namespace PelvaVio.Client.DocManager.UI.Panels {
    using Artwork = PelvaVio.Resources.Artwork;
    internal class BrowseInboxFolder : UserControl {
        private static readonly ILog Logger = LogManager.GetLogger();

        public class BrowserChangedEventArgs : DataEventArgs<BrowserInfo> {
            public BrowserChangedEventArgs(BrowserInfo sel) : base(sel) { }
        }

        /// <summary>
        /// Starts true and becomes false once SetSelection gets an item that has a parent. From
        /// then on SaveInboxViewState stops writing the inbox path, so that path is not saved back
        /// to the options.
        /// </summary>
        private bool _rememberInbox;
        private BrowserInfo _selection;

        private ToolStrip _navMenu;
        private ToolStripMenuItem hereIsMyCompanyToolStripMenuItem;
        private ToolStripMenuItem quickBooksToolStripMenuItem;
        private ToolStripMenuItem documentsToolStripMenuItem;
        private ToolStripSplitButton myAccountsToolStripMenuItem;
        private ToolStripMenuItem asdfasfDsfToolStripMenuItem;
        private ToolStripDropDownButton myVaultNameToolStripMenuItem;
        private ToolStripMenuItem dfAsdfAsdfsdfToolStripMenuItem;
        private TabControl _tabs;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Arrow drawn by menu_Paint over the dropdown part of each split-button crumb.
        /// </summary>
        private Image img = Artwork.arrow_16;

        /// <summary>
        /// The dictionary gets both keys filled before InitializeComponent and before any handler
        /// can index it, so later lookups by tab index 0 or 1 never miss.
        /// </summary>
        public BrowseInboxFolder() {
            _rememberInbox = true;
            _vwState = new Dictionary<int, string>();
            _vwState[0] = "";
            _vwState[1] = "";
            InitializeComponent();

            Dock = DockStyle.Top;
            _navMenu.ImageList = BrowserInfo.ImageList;
            _navMenu.CanOverflow = true;
            _navMenu.DefaultDropDownDirection = ToolStripDropDownDirection.BelowRight;
            _navMenu.OverflowButton.Width = 16;
            _navMenu.SizeChanged += new EventHandler(_navMenu_SizeChanged);

            OptionsConfig o = OptionsConfig.Fetch();
            if (!string.IsNullOrEmpty(o.LastAllFolderLocation))
                _vwState[0] = o.LastAllFolderLocation;
            if (!string.IsNullOrEmpty(o.LastAllInboxLocation))
                _vwState[1] = o.LastAllInboxLocation;

            // Restores the saved tab. SetSelectedTabInfo then copies it to FolderBrowserDlg, so
            // the dialog's shared tab matches this control from the start.
            _tabs.SelectedIndex = o.LastInboxViewTab;
            SetSelectedTabInfo();
        }

        public bool NavMenuHasFocus {
            get { return _navMenu.Focused; }
        }

        /// <summary>
        /// Options are saved only when a value changed. Any failure is logged as a warning and not
        /// rethrown, so navigation never stops on a save error.
        /// </summary>
        public void SaveInboxViewState() {
            try {
                OptionsConfig o = OptionsConfig.Fetch();
                if (_rememberInbox)
                    o.LastAllInboxLocation = _vwState[1];
                o.LastAllFolderLocation = _vwState[0];
                o.LastInboxViewTab = _tabs.SelectedIndex;
                if (o.IsDirty)
                    o.Save();
            }
            catch (Exception ex) {
                Logger.Warn(ex);
            }
        }

        void _navMenu_SizeChanged(object sender, EventArgs e) {
            AdjustOverflow();
        }

        public event EventHandler<BrowserChangedEventArgs> SelectionChanged;
        public BrowserInfo SelectedItem {
            get { return _selection; }
        }
        public int SelectedIndex {
            get { return _tabs.SelectedIndex; }
        }

        /// <summary>
        /// The root comes from the current tab: FoldersRoot for tab 0, InboxesRoot otherwise. If
        /// the tab's saved path is empty, or Traverse returns null, the root itself is shown.
        /// </summary>
        public void SetSelection(BrowserInfo defaultSelection) {
            BrowserInfo info = null;
            BrowserInfo root = defaultSelection;
            if (_tabs.SelectedIndex == 0)
                root = root.FoldersRoot;
            else
                root = root.InboxesRoot;

            // A non-root item always goes into the inbox slot (key 1), whatever tab is open, so it
            // only takes effect when tab 1 is current.
            if (defaultSelection.Parent != null) {
                _rememberInbox = false;
                _vwState[1] = defaultSelection.FullPath;
            }
            if (!string.IsNullOrEmpty(_vwState[_tabs.SelectedIndex]))
                info = root.Traverse(_vwState[_tabs.SelectedIndex]);

            SetBrowserItem(info ?? root);
        }
        /// <summary>
        /// Follows the first child at each level until it reaches a folder with none. For example,
        /// A with children B and C, where B has child D, returns D.
        /// </summary>
        private BrowserInfo FirstDeepChild(BrowserInfo me) {
            foreach (BrowserInfo i in me.GetFolders())
                return FirstDeepChild(i);

            return me;
        }

        /// <summary>
        /// Maps tab index to the full path last shown in that tab. Key 0 holds the all-folders path
        /// and key 1 the inbox path.
        /// </summary>
        private Dictionary<int, string> _vwState;

        public bool IsInAllFoldersView {
            get { return _tabs.SelectedIndex == (int)InboxTab.AllFolders; }
        }

        /// <summary>
        /// Saves the tab being left before the switch, so _tabs_Selected can later restore it. This
        /// assumes SelectedItem is already set.
        /// </summary>
        private void _tabs_Deselecting(object sender, TabControlCancelEventArgs e) {
            _vwState[e.TabPageIndex] = SelectedItem.FullPath;
            SaveInboxViewState();
        }

        /// <summary>
        /// The new root comes from the current selection's tree, then the new tab's saved path is
        /// walked from it.
        /// </summary>
        private void _tabs_Selected(object sender, TabControlEventArgs e) {
            SetSelectedTabInfo();
            BrowserInfo root = SelectedItem;
            if (e.TabPageIndex == 0)
                root = SelectedItem.FoldersRoot;
            else
                root = SelectedItem.InboxesRoot;
            BrowserInfo info = root;
            if (!string.IsNullOrEmpty(_vwState[e.TabPageIndex]))
                info = root.Traverse(_vwState[e.TabPageIndex]);
            SetBrowserItem(info ?? root);
        }

        /// <summary>
        /// Passing the current selection again changes nothing. Passing null clears the bar but
        /// keeps _selection, so the old item stays current. Because the initial selection is null,
        /// a first call with null returns before clearing, and the design-time items stay.
        /// </summary>
        public void SetBrowserItem(BrowserInfo item) {
            if (object.ReferenceEquals(item, _selection)) return;
            _navMenu.Items.Clear();
            if (item == null) return;
            _navMenu.SuspendLayout();
            try {
                AddBrowserItem(item);
                // Layout must resume before AdjustOverflow so the items have real widths to
                // measure.
                _navMenu.ResumeLayout(true);
                AdjustOverflow();
                _vwState[_tabs.SelectedIndex] = item.FullPath;
                _selection = item;
                SaveInboxViewState();
                if (SelectionChanged != null)
                    SelectionChanged(this, new BrowserChangedEventArgs(item));
            }
            catch (BelnoRen.ObjectNotFound ex) {
                ExceptionHandling.Instance.OnErrorAsync(PelvaVio.Resources.Resources.ObjectNotFoundMessage(item.DisplayType, item.Name), ex);
                _navMenu.ResumeLayout(true);
                _tabs.SelectedIndex = 0;
                _vwState[0] = "";
                item = BrowserInfo.Get();
                if (item != null)
                    SetSelection(item);
            }
        }
        /// <summary>
        /// Walks from the last crumb toward the root, adding widths to a 24-pixel reserve. For
        /// example, with a 250-pixel bar and crumbs 100, 80 and 90 wide from the left, the totals
        /// are 114, 194 and 294. Only the leftmost crumb overflows. The total only grows, so once a
        /// crumb overflows, every crumb left of it does too.
        /// </summary>
        private void AdjustOverflow() {
            var barWidth = 24;
            for (var i = _navMenu.Items.Count - 1; i >= 0; i--) {
                var menuItem = _navMenu.Items[i];
                barWidth += menuItem.Width;
                if (barWidth < _navMenu.Width)
                    menuItem.Overflow = ToolStripItemOverflow.Never;
                else
                    menuItem.Overflow = ToolStripItemOverflow.Always;
            }
        }

        /// <summary>
        /// Opens the last crumb's child list and selects its first entry, for keyboard entry into
        /// subfolders. It does this only when that crumb is a split button, which means it has
        /// children.
        /// </summary>
        public void BrowseLastMenu() {
            if (_navMenu.Items.Count > 0 && _navMenu.Items[_navMenu.Items.Count - 1] is ToolStripSplitButton) {
                ToolStripSplitButton ts = (ToolStripSplitButton)_navMenu.Items[_navMenu.Items.Count - 1];
                if (ts.DropDownItems.Count > 0) {
                    ts.Overflow = ToolStripItemOverflow.Never;
                    ts.ShowDropDown();
                    ts.DropDown.Focus();
                    ts.DropDownItems[0].Select();
                }
            }
        }

        /// <summary>
        /// Adds the parent first by recursion, so the root lands leftmost and the item itself last.
        /// </summary>
        private void AddBrowserItem(BrowserInfo item) {
            if (item == null) return;
            AddBrowserItem(item.Parent);
            _navMenu.Items.Add(MakeItem(item));
        }

        private void OpenItem(object sender, EventArgs e) {
            SetBrowserItem(((ToolStripItem)sender).Tag as BrowserInfo);
        }

        /// <summary>
        /// A folder with children becomes a split button: its main part opens the folder and its
        /// dropdown opens a child. A folder with no children becomes a plain item. Both start as
        /// Never overflow until AdjustOverflow runs.
        /// </summary>
        private ToolStripItem MakeItem(BrowserInfo item) {
            List<ToolStripItem> list = new List<ToolStripItem>();
            foreach (BrowserInfo i in item.GetFolders()) {
                ToolStripMenuItem tss = new ToolStripMenuItem(i.Name);
                tss.Tag = i;
                tss.Click += new EventHandler(OpenItem);
                tss.ImageIndex = i.ImageIndex;
                list.Add(tss);
            }
            if (list.Count > 0) {
                ToolStripSplitButton ts = new ToolStripSplitButton();
                ts.Text = item.Name;
                ts.Tag = item;
                ts.ButtonClick += new EventHandler(OpenItem);
                ts.DropDownDirection = ToolStripDropDownDirection.Right;
                ts.DropDownButtonWidth = 16;
                ts.Paint += new PaintEventHandler(menu_Paint);
                ts.ImageIndex = item.ImageIndex;
                ts.DropDown.ImageList = _navMenu.ImageList;
                ts.DropDownItems.AddRange(list.ToArray());
                ts.Overflow = ToolStripItemOverflow.Never;
                return ts;
            }
            else {
                ToolStripMenuItem tss = new ToolStripMenuItem();
                tss.Text = item.Name;
                tss.Tag = item;
                tss.Click += new EventHandler(OpenItem);
                tss.ImageIndex = item.ImageIndex;
                tss.Overflow = ToolStripItemOverflow.Never;
                return tss;
            }
        }

        private void menu_Paint(object sender, PaintEventArgs e) {
            ToolStripSplitButton item = sender as ToolStripSplitButton;
            if (item == null) return;
            Rectangle r = item.DropDownButtonBounds;
            // Centers the arrow with integer division. For example, bounds 16 wide and 23 high
            // with a 16-pixel image give offsets of 0 and 3.
            r.Y += (r.Height - img.Height) / 2;
            r.X += (r.Width - img.Width) / 2;
            e.Graphics.DrawImageUnscaled(img, r);
        }

        /// <summary>
        /// Index 0 maps to AllFolders and 1 to CustomerInboxesTab. Any other index leaves
        /// FolderBrowserDlg.SelectedTab unchanged.
        /// </summary>
        private void SetSelectedTabInfo() {
            if (_tabs.SelectedIndex == 0) FolderBrowserDlg.SelectedTab = InboxTab.AllFolders;
            else if (_tabs.SelectedIndex == 1) FolderBrowserDlg.SelectedTab = InboxTab.CustomerInboxesTab;
        }

        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// allItems is added before inboxes, so "All Folders" is tab 0 and the inbox tab is 1,
        /// matching the keys of _vwState. The text-only items placed in _navMenu here are removed
        /// when SetBrowserItem first clears the bar.
        /// </summary>
        private void InitializeComponent() {
            _navMenu = new ToolStrip();
            myAccountsToolStripMenuItem = new ToolStripSplitButton();
            asdfasfDsfToolStripMenuItem = new ToolStripMenuItem();
            myVaultNameToolStripMenuItem = new ToolStripDropDownButton();
            dfAsdfAsdfsdfToolStripMenuItem = new ToolStripMenuItem();
            hereIsMyCompanyToolStripMenuItem = new ToolStripMenuItem();
            quickBooksToolStripMenuItem = new ToolStripMenuItem();
            documentsToolStripMenuItem = new ToolStripMenuItem();
            _tabs = new TabControl();
            Panel menuPanel = new Panel();
            TabPage inboxes = new TabPage();
            TabPage allItems = new TabPage();
            menuPanel.SuspendLayout();
            _navMenu.SuspendLayout();
            _tabs.SuspendLayout();
            SuspendLayout();

            menuPanel.Controls.Add(_navMenu);
            menuPanel.Dock = DockStyle.Top;
            menuPanel.Location = new Point(0, 27);
            menuPanel.Name = "_menuPanel";
            menuPanel.Size = new Size(602, 26);
            menuPanel.TabIndex = 2;

            _navMenu.Dock = DockStyle.Fill;
            _navMenu.GripStyle = ToolStripGripStyle.Hidden;
            _navMenu.Items.AddRange(new ToolStripItem[] {
                myAccountsToolStripMenuItem,
                myVaultNameToolStripMenuItem,
                hereIsMyCompanyToolStripMenuItem,
                quickBooksToolStripMenuItem,
                documentsToolStripMenuItem});
            _navMenu.LayoutStyle = ToolStripLayoutStyle.HorizontalStackWithOverflow;
            _navMenu.Location = new Point(0, 0);
            _navMenu.Name = "_navMenu";
            _navMenu.Size = new Size(527, 26);
            _navMenu.TabIndex = 0;

            myAccountsToolStripMenuItem.DisplayStyle = ToolStripItemDisplayStyle.Text;
            myAccountsToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
                asdfasfDsfToolStripMenuItem});
            myAccountsToolStripMenuItem.Name = "myAccountsToolStripMenuItem";
            myAccountsToolStripMenuItem.Size = new Size(93, 23);
            myAccountsToolStripMenuItem.Text = "My Accounts";

            asdfasfDsfToolStripMenuItem.DisplayStyle = ToolStripItemDisplayStyle.Text;
            asdfasfDsfToolStripMenuItem.Name = "asdfasfDsfToolStripMenuItem";
            asdfasfDsfToolStripMenuItem.Size = new Size(130, 22);
            asdfasfDsfToolStripMenuItem.Text = "asdfasf dsf";

            myVaultNameToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
                dfAsdfAsdfsdfToolStripMenuItem});
            myVaultNameToolStripMenuItem.Name = "myVaultNameToolStripMenuItem";
            myVaultNameToolStripMenuItem.Size = new Size(102, 23);
            myVaultNameToolStripMenuItem.Text = "My Vault Name";

            dfAsdfAsdfsdfToolStripMenuItem.Name = "dfAsdfAsdfsdfToolStripMenuItem";
            dfAsdfAsdfsdfToolStripMenuItem.Size = new Size(154, 22);
            dfAsdfAsdfsdfToolStripMenuItem.Text = "df asdf asdfsdf ";

            hereIsMyCompanyToolStripMenuItem.Name = "hereIsMyCompanyToolStripMenuItem";
            hereIsMyCompanyToolStripMenuItem.Size = new Size(130, 26);
            hereIsMyCompanyToolStripMenuItem.Text = "Here is my Company";

            quickBooksToolStripMenuItem.Name = "quickBooksToolStripMenuItem";
            quickBooksToolStripMenuItem.Size = new Size(82, 26);
            quickBooksToolStripMenuItem.Text = "QuickBooks";

            documentsToolStripMenuItem.Name = "documentsToolStripMenuItem";
            documentsToolStripMenuItem.Size = new Size(80, 26);
            documentsToolStripMenuItem.Text = "Documents";

            inboxes.Location = new Point(4, 26);
            inboxes.Name = "inboxes";
            inboxes.Padding = new Padding(5);
            inboxes.Size = new Size(594, 0);
            inboxes.TabIndex = 0;
            inboxes.Text = "QuickBooks Inbox Folders";
            inboxes.ToolTipText = "Show only the inbox folders in my account";
            inboxes.UseVisualStyleBackColor = true;

            allItems.Location = new Point(4, 26);
            allItems.Name = "allitems";
            allItems.Padding = new Padding(5);
            allItems.Size = new Size(594, 0);
            allItems.TabIndex = 1;
            allItems.Text = "All Folders";
            allItems.ToolTipText = "Show all folders in my account";
            allItems.UseVisualStyleBackColor = true;

            _tabs.Controls.Add(allItems);
            _tabs.Controls.Add(inboxes);
            _tabs.Dock = DockStyle.Top;
            _tabs.ItemSize = new Size(75, 22);
            _tabs.Location = new Point(0, 1);
            _tabs.Name = "_tabs";
            _tabs.Padding = new Point(12, 3);
            _tabs.SelectedIndex = 0;
            _tabs.Size = new Size(602, 26);
            _tabs.TabIndex = 1;
            _tabs.Selected += new TabControlEventHandler(_tabs_Selected);
            _tabs.Deselecting += new TabControlCancelEventHandler(_tabs_Deselecting);

            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(menuPanel);
            Controls.Add(_tabs);
            Name = "BrowseInboxFolder";
            Padding = new Padding(0, 1, 0, 1);
            Size = new Size(602, 52);
            menuPanel.ResumeLayout(false);
            menuPanel.PerformLayout();
            _navMenu.ResumeLayout(false);
            _navMenu.PerformLayout();
            _tabs.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
