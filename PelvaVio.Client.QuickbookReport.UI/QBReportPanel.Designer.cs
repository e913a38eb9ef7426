namespace PelvaVio.Client.QuickbookReport.UI.Panels
{
    partial class QBReportPanel
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.selectUsersButton = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.selectedTransactionTypesTextBox = new System.Windows.Forms.TextBox();
            this.startDateTimePicker = new System.Windows.Forms.DateTimePicker();
            this.endDateTimePicker = new System.Windows.Forms.DateTimePicker();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label5 = new System.Windows.Forms.Label();
            this.selectedListsTextBox = new System.Windows.Forms.TextBox();
            this.button1 = new System.Windows.Forms.Button();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.hasEndDateTimeCheckBox = new System.Windows.Forms.CheckBox();
            this.hasStartDateTimeCheckBox = new System.Windows.Forms.CheckBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.fileFormatCombo = new System.Windows.Forms.ComboBox();
            this.exportFileTextBox = new System.Windows.Forms.TextBox();
            this.exportFolderTextBox = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.button2 = new System.Windows.Forms.Button();
            this.withoutAttachedRadioButton = new System.Windows.Forms.RadioButton();
            this.withAttachedRadioButton = new System.Windows.Forms.RadioButton();
            this.filterGroupBox = new System.Windows.Forms.GroupBox();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.filterGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // selectUsersButton
            // 
            this.selectUsersButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.selectUsersButton.Location = new System.Drawing.Point(503, 85);
            this.selectUsersButton.Name = "selectUsersButton";
            this.selectUsersButton.Size = new System.Drawing.Size(39, 23);
            this.selectUsersButton.TabIndex = 3;
            this.selectUsersButton.Text = "...";
            this.selectUsersButton.UseVisualStyleBackColor = true;
            this.selectUsersButton.Click += new System.EventHandler(this.SelectTransactionTypesButton_Click);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(17, 94);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(116, 13);
            this.label3.TabIndex = 10;
            this.label3.Text = "Selected Transactions:";
            // 
            // selectedTransactionTypesTextBox
            // 
            this.selectedTransactionTypesTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.selectedTransactionTypesTextBox.BackColor = System.Drawing.SystemColors.Control;
            this.selectedTransactionTypesTextBox.ForeColor = System.Drawing.SystemColors.WindowText;
            this.selectedTransactionTypesTextBox.Location = new System.Drawing.Point(133, 85);
            this.selectedTransactionTypesTextBox.Multiline = true;
            this.selectedTransactionTypesTextBox.Name = "selectedTransactionTypesTextBox";
            this.selectedTransactionTypesTextBox.ReadOnly = true;
            this.selectedTransactionTypesTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.selectedTransactionTypesTextBox.Size = new System.Drawing.Size(359, 74);
            this.selectedTransactionTypesTextBox.TabIndex = 11;
            this.selectedTransactionTypesTextBox.TabStop = false;
            // 
            // startDateTimePicker
            // 
            this.startDateTimePicker.Location = new System.Drawing.Point(133, 25);
            this.startDateTimePicker.Margin = new System.Windows.Forms.Padding(2);
            this.startDateTimePicker.Name = "startDateTimePicker";
            this.startDateTimePicker.Size = new System.Drawing.Size(198, 20);
            this.startDateTimePicker.TabIndex = 12;
            this.startDateTimePicker.Visible = false;
            this.startDateTimePicker.ValueChanged += new System.EventHandler(this.startDateTimePicker_ValueChanged);
            // 
            // endDateTimePicker
            // 
            this.endDateTimePicker.Location = new System.Drawing.Point(133, 52);
            this.endDateTimePicker.Margin = new System.Windows.Forms.Padding(2);
            this.endDateTimePicker.Name = "endDateTimePicker";
            this.endDateTimePicker.Size = new System.Drawing.Size(198, 20);
            this.endDateTimePicker.TabIndex = 13;
            this.endDateTimePicker.Visible = false;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.selectedListsTextBox);
            this.groupBox1.Controls.Add(this.button1);
            this.groupBox1.Location = new System.Drawing.Point(17, 27);
            this.groupBox1.Margin = new System.Windows.Forms.Padding(2);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Padding = new System.Windows.Forms.Padding(2);
            this.groupBox1.Size = new System.Drawing.Size(547, 71);
            this.groupBox1.TabIndex = 15;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Analyze QuickBooks Lists";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(17, 27);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(76, 13);
            this.label5.TabIndex = 10;
            this.label5.Text = "Selected Lists:";
            // 
            // selectedListsTextBox
            // 
            this.selectedListsTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.selectedListsTextBox.BackColor = System.Drawing.SystemColors.Control;
            this.selectedListsTextBox.ForeColor = System.Drawing.SystemColors.WindowText;
            this.selectedListsTextBox.Location = new System.Drawing.Point(133, 24);
            this.selectedListsTextBox.Name = "selectedListsTextBox";
            this.selectedListsTextBox.ReadOnly = true;
            this.selectedListsTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.selectedListsTextBox.Size = new System.Drawing.Size(359, 20);
            this.selectedListsTextBox.TabIndex = 11;
            this.selectedListsTextBox.TabStop = false;
            // 
            // button1
            // 
            this.button1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.button1.Location = new System.Drawing.Point(503, 22);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(39, 23);
            this.button1.TabIndex = 3;
            this.button1.Text = "...";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.SelectListsButton_Click);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.hasEndDateTimeCheckBox);
            this.groupBox2.Controls.Add(this.hasStartDateTimeCheckBox);
            this.groupBox2.Controls.Add(this.startDateTimePicker);
            this.groupBox2.Controls.Add(this.endDateTimePicker);
            this.groupBox2.Controls.Add(this.selectedTransactionTypesTextBox);
            this.groupBox2.Controls.Add(this.label3);
            this.groupBox2.Controls.Add(this.selectUsersButton);
            this.groupBox2.Location = new System.Drawing.Point(17, 115);
            this.groupBox2.Margin = new System.Windows.Forms.Padding(2);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Padding = new System.Windows.Forms.Padding(2);
            this.groupBox2.Size = new System.Drawing.Size(547, 177);
            this.groupBox2.TabIndex = 16;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Analyze QuickBooks Transactions";
            // 
            // hasEndDateTimeCheckBox
            // 
            this.hasEndDateTimeCheckBox.AutoSize = true;
            this.hasEndDateTimeCheckBox.Location = new System.Drawing.Point(20, 54);
            this.hasEndDateTimeCheckBox.Margin = new System.Windows.Forms.Padding(2);
            this.hasEndDateTimeCheckBox.Name = "hasEndDateTimeCheckBox";
            this.hasEndDateTimeCheckBox.Size = new System.Drawing.Size(99, 17);
            this.hasEndDateTimeCheckBox.TabIndex = 15;
            this.hasEndDateTimeCheckBox.Text = "End Date/Time";
            this.hasEndDateTimeCheckBox.UseVisualStyleBackColor = true;
            this.hasEndDateTimeCheckBox.CheckedChanged += new System.EventHandler(this.HasEndDateTimeCheckBox_CheckedChanged);
            // 
            // hasStartDateTimeCheckBox
            // 
            this.hasStartDateTimeCheckBox.AutoSize = true;
            this.hasStartDateTimeCheckBox.Location = new System.Drawing.Point(20, 28);
            this.hasStartDateTimeCheckBox.Margin = new System.Windows.Forms.Padding(2);
            this.hasStartDateTimeCheckBox.Name = "hasStartDateTimeCheckBox";
            this.hasStartDateTimeCheckBox.Size = new System.Drawing.Size(102, 17);
            this.hasStartDateTimeCheckBox.TabIndex = 14;
            this.hasStartDateTimeCheckBox.Text = "Start Date/Time";
            this.hasStartDateTimeCheckBox.UseVisualStyleBackColor = true;
            this.hasStartDateTimeCheckBox.CheckedChanged += new System.EventHandler(this.HasStartDateTimeCheckBox_CheckedChanged);
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.fileFormatCombo);
            this.groupBox3.Controls.Add(this.exportFileTextBox);
            this.groupBox3.Controls.Add(this.exportFolderTextBox);
            this.groupBox3.Controls.Add(this.label2);
            this.groupBox3.Controls.Add(this.label1);
            this.groupBox3.Controls.Add(this.button2);
            this.groupBox3.Location = new System.Drawing.Point(17, 308);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(547, 81);
            this.groupBox3.TabIndex = 17;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Export File";
            // 
            // fileFormatCombo
            // 
            this.fileFormatCombo.FormattingEnabled = true;
            this.fileFormatCombo.Items.AddRange(new object[] {
            "TXT",
            "CSV"});
            this.fileFormatCombo.Location = new System.Drawing.Point(483, 47);
            this.fileFormatCombo.Name = "fileFormatCombo";
            this.fileFormatCombo.Size = new System.Drawing.Size(59, 21);
            this.fileFormatCombo.TabIndex = 5;
            this.fileFormatCombo.SelectedIndexChanged += new System.EventHandler(this.fileFormatCombo_SelectedIndexChanged);
            // 
            // exportFileTextBox
            // 
            this.exportFileTextBox.Location = new System.Drawing.Point(133, 47);
            this.exportFileTextBox.MaxLength = 250;
            this.exportFileTextBox.Name = "exportFileTextBox";
            this.exportFileTextBox.Size = new System.Drawing.Size(337, 20);
            this.exportFileTextBox.TabIndex = 4;
            this.exportFileTextBox.Leave += new System.EventHandler(this.exportFileTextBox_Leave);
            // 
            // exportFolderTextBox
            // 
            this.exportFolderTextBox.Location = new System.Drawing.Point(133, 19);
            this.exportFolderTextBox.Name = "exportFolderTextBox";
            this.exportFolderTextBox.Size = new System.Drawing.Size(359, 20);
            this.exportFolderTextBox.TabIndex = 2;
            this.exportFolderTextBox.Leave += new System.EventHandler(this.exportFolderTextBox_Leave);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(20, 50);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(85, 13);
            this.label2.TabIndex = 1;
            this.label2.Text = "Export file name:";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(20, 22);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(81, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Export to folder:";
            // 
            // button2
            // 
            this.button2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.button2.Location = new System.Drawing.Point(503, 18);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(39, 23);
            this.button2.TabIndex = 3;
            this.button2.Text = "...";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.PickExportFolderButton_Click);
            // 
            // withoutAttachedRadioButton
            // 
            this.withoutAttachedRadioButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.withoutAttachedRadioButton.AutoSize = true;
            this.withoutAttachedRadioButton.Checked = true;
            this.withoutAttachedRadioButton.Location = new System.Drawing.Point(20, 19);
            this.withoutAttachedRadioButton.Name = "withoutAttachedRadioButton";
            this.withoutAttachedRadioButton.Size = new System.Drawing.Size(241, 17);
            this.withoutAttachedRadioButton.TabIndex = 22;
            this.withoutAttachedRadioButton.TabStop = true;
            this.withoutAttachedRadioButton.Text = "Show entries WITHOUT attached documents";
            this.withoutAttachedRadioButton.UseVisualStyleBackColor = true;
            // 
            // withAttachedRadioButton
            // 
            this.withAttachedRadioButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.withAttachedRadioButton.AutoSize = true;
            this.withAttachedRadioButton.Location = new System.Drawing.Point(313, 19);
            this.withAttachedRadioButton.Name = "withAttachedRadioButton";
            this.withAttachedRadioButton.Size = new System.Drawing.Size(218, 17);
            this.withAttachedRadioButton.TabIndex = 23;
            this.withAttachedRadioButton.Text = "Show entries WITH attached documents";
            this.withAttachedRadioButton.UseVisualStyleBackColor = true;
            // 
            // filterGroupBox
            // 
            this.filterGroupBox.Controls.Add(this.withAttachedRadioButton);
            this.filterGroupBox.Controls.Add(this.withoutAttachedRadioButton);
            this.filterGroupBox.Location = new System.Drawing.Point(17, 404);
            this.filterGroupBox.Name = "filterGroupBox";
            this.filterGroupBox.Size = new System.Drawing.Size(547, 50);
            this.filterGroupBox.TabIndex = 24;
            this.filterGroupBox.TabStop = false;
            this.filterGroupBox.Text = "Filter";
            // 
            // QBReportPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.filterGroupBox);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.MinimumSize = new System.Drawing.Size(548, 280);
            this.Name = "QBReportPanel";
            this.Size = new System.Drawing.Size(580, 487);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.filterGroupBox.ResumeLayout(false);
            this.filterGroupBox.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion

        private PelvaVio.Client.Common.UI.Utilities.PersistentControl _serializier;
        public System.Windows.Forms.FolderBrowserDialog folderBrowserDialog;
        private System.Windows.Forms.Button selectUsersButton;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox selectedTransactionTypesTextBox;
        private System.Windows.Forms.DateTimePicker startDateTimePicker;
        private System.Windows.Forms.DateTimePicker endDateTimePicker;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox selectedListsTextBox;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.CheckBox hasEndDateTimeCheckBox;
        private System.Windows.Forms.CheckBox hasStartDateTimeCheckBox;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.TextBox exportFileTextBox;
        private System.Windows.Forms.TextBox exportFolderTextBox;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.RadioButton withoutAttachedRadioButton;
        private System.Windows.Forms.RadioButton withAttachedRadioButton;
        private System.Windows.Forms.ComboBox fileFormatCombo;
        private System.Windows.Forms.GroupBox filterGroupBox;
    }
}
