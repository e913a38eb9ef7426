/*
 * Shows the users who have access to one document as a checkbox list, with an optional personal
 * message, and gives the caller the ticked users' ids and the message text. The constructor stores
 * the document and reads its name-to-id map. Load then selects the only filter, which calls
 * Refresh. Refresh copies the names into emails, and BindGridView turns them into an unchecked
 * DataTable for the grid. Each committed checkbox change adds or removes the row's name in the
 * static users list. Users later maps those names back to ids through the same map.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using PelvaVio.Client.BusinessObjects;

namespace PelvaVio.Client.DocManager.UI.Panels
{
    public class SendLinkPanel : UserControl
    {
        /// <summary>
        /// Static, so every panel shares one selection list. The constructor and each Refresh clear
        /// it, so a new panel or a new filter drops earlier ticks.
        /// </summary>
        private static List<string> users = new List<string>();
        /// <summary>
        /// Names shown in the grid, in the map's key order. It stays null until Refresh runs, and
        /// while it is null BindGridView leaves the grid unbound.
        /// </summary>
        private List<string> emails = null;
        private DocInfo document = null;
        /// <summary>
        /// Display name to user id, taken from the document. It stays null when the panel is built
        /// without a document.
        /// </summary>
        private Dictionary<string, string> usersWithAccess = null;

        private IContainer components = null;
        private DataGridView userDataGridView;
        private Label lblSelectUser;
        private Panel panel2;
        private TextBox msgTextBox;
        private Label lblMsg;
        private DataGridViewCheckBoxColumn chkBxSelect;
        private DataGridViewTextBoxColumn textboxUserName;
        private Label lblInstruction;
        private Label lblHtmlError;
        private ComboBox comboBox1;
        private Label label1;
        private Label label2;
        private Panel panel1;

        /// <summary>
        /// Both labels start hidden and the panel never shows them, so the caller decides when to
        /// display these red warnings.
        /// </summary>
        public Label UserError { get { return lblInstruction; } }
        public Label HtmlError { get { return lblHtmlError; } }

        /// <summary>
        /// Returns null when nothing is ticked, not an empty array. Names whose id lookup comes
        /// back empty are skipped, so the array can be shorter than the ticked count, or empty.
        /// </summary>
        public string[] Users
        {
            get
            {
                if (users.Count > 0)
                {
                    List<string> userIds = new List<string>();
                    string tempId;
                    // Ids come out in tick order. A name ticked, unticked and ticked again goes to
                    // the end of the list.
                    foreach (string user in users)
                    {
                        if (usersWithAccess.TryGetValue(user, out tempId) && !string.IsNullOrEmpty(tempId))
                        {
                            userIds.Add(tempId);
                        }
                    }
                    return userIds.ToArray();
                }
                return null;
            }
        }

        /// <summary>
        /// The text is returned as typed. MaxLength limits typing to 1000 characters, and the
        /// KeyPress handler blocks angle brackets.
        /// </summary>
        public string Message { get { return this.msgTextBox.Text; } }

        public SendLinkPanel(DocInfo document)
        {
            this.document = document;
            InitializeComponent();

            // With no document the panel keeps its designer defaults: no filters, no event
            // handlers and no styling below.
            if (document == null)
            {
                return;
            }

            // Filters are appended after the designer's "Everyone" item, so index 0 stays
            // "Everyone".
            InitializeValues();
            
            users.Clear();

            Application.EnableVisualStyles();

            this.userDataGridView.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.DisplayedCellsExceptHeaders;
            this.userDataGridView.AllowUserToResizeRows = true;
            this.userDataGridView.AutoSize = true;
            // The grid auto-sizes between the designer's 49 and 80 pixel height limits and then
            // scrolls.
            this.userDataGridView.ColumnHeadersHeight = 20;
            this.msgTextBox.AcceptsReturn = true;
            this.msgTextBox.AcceptsTab = true;

            this.lblInstruction.ForeColor = Color.Red;
            // Column 1 holds the display names; column 0 is the checkbox.
            this.userDataGridView.Columns[1].SortMode = DataGridViewColumnSortMode.NotSortable;

            // The handlers are attached only on this path, so a panel built without a document
            // never records ticks.
            this.userDataGridView.CurrentCellDirtyStateChanged += new EventHandler(userDataGridView_CurrentCellDirtyStateChanged);
            this.userDataGridView.CellValueChanged += new DataGridViewCellEventHandler(userDataGridView_CellValueChanged);
            this.msgTextBox.KeyPress += new KeyPressEventHandler(msgTextBox_KeyPress);
            this.lblHtmlError.ForeColor = Color.Red;
            this.label1.ForeColor = Color.Red;
            this.label1.Text = Resources.NoItem;
        }

        private void SendLinkPanel_Load(object sender, EventArgs e)
        {
            // If the box had no selection, setting index 0 raises SelectedIndexChanged, which
            // already calls Refresh. The call below then refreshes a second time: it clears users
            // again and rebinds an identical table.
            this.comboBox1.SelectedIndex = 0;
            if (this.comboBox1.SelectedItem != null)
            {
                this.Refresh(this.comboBox1.SelectedItem.ToString());
            }
        }

        private void InitializeValues()
        {
            // A document lists its users by name and id only, with no user type, so the designer's
            // "Everyone" stays the only filter.
            usersWithAccess = document.UserWithAccess;
        }

        private void BindGridView()
        {
            if (emails != null)
            {
                // A new table replaces the old one. The two designer columns bind to it through
                // their DataPropertyName values, IsChecked and UserName.
                this.userDataGridView.DataSource = GetDataSource();
            }
        }

        private DataTable GetDataSource()
        {
            DataTable table = new DataTable();
            DataRow row = null;
            // The Boolean column type makes the string "false" stored below read back as a bool,
            // so every row starts unchecked.
            table.Columns.Add("IsChecked", System.Type.GetType("System.Boolean"));
            table.Columns.Add("UserName");

            // An empty list still binds an empty table. label1, which shows the NoItem text set in
            // the constructor, takes the place of the rows.
            if (emails.Count > 0)
            {
                label1.Visible = false;
                foreach (string email in emails)
                {
                    row = table.NewRow();

                    row["IsChecked"] = "false";
                    row["UserName"] = email;
                    table.Rows.Add(row);
                }
            }
            else
            {
                label1.Visible = true;
                // The label sits over the grid's area, so it must be on top to be seen.
                this.Controls.SetChildIndex(label1, 0);   // Bring the label in front of other controls
            }
            return table;
        }

        void userDataGridView_CellValueChanged( object sender, DataGridViewCellEventArgs e )
        {
            // Only the checkbox column updates the selection; the name column is read-only.
            if( e.ColumnIndex == 1 )
            {
                return;
            }

            DataGridViewRow row = userDataGridView.Rows[ e.RowIndex ];

            object isUserSelected, userEmail;
            // Any value that is not a bool counts as unchecked.
            bool? tempBool = userDataGridView[ 0, e.RowIndex ].Value as bool?;
            // A DBNull or missing value gives a null bool?, which becomes false here. The row is
            // then treated as unticked and its name is removed.
            isUserSelected = tempBool.HasValue ? tempBool.GetValueOrDefault() : false;

            userEmail = row.Cells[ 1 ].Value;

            // isUserSelected is always a boxed bool at this point, so only a null name cell skips
            // the update.
            if( isUserSelected != null && userEmail != null )
            {
                if( Convert.ToBoolean( isUserSelected ) )
                {
                    // Rows are rebuilt with every box unchecked whenever the selection is cleared,
                    // so a name is added once per tick.
                    users.Add( Convert.ToString( userEmail ) );
                }
                else // If box is unchecked remove user
                {
                    // Remove drops only the first match, which is enough because a name is added
                    // once per tick.
                    if( users.Contains( Convert.ToString( userEmail ) ) )
                    {
                        users.Remove( Convert.ToString( userEmail ) );
                    }
                }
            }
        }

        void userDataGridView_CurrentCellDirtyStateChanged( object sender, EventArgs e )
        {
            // A checkbox edit only raises CellValueChanged once committed. Committing on the dirty
            // flag applies the tick at the click rather than when the cell loses focus.
            if( userDataGridView.IsCurrentCellDirty )
            {
                userDataGridView.CommitEdit( DataGridViewDataErrorContexts.Commit );
            }
        }

        void msgTextBox_KeyPress( object sender, KeyPressEventArgs e )
        {
            char key = e.KeyChar;
            // Typed angle brackets are swallowed so no HTML tag can be entered in the message.
            if (key.Equals('<') || e.KeyChar.Equals('>')) //User can not enter html tags in Personal message
            {
                e.Handled = true;
            }

        }

        private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The designer's DropDownList style means SelectedItem holds one of the Items entries,
            // and here that is always "Everyone".
            if (this.comboBox1.SelectedItem != null)
            {
                this.Refresh(this.comboBox1.SelectedItem.ToString());
            }
        }

        /// <summary>
        /// The filter text is checked only for null. Every name in the map is listed whatever the
        /// filter says.
        /// </summary>
        private void Refresh(string type)
        {
            if (document == null)
            {
                return;
            }
            // The keys are copied, so later changes to the map don't affect this pass. Example: a
            // map with two names gives a two-row grid in enumeration order.
            string[] allUsers = new List<string>(usersWithAccess.Keys).ToArray();
            // An early return leaves the previous grid rows and ticked users in place.
            if (allUsers == null)
            {
                return;
            }
            if (type == null)
            {
                return;
            }
            if (allUsers.Length == 0)
            {
                return;
            }
            // The grid is rebuilt with all boxes unchecked, so earlier ticks are dropped to match
            // it.
            users.Clear();
            emails = new List<string>();
            // "Everyone" lists every user with access.
            foreach (string userTemp in allUsers)
            {
                emails.Add(userTemp);
            }

            BindGridView();
            // Focus moves to the grid, so the first key press or click after a filter change goes
            // to the list.
            this.userDataGridView.Focus();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the grid, the message panel, the hidden labels and the filter box. It wires
        /// comboBox1's SelectedIndexChanged and the control's Load here, before the constructor
        /// adds the grid and key handlers. label1 is placed inside the grid's area, which is why
        /// GetDataSource brings it to the front.
        /// </summary>
        private void InitializeComponent()
        {
            DataGridViewCellStyle headerCellStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle defaultCellStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle checkBoxCellStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle userNameCellStyle = new DataGridViewCellStyle();
            this.userDataGridView = new DataGridView();
            this.chkBxSelect = new DataGridViewCheckBoxColumn();
            this.textboxUserName = new DataGridViewTextBoxColumn();
            this.lblSelectUser = new Label();
            this.panel2 = new Panel();
            this.msgTextBox = new TextBox();
            this.lblMsg = new Label();
            this.lblInstruction = new Label();
            this.lblHtmlError = new Label();
            this.comboBox1 = new ComboBox();
            this.label1 = new Label();
            this.label2 = new Label();
            this.panel1 = new Panel();
            ((ISupportInitialize)(this.userDataGridView)).BeginInit();
            this.panel2.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // userDataGridView
            // 
            this.userDataGridView.AllowUserToAddRows = false;
            this.userDataGridView.AllowUserToDeleteRows = false;
            this.userDataGridView.AllowUserToResizeColumns = false;
            this.userDataGridView.AllowUserToResizeRows = false;
            this.userDataGridView.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.DisplayedCells;
            this.userDataGridView.BackgroundColor = SystemColors.Control;
            this.userDataGridView.CellBorderStyle = DataGridViewCellBorderStyle.None;
            this.userDataGridView.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.None;
            headerCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            headerCellStyle.BackColor = Color.FromArgb(128, 128, 128);
            headerCellStyle.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            headerCellStyle.ForeColor = SystemColors.Window;
            headerCellStyle.SelectionBackColor = SystemColors.Control;
            headerCellStyle.SelectionForeColor = SystemColors.ControlDark;
            headerCellStyle.WrapMode = DataGridViewTriState.True;
            this.userDataGridView.ColumnHeadersDefaultCellStyle = headerCellStyle;
            this.userDataGridView.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.userDataGridView.Columns.AddRange(new DataGridViewColumn[] {
                this.chkBxSelect,
                this.textboxUserName});
            defaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            defaultCellStyle.BackColor = SystemColors.Window;
            defaultCellStyle.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            defaultCellStyle.ForeColor = SystemColors.ControlText;
            defaultCellStyle.SelectionBackColor = SystemColors.Window;
            defaultCellStyle.SelectionForeColor = SystemColors.ControlText;
            defaultCellStyle.WrapMode = DataGridViewTriState.False;
            this.userDataGridView.DefaultCellStyle = defaultCellStyle;
            this.userDataGridView.EnableHeadersVisualStyles = false;
            this.userDataGridView.Location = new Point(59, 27);
            this.userDataGridView.MaximumSize = new Size(373, 80);
            this.userDataGridView.MinimumSize = new Size(373, 49);
            this.userDataGridView.Name = "userDataGridView";
            this.userDataGridView.RowHeadersBorderStyle = DataGridViewHeaderBorderStyle.None;
            this.userDataGridView.RowHeadersVisible = false;
            this.userDataGridView.ScrollBars = ScrollBars.Vertical;
            this.userDataGridView.Size = new Size(373, 49);
            this.userDataGridView.TabIndex = 0;
            // 
            // chkBxSelect
            // 
            this.chkBxSelect.DataPropertyName = "IsChecked";
            checkBoxCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            checkBoxCellStyle.NullValue = false;
            checkBoxCellStyle.WrapMode = DataGridViewTriState.True;
            this.chkBxSelect.DefaultCellStyle = checkBoxCellStyle;
            this.chkBxSelect.HeaderText = "";
            this.chkBxSelect.Name = "chkBxSelect";
            this.chkBxSelect.Resizable = DataGridViewTriState.False;
            this.chkBxSelect.Width = 50;
            // 
            // textboxUserName
            // 
            this.textboxUserName.AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
            this.textboxUserName.DataPropertyName = "UserName";
            userNameCellStyle.WrapMode = DataGridViewTriState.True;
            this.textboxUserName.DefaultCellStyle = userNameCellStyle;
            this.textboxUserName.HeaderText = "Name";
            this.textboxUserName.MinimumWidth = 325;
            this.textboxUserName.Name = "textboxUserName";
            this.textboxUserName.ReadOnly = true;
            this.textboxUserName.Resizable = DataGridViewTriState.False;
            this.textboxUserName.Width = 325;
            // 
            // lblSelectUser
            // 
            this.lblSelectUser.AutoSize = true;
            this.lblSelectUser.Location = new Point(56, 3);
            this.lblSelectUser.Name = "lblSelectUser";
            this.lblSelectUser.Size = new Size(70, 13);
            this.lblSelectUser.TabIndex = 1;
            this.lblSelectUser.Text = "Select Users:";
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.msgTextBox);
            this.panel2.Controls.Add(this.lblMsg);
            this.panel2.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.panel2.Location = new Point(59, 145);
            this.panel2.Name = "panel2";
            this.panel2.Size = new Size(373, 130);
            this.panel2.TabIndex = 2;
            // 
            // msgTextBox
            // 
            this.msgTextBox.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.msgTextBox.Location = new Point(69, 4);
            this.msgTextBox.MaxLength = 1000;
            this.msgTextBox.Multiline = true;
            this.msgTextBox.Name = "msgTextBox";
            this.msgTextBox.ScrollBars = ScrollBars.Both;
            this.msgTextBox.Size = new Size(304, 123);
            this.msgTextBox.TabIndex = 1;
            // 
            // lblMsg
            // 
            this.lblMsg.AutoSize = true;
            this.lblMsg.Location = new Point(0, 36);
            this.lblMsg.Name = "lblMsg";
            this.lblMsg.Size = new Size(66, 39);
            this.lblMsg.TabIndex = 0;
            this.lblMsg.Text = "Personal\r\nMessage\r\n(Optional):";
            // 
            // lblInstruction
            // 
            this.lblInstruction.AutoSize = true;
            this.lblInstruction.Location = new Point(56, 119);
            this.lblInstruction.Name = "lblInstruction";
            this.lblInstruction.Size = new Size(102, 13);
            this.lblInstruction.TabIndex = 3;
            this.lblInstruction.Text = "Please select a user";
            this.lblInstruction.Visible = false;
            // 
            // lblHtmlError
            // 
            this.lblHtmlError.AutoSize = true;
            this.lblHtmlError.Location = new Point(125, 278);
            this.lblHtmlError.Name = "lblHtmlError";
            this.lblHtmlError.Size = new Size(126, 13);
            this.lblHtmlError.TabIndex = 4;
            this.lblHtmlError.Text = "Html tags are not allowed";
            this.lblHtmlError.Visible = false;
            // 
            // comboBox1
            // 
            this.comboBox1.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBox1.FormattingEnabled = true;
            this.comboBox1.Items.AddRange(new object[] {
                "Everyone"});
            this.comboBox1.Location = new Point(68, 0);
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Size = new Size(70, 21);
            this.comboBox1.TabIndex = 5;
            this.comboBox1.SelectedIndexChanged += new EventHandler(this.comboBox1_SelectedIndexChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(101, 54);
            this.label1.Name = "label1";
            this.label1.Size = new Size(35, 13);
            this.label1.TabIndex = 6;
            this.label1.Text = "label1";
            this.label1.Visible = false;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new Point(13, 3);
            this.label2.Name = "label2";
            this.label2.Size = new Size(49, 13);
            this.label2.TabIndex = 7;
            this.label2.Text = "Filter On:";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.comboBox1);
            this.panel1.Location = new Point(291, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(141, 24);
            this.panel1.TabIndex = 8;
            // 
            // SendLinkPanel
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.lblHtmlError);
            this.Controls.Add(this.lblInstruction);
            this.Controls.Add(this.userDataGridView);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.lblSelectUser);
            this.Name = "SendLinkPanel";
            this.Size = new Size(492, 323);
            this.Load += new EventHandler(this.SendLinkPanel_Load);
            ((ISupportInitialize)(this.userDataGridView)).EndInit();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
