/*
 * Fills a fixed-layout panel from one DocInfo: the internal constructor builds and adjusts the
 * controls and hooks their events, and the public constructor then copies SimpleLinkView into the
 * link box and turns UserWithAccess into a newline-separated list. The link box is set up for
 * copying, with a click or a hover selecting all of it, and the table's first row is painted gray
 * behind the heading.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using PelvaVio.Client.BusinessObjects;

namespace PelvaVio.Client.DocManager.UI
{
    /// <summary>
    /// Read-only view of a document's share link, the instructions for using it and the users who
    /// can access it.
    /// </summary>
    public class DocumentLinkPanel : UserControl
    {
        private System.Windows.Forms.Label lblForInfo;
        private System.Windows.Forms.Label lblForLink;
        private System.Windows.Forms.TextBox linkTextBox;
        private System.Windows.Forms.Label lblForInstruction;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Label lblForUserHeading;
        private System.Windows.Forms.TextBox textBoxForUsers;
        private System.ComponentModel.IContainer components = null;

        internal DocumentLinkPanel()
        {
            InitializeComponent();

            // Read-only boxes still let the user select and copy text, but not change it.
            textBoxForUsers.ReadOnly = true;
            linkTextBox.Multiline = true;
            linkTextBox.ScrollBars = ScrollBars.Vertical;
            linkTextBox.ReadOnly = true;
            linkTextBox.WordWrap = true;

            this.lblForInfo.Width = 400;
            this.textBoxForUsers.WordWrap = true;

            // A fixed 400 by 200 box with AutoSize off lets the long instruction text wrap instead
            // of stretching to a single line; AutoSize goes off first, or the label ignores the size.
            this.lblForInstruction.AutoSize = false;
            this.lblForInstruction.Width = 400;
            this.lblForInstruction.Height = 200;

            // The instruction and info texts come from resources; the designer leaves the
            // instruction label empty.
            this.lblForInstruction.Text = PelvaVio.Resources.Resources.GetLinkInstruction;
            this.lblForInfo.Text = PelvaVio.Resources.Resources.GetLinkInfo;

            // The text keeps the designer ForeColor; only the background changes to the gray that
            // CellPaint also uses for row 0.
            lblForUserHeading.BackColor = System.Drawing.ColorTranslator.FromHtml("#808080");

            // The handlers are attached after InitializeComponent, so both constructors get them.
            this.tableLayoutPanel1.CellPaint += new System.Windows.Forms.TableLayoutCellPaintEventHandler(this.tableLayoutPanel1_CellPaint);
            this.linkTextBox.Click += new System.EventHandler(this.linkTextBox_Click);
            this.linkTextBox.MouseHover += new System.EventHandler(this.linkTextBox_MouseHover);
        }

        /// <summary>
        /// docInfo is read at once and must not be null.
        /// </summary>
        public DocumentLinkPanel(DocInfo docInfo)
            : this()
        {
            // Without a link, the panel stays blank: neither the link nor the user list is filled.
            if (docInfo.SimpleLinkView == null)
                return;
            linkTextBox.Text = docInfo.SimpleLinkView;
            SetUserInfo(docInfo);
        }

        private void SetUserInfo(DocInfo docInfo)
        {
            string text = string.Empty;
            int counter = 1;
            // Only the keys are listed, one per line with no trailing newline. Keys a and b give
            // "a", a newline, then "b". An empty map gives an empty box.
            foreach (KeyValuePair<string, string> keyValuePair in docInfo.UserWithAccess)
            {
                // counter starts at 1, so it equals Count only on the last entry; with three users
                // the first two get a newline and the third does not.
                if (counter != docInfo.UserWithAccess.Count)
                    text += keyValuePair.Key + Environment.NewLine;
                else
                    text += keyValuePair.Key;
                ++counter;
            }
            textBoxForUsers.Text = text;
        }

        private void tableLayoutPanel1_CellPaint(object sender, TableLayoutCellPaintEventArgs e)
        {
            // Row 0 holds the heading. Filling it gray matches the #808080 background of the
            // heading label, so the label blends into the cell.
            if (e.Row == 0)
            {
                System.Drawing.Graphics graphics = e.Graphics;
                System.Drawing.Rectangle cellBounds = e.CellBounds;
                graphics.FillRectangle(System.Drawing.Brushes.Gray, cellBounds);
            }
        }

        private void linkTextBox_Click(object sender, EventArgs e)
        {
            // Selecting everything on click means a single copy takes the whole link, however it
            // wraps.
            this.linkTextBox.SelectAll();
        }

        /// <summary>
        /// Hovering alone moves focus and selects the whole link, ready to copy.
        /// </summary>
        private void linkTextBox_MouseHover(object sender, EventArgs e)
        {
            this.linkTextBox.Focus();
            this.linkTextBox.SelectAll();
        }

        protected override void Dispose(bool disposing)
        {
            // components is disposed only on an explicit dispose; the base call disposes the child
            // controls.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Places every control at fixed coordinates; the constructor runs this first and then
        /// overrides several settings, such as the instruction label's size and AutoSize and the
        /// heading's background.
        /// </summary>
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
            this.lblForInfo.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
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
            this.lblForLink.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.lblForLink.Location = new System.Drawing.Point(60, 42);
            this.lblForLink.Name = "lblForLink";
            this.lblForLink.Size = new System.Drawing.Size(35, 13);
            this.lblForLink.TabIndex = 1;
            this.lblForLink.Text = "Link:";
            // 
            // linkTextBox
            // 
            this.linkTextBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.linkTextBox.Location = new System.Drawing.Point(61, 62);
            this.linkTextBox.Multiline = true;
            this.linkTextBox.Name = "linkTextBox";
            this.linkTextBox.Size = new System.Drawing.Size(391, 37);
            this.linkTextBox.TabIndex = 2;
            // 
            // lblForInstruction
            // 
            this.lblForInstruction.AutoSize = true;
            this.lblForInstruction.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.lblForInstruction.Location = new System.Drawing.Point(62, 118);
            this.lblForInstruction.Name = "lblForInstruction";
            this.lblForInstruction.Size = new System.Drawing.Size(0, 13);
            this.lblForInstruction.TabIndex = 3;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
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
    }
}
