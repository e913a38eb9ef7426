/*
 * Provides a dialog for editing a list of strings that is kept sorted. Callers load the list
 * through the constructor or ResultList and read it back from ResultList after the dialog closes.
 * Typed text is split into lines, trimmed, and added only when it is not already present, ignoring
 * case. Pressing Enter in the input box triggers the same path as the Add button. Remove deletes
 * the selected entry and is enabled only while an entry is selected.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using PelvaVio.Client.Common.UI.Panels;

namespace PelvaVio.Client.ClientImport.UI.Dialogs
{
    public class ExcludeStringListDlg : Form
    {
        private IContainer components;
        private DialogFooter _buttonPanel;
        private Label label1;
        private ListBox _list;
        private Button _add;
        private TextBox _input;
        private Button _rem;
        private Button _clr;

        public ExcludeStringListDlg()
        {
            InitializeComponent();

            _buttonPanel.SetButtons(this);
            ((Button)AcceptButton).Enabled = true;
        }

        public ExcludeStringListDlg(string[] names)
            : this()
        {
            // names must not be null, because the setter calls ToArray on it.
            ResultList = names;
        }

        public string Label
        {
            get { return label1.Text; }
            set { label1.Text = value; }
        }

        public string[] ResultList
        {
            // Non-string items are skipped, and the order is the list's sorted order rather than
            // the order items were added.
            get { return _list.Items.OfType<string>().ToArray(); }
            set
            {
                _list.Items.Clear();
                // Unlike Add, this path does not remove duplicates, so a caller's repeated entries
                // are kept.
                _list.Items.AddRange(value.ToArray());
            }
        }

        private void InputKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                e.Handled = true;
                // The Add click is queued with BeginInvoke so it runs after this key event has
                // finished.
                BeginInvoke(new MethodInvoker(_add.PerformClick));
            }
        }

        private void _add_Click(object sender, EventArgs e)
        {
            string input = _input.Text;
            _input.Text = string.Empty;
            // Duplicates are checked without regard to case, both against the list and within the
            // same input. For example, if the list holds "Temp", the input "temp\n Logs \n\nlogs"
            // adds only "Logs".
            var existing = new HashSet<string>(ResultList, StringComparer.OrdinalIgnoreCase);
            using (StringReader sr = new StringReader(input))
            {
                while ((input = sr.ReadLine()) != null)
                {
                    input = input.Trim();
                    if (input.Length != 0 && existing.Add(input))
                    {
                        _list.Items.Add(input);
                    }
                }
            }
            // Focus is queued so it is applied after the button click has finished moving focus.
            BeginInvoke(new MethodInvoker(() => _input.Focus()));
        }

        private void _rem_Click(object sender, EventArgs e)
        {
            int idx = _list.SelectedIndex;
            if (idx >= 0)
            {
                _list.Items.RemoveAt(idx);
            }
        }

        private void _clr_Click(object sender, EventArgs e)
        {
            _list.Items.Clear();
            _input.Text = string.Empty;
            _input.Focus();
        }

        private void _list_SelectedIndexChanged(object sender, EventArgs e)
        {
            _rem.Enabled = _list.SelectedIndex >= 0;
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
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ExcludeStringListDlg));
            label1 = new Label();
            _list = new ListBox();
            _add = new Button();
            _input = new TextBox();
            _rem = new Button();
            _clr = new Button();
            _buttonPanel = new DialogFooter();
            SuspendLayout();
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new Point(12, 17);
            label1.Name = "label1";
            label1.Size = new Size(45, 13);
            label1.TabIndex = 0;
            label1.Text = "&Exclude";
            // 
            // _list
            // 
            _list.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            _list.FormattingEnabled = true;
            _list.IntegralHeight = false;
            _list.Location = new Point(15, 41);
            _list.Name = "_list";
            _list.Size = new Size(366, 166);
            _list.Sorted = true;
            _list.TabIndex = 5;
            _list.SelectedIndexChanged += new EventHandler(_list_SelectedIndexChanged);
            // 
            // _add
            // 
            _add.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            _add.Location = new Point(397, 12);
            _add.Name = "_add";
            _add.Size = new Size(75, 23);
            _add.TabIndex = 2;
            _add.Text = "&Add";
            _add.UseVisualStyleBackColor = true;
            _add.Click += new EventHandler(_add_Click);
            // 
            // _input
            // 
            _input.AcceptsReturn = true;
            _input.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            _input.Location = new Point(63, 14);
            _input.Multiline = true;
            _input.Name = "_input";
            _input.Size = new Size(318, 20);
            _input.TabIndex = 1;
            _input.WordWrap = false;
            _input.KeyDown += new KeyEventHandler(InputKeyDown);
            // 
            // _rem
            // 
            _rem.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            _rem.Enabled = false;
            _rem.Location = new Point(397, 41);
            _rem.Name = "_rem";
            _rem.Size = new Size(75, 23);
            _rem.TabIndex = 3;
            _rem.Text = "&Remove";
            _rem.UseVisualStyleBackColor = true;
            _rem.Click += new EventHandler(_rem_Click);
            // 
            // _clr
            // 
            _clr.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            _clr.Location = new Point(397, 70);
            _clr.Name = "_clr";
            _clr.Size = new Size(75, 23);
            _clr.TabIndex = 4;
            _clr.Text = "&Clear";
            _clr.UseVisualStyleBackColor = true;
            _clr.Click += new EventHandler(_clr_Click);
            // 
            // _buttonPanel
            // 
            _buttonPanel.BackColor = Color.FromArgb(224, 224, 224);
            _buttonPanel.BackgroundImage = (Image)resources.GetObject("_buttonPanel.BackgroundImage");
            _buttonPanel.Dock = DockStyle.Bottom;
            _buttonPanel.Location = new Point(0, 222);
            _buttonPanel.MaximumSize = new Size(32767, 40);
            _buttonPanel.MinimumSize = new Size(50, 40);
            _buttonPanel.Name = "_buttonPanel";
            _buttonPanel.Size = new Size(484, 40);
            _buttonPanel.TabIndex = 6;
            // 
            // ExcludeStringListDlg
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = SystemColors.Window;
            ClientSize = new Size(484, 262);
            Controls.Add(_input);
            Controls.Add(_clr);
            Controls.Add(_rem);
            Controls.Add(_add);
            Controls.Add(_list);
            Controls.Add(label1);
            Controls.Add(_buttonPanel);
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "ExcludeStringListDlg";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Excluded Items";
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
