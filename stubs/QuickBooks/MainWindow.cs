// Stand-in for QuickBooks (a host program), written for this project: its main window.
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using Interop.QBFC7;
using PelvaVio.Client.QuickBooks;

namespace QuickBooks.StandIn
{
    /// <summary>
    /// QuickBooks' main window: the open company's lists and transactions, the File menu and the
    /// integration's BelnoRen menu. The left side under the menu bar is left free for the docked toolbar.
    /// </summary>
    internal class MainWindow : Form
    {
        /// <summary>From the toolbar hook: the docked toolbar was shown (LParam 1) or hidden (0).</summary>
        const int WM_PRIVATE_TOOLBAR_SHOW_HIDE = 7012;
        /// <summary>From the client: send the details of the current window again.</summary>
        const int WM_POST_DETAILS = 7006;

        readonly QBEventHandler _callback = new QBEventHandler();
        readonly MenuStrip _menu = new MenuStrip();
        readonly Panel _toolbarArea = new Panel();
        readonly ListView _list = new ListView();
        readonly StatusStrip _status = new StatusStrip();
        readonly ToolStripStatusLabel _statusText = new ToolStripStatusLabel();
        readonly ToolStripMenuItem _close;
        readonly ToolStripMenuItem _belnoRen;
        string _companyFile;

        public MainWindow()
        {
            Text = QuickBooksEvents.ProductName;
            ClientSize = new Size(900, 520);
            StartPosition = FormStartPosition.Manual;
            Location = new Point(40, 90);

            ToolStripMenuItem file = new ToolStripMenuItem("&File");
            file.DropDownItems.Add(new ToolStripMenuItem("&Open Company...", null, delegate { ChooseCompany(); }));
            _close = new ToolStripMenuItem("&Close Company", null, delegate { CloseCompany(); });
            file.DropDownItems.Add(_close);
            file.DropDownItems.Add(new ToolStripSeparator());
            file.DropDownItems.Add(new ToolStripMenuItem("E&xit", null, delegate { Close(); }));
            _belnoRen = new ToolStripMenuItem("&BelnoRen");
            AddMenuEvent("&Attach Documents", "AttachDocuments");
            AddMenuEvent("&View Documents", "ViewDocuments");
            AddMenuEvent("View &Notes", "ViewNotes");
            _belnoRen.DropDownItems.Add(new ToolStripSeparator());
            AddMenuEvent("&Back Up Company to BelnoRen", "Backup");
            AddMenuEvent("&Restore Company from BelnoRen", "Restore");
            _belnoRen.DropDownItems.Add(new ToolStripSeparator());
            AddMenuEvent("&Options...", "Options");
            _menu.Items.AddRange(new ToolStripItem[] { file, _belnoRen });

            _toolbarArea.Dock = DockStyle.Left;
            _toolbarArea.Width = 58;
            _toolbarArea.BackColor = Color.FromArgb(230, 236, 245);

            _list.Dock = DockStyle.Fill;
            _list.View = View.Details;
            _list.FullRowSelect = true;
            _list.HideSelection = false;
            _list.MultiSelect = false;
            foreach (string column in new[] { "Type", "Num", "Date", "Name", "Amount", "Memo" })
                _list.Columns.Add(column, column == "Memo" ? 260 : column == "Name" ? 190 : 100);
            _list.SelectedIndexChanged += delegate { PostCurrentWindow(); };

            _status.Items.Add(_statusText);

            Controls.Add(_list);
            Controls.Add(_toolbarArea);
            Controls.Add(_menu);
            Controls.Add(_status);
            MainMenuStrip = _menu;
            ShowCompany();
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            X11Window.SetClass(Handle, "MauiFrame", Process.GetCurrentProcess().Id);
        }

        void AddMenuEvent(string text, string eventTag)
        {
            _belnoRen.DropDownItems.Add(new ToolStripMenuItem(text, null, delegate
            {
                if (_companyFile != null)
                    Inform(QuickBooksEvents.MenuEvent(_companyFile, eventTag));
            }));
        }

