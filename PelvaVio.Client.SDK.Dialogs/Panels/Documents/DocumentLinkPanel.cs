/*
 * Builds a fixed-size Windows Forms panel that shows a document's link in a read-only, wrapping
 * text box. Below the link it lists the users with access, under a gray header row. The public
 * constructor runs the designer setup through the internal one, then fills both boxes from the
 * ContextDocument. If the document has no link title, both boxes stay empty. Clicking the link
 * selects it, and hovering focuses and selects it, so it can be copied at once.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using PelvaVio.Client.SDK.Implementation.ObjectModel;

namespace PelvaVio.Client.SDK.Dialogs.Panels.Documents
{
    /// <summary>
    /// This is the user control for the Create Link dialog
    /// Here the link is partially generated and the link is shown in a grayed dialog so the user 
    /// can copy paste the link. Also the users having access to the document are displayed in a read-only list
    /// </summary>
    public class DocumentLinkPanel : UserControl
    {
        /// <summary>
        /// Internal constructor to setup the look and feel of control
        /// </summary>
        internal DocumentLinkPanel()
        {
            // This call must come first, because the controls adjusted below are created here, and
            // the settings after it override the designer values.
            InitializeComponent();

            // ReadOnly keeps the users list and the link display-only, while still allowing the
            // text to be selected and copied.
            textBoxForUsers.ReadOnly = true;
            linkTextBox.Multiline = true;
            linkTextBox.ScrollBars = ScrollBars.Vertical;
            linkTextBox.ReadOnly = true;
            linkTextBox.WordWrap = true;
            lblForInfo.Width = 400;
            textBoxForUsers.WordWrap = true;
            // AutoSize is turned off before the fixed size is set, overriding the designer value,
            // so the instruction wraps inside 400x200 instead of growing.
            lblForInstruction.AutoSize = false;
            lblForInstruction.Width = 400;
            lblForInstruction.Height = 200;

            lblForInstruction.Text = Resources.GetLinkInstruction;
            lblForInfo.Text = Resources.GetLinkInfo;

            // #808080 is the same gray that the CellPaint handler fills row 0 with, so the heading
            // label blends into its painted cell.
            lblForUserHeading.BackColor = System.Drawing.ColorTranslator.FromHtml("#808080");

            tableLayoutPanel1.CellPaint += tableLayoutPanel1_CellPaint;
            linkTextBox.Click += linkTextBox_Click;
            linkTextBox.MouseHover += linkTextBox_MouseHover;

        }

        #region Events

        /// <summary>
        /// Constructor to create the control both from the document
        /// </summary>
        /// <param name="document">Specifies the document which has access</param>
        public DocumentLinkPanel(ContextDocument document)
            : this()
        {
            // With a null link title the constructor returns before filling the user list, so a
            // document without a link shows no users either.
            if (document.GetLinkTitle == null)
            {
                return;
            }

            linkTextBox.Text = document.GetLinkTitle;
            SetUserInfo(document);
        }

        /// <summary>
        /// Setup the user information as a list for users who has access to the document
        /// </summary>
        /// <param name="document">Specifies the document which has access</param>
        private void SetUserInfo(ContextDocument document)
        {
            string userInfo =  "";
            int i=1;
            // Names are joined with newlines and the last one gets none. For users {"a","b","c"},
            // i = 1 and 2 append "a" and "b" each followed by a newline, then i = 3 equals Length
            // and appends just "c". An empty array leaves the box empty.
            foreach (string user in document.UsersWithAccessToDocument)
            {
                if (i != document.UsersWithAccessToDocument.Length)
                {
                    userInfo += user + Environment.NewLine;
                }
                else
                {
                    userInfo = userInfo + user;
                }
                i++;
            }
            textBoxForUsers.Text = userInfo;
        }

        /// <summary>
        /// Set the gray color for the header of the user info
        /// </summary>
        /// <param name="sender">The control that raised the event</param>
        /// <param name="e">Argument passed on this event</param>
        private void tableLayoutPanel1_CellPaint(object sender, TableLayoutCellPaintEventArgs e)
        {
            // Only the first row, which holds the heading label, is painted. CellBounds covers the
            // whole cell, so the gray reaches past the label's own area.
            if (e.Row == 0)
            {
                Graphics g = e.Graphics;
                // compute location of where to paint the background color
                Rectangle r = e.CellBounds;
                g.FillRectangle(System.Drawing.Brushes.Gray, r);
            }

        }

        /// <summary>
        /// The click event to select all of the link
        /// </summary>
        /// <param name="sender">Argument who raised the event</param>
        /// <param name="e">Argument passed on this event</param>
        private void linkTextBox_Click(object sender, EventArgs e)
        {
            // Selecting everything on each click keeps the whole link selected rather than placing
            // a caret inside it.
            linkTextBox.SelectAll();
        }
        /// <summary>
        /// The mouse hover event
        /// </summary>
        /// <param name="sender">Argument who raised the event</param>
        /// <param name="e">Argument passed on this event</param>
        private void linkTextBox_MouseHover(object sender, EventArgs e)
        {
            // Focus comes first because a TextBox hides its selection while unfocused by default,
            // so SelectAll alone would show nothing.
            linkTextBox.Focus();
            linkTextBox.SelectAll();
        }
        #endregion

        #region Component Designer generated code
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            // components stays null unless container-owned components are added. Child controls
            // are disposed by base.Dispose through the Controls collection.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.lblForInfo = new System.Windows.Forms.Label();
            this.lblForLink = new System.Windows.Forms.Label();
            this.linkTextBox = new System.Windows.Forms.TextBox();
            this.lblForInstruction = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.lblForUserHeading = new System.Windows.Forms.Label();
            this.textBoxForUsers = new System.Windows.Forms.TextBox();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblForInfo
            // 
            this.lblForInfo.AutoSize = true;
            this.lblForInfo.BackColor = System.Drawing.SystemColors.Info;
            this.lblForInfo.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblForInfo.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblForInfo.Location = new System.Drawing.Point(63, 0);
            this.lblForInfo.Name = "lblForInfo";
            this.lblForInfo.Padding = new System.Windows.Forms.Padding(5, 5, 100, 5);
            this.lblForInfo.Size = new System.Drawing.Size(107, 25);
            this.lblForInfo.TabIndex = 0;
            this.lblForInfo.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblForLink
            // 
            this.lblForLink.AutoSize = true;
            this.lblForLink.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblForLink.Location = new System.Drawing.Point(60, 42);
            this.lblForLink.Name = "lblForLink";
            this.lblForLink.Size = new System.Drawing.Size(35, 13);
            this.lblForLink.TabIndex = 1;
            this.lblForLink.Text = "Link:";
            // 
            // linkTextBox
            // 
            this.linkTextBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.linkTextBox.Location = new System.Drawing.Point(61, 62);
            this.linkTextBox.Multiline = true;
            this.linkTextBox.Name = "linkTextBox";
            this.linkTextBox.Size = new System.Drawing.Size(391, 37);
            this.linkTextBox.TabIndex = 2;
            // 
            // lblForInstruction
            // 
            this.lblForInstruction.AutoSize = true;
            this.lblForInstruction.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblForInstruction.Location = new System.Drawing.Point(62, 118);
            this.lblForInstruction.Name = "lblForInstruction";
            this.lblForInstruction.Size = new System.Drawing.Size(0, 13);
            this.lblForInstruction.TabIndex = 3;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label5.Location = new System.Drawing.Point(62, 206);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(115, 13);
            this.label5.TabIndex = 4;
            this.label5.Text = "Users with Access:";
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.AutoSize = true;
            this.tableLayoutPanel1.CellBorderStyle = System.Windows.Forms.TableLayoutPanelCellBorderStyle.Single;
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.lblForUserHeading, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.textBoxForUsers, 0, 1);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(63, 226);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 28.57143F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 71.42857F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(391, 77);
            this.tableLayoutPanel1.TabIndex = 5;
            // 
            // lblForUserHeading
            // 
            this.lblForUserHeading.AutoSize = true;
            this.lblForUserHeading.BackColor = System.Drawing.SystemColors.Control;
            this.lblForUserHeading.ForeColor = System.Drawing.SystemColors.Control;
            this.lblForUserHeading.Location = new System.Drawing.Point(151, 6);
            this.lblForUserHeading.Margin = new System.Windows.Forms.Padding(150, 5, 3, 0);
            this.lblForUserHeading.Name = "lblForUserHeading";
            this.lblForUserHeading.Size = new System.Drawing.Size(35, 13);
            this.lblForUserHeading.TabIndex = 0;
            this.lblForUserHeading.Text = "Name";
            // 
            // textBoxForUsers
            // 
            this.textBoxForUsers.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBoxForUsers.Location = new System.Drawing.Point(4, 26);
            this.textBoxForUsers.Multiline = true;
            this.textBoxForUsers.Name = "textBoxForUsers";
            this.textBoxForUsers.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.textBoxForUsers.Size = new System.Drawing.Size(383, 47);
            this.textBoxForUsers.TabIndex = 1;
            // 
            // DocumentLinkPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.lblForInstruction);
            this.Controls.Add(this.linkTextBox);
            this.Controls.Add(this.lblForLink);
            this.Controls.Add(this.lblForInfo);
            this.Name = "DocumentLinkPanel";
            this.Size = new System.Drawing.Size(517, 338);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label lblForInfo;
        private System.Windows.Forms.Label lblForLink;
        private System.Windows.Forms.TextBox linkTextBox;
        private System.Windows.Forms.Label lblForInstruction;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        /// <summary>
        /// InitializeComponent sets its ForeColor to SystemColors.Control, so its text shows light
        /// against the gray background.
        /// </summary>
        private System.Windows.Forms.Label lblForUserHeading;
        private System.Windows.Forms.TextBox textBoxForUsers;
        #endregion
    }
}