        void ChooseCompany()
        {
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.Title = "Open a Company";
                dialog.Filter = "QuickBooks Files (*.QBW)|*.QBW";
                dialog.InitialDirectory = QuickBooksHost.CompaniesFolder;
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    OpenCompany(dialog.FileName);
            }
        }

        /// <summary>Opens a company file; a company already open is closed first.</summary>
        public void OpenCompany(string companyFile)
        {
            XmlDocument company = new XmlDocument();
            try
            {
                // The company file is read as XML, with one Ret element per record, whereas a real
                // .QBW file is a binary QuickBooks database. A file that fails to load is
                // reported, and any company already open stays open.
                company.Load(companyFile);
            }
            catch (Exception e)
            {
                MessageBox.Show(this, e.Message, "QuickBooks", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            if (_companyFile != null)
                CloseCompany();

            _companyFile = Path.GetFullPath(companyFile);
            QuickBooksCompany.SetRunning(_companyFile);
            _list.Items.Clear();
            foreach (XmlNode node in company.DocumentElement.ChildNodes)
            {
                XmlElement ret = node as XmlElement;
                // Only elements that have a TxnID become rows. Other records, such as CompanyRet,
                // are read only for the title.
                if (ret == null || ret.SelectSingleNode("TxnID") == null)
                    continue;
                ListViewItem item = new ListViewItem(new[]
                {
                    ret.Name.Substring(0, ret.Name.Length - "Ret".Length),
                    Value(ret, "RefNumber"), Value(ret, "TxnDate"),
                    Value(ret, "CustomerRef/FullName|VendorRef/FullName|PayeeEntityRef/FullName"),
                    Value(ret, "Subtotal|AmountDue|Amount|TotalAmount"), Value(ret, "Memo")
                });
                item.Tag = ret.SelectSingleNode("TxnID").InnerText;
                _list.Items.Add(item);
            }
            ShowCompany(Value(company.DocumentElement, "CompanyRet/CompanyName"));
            Inform(QuickBooksEvents.CompanyFileEvent(_companyFile, "Open"));
        }

        public void CloseCompany()
        {
            if (_companyFile == null)
                return;
            string closed = _companyFile;
            _companyFile = null;
            _list.Items.Clear();
            ShowCompany();
            Inform(QuickBooksEvents.CompanyFileEvent(closed, "Close"));
            QuickBooksCompany.SetRunning(null);
        }

        void ShowCompany(string companyName = null)
        {
            Text = companyName == null ? QuickBooksEvents.ProductName : string.Format("{0} - {1}", companyName, QuickBooksEvents.ProductName);
            _statusText.Text = _companyFile ?? "No company open";
            _close.Enabled = _belnoRen.Enabled = _companyFile != null;
        }

        void PostCurrentWindow()
        {
            if (_companyFile == null || _list.SelectedItems.Count == 0)
                return;
            ListViewItem item = _list.SelectedItems[0];
            // Every current-window event here reports a transaction, taken from the selected row's
            // type and TxnID. QuickBooks also reports list windows, with ListType and ListID.
            Inform(QuickBooksEvents.CurrentWindowEvent(_companyFile, true, item.Text, (string)item.Tag));
        }

        void Inform(string message)
        {
            _callback.Inform(message);
        }

        /// <summary>
        /// Only these two private messages are handled. Everything else goes to the default form
        /// handling.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            if (m.Msg == WM_POST_DETAILS)
            {
                PostCurrentWindow();
                return;
            }
            if (m.Msg == WM_PRIVATE_TOOLBAR_SHOW_HIDE)
            {
                _toolbarArea.Visible = m.LParam.ToInt32() == 1;
                return;
            }
            base.WndProc(ref m);
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            CloseCompany();
            base.OnFormClosed(e);
        }

        static string Value(XmlElement parent, string path)
        {
            XmlNode node = parent.SelectSingleNode(path);
            return node == null ? string.Empty : node.InnerText;
        }
    }
}
