using PelvaVio.Client.ClientImport.UI.GettingStarted.Controls;

namespace PelvaVio.Client.ClientImport.UI.GettingStarted.Panels {
    partial class CreateTaxEngagementsPanel {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            _contentPanel = new System.Windows.Forms.Panel();
            _userPanel = new System.Windows.Forms.Panel();
            _treeviewPanel = new System.Windows.Forms.Panel();
            _treeviewGroupbox = new System.Windows.Forms.GroupBox();
            _previewTreeviewPanel = new System.Windows.Forms.Panel();
            _dropdownPanel = new System.Windows.Forms.Panel();
            _yearGroupbox = new System.Windows.Forms.GroupBox();
            _yearSelectPanel = new System.Windows.Forms.Panel();
            _taxYear = new System.Windows.Forms.ComboBox();
            _yesrDescPanel = new System.Windows.Forms.Panel();
            _taxYearDesc = new SmoothLinkLabel();
            _descPanel = new System.Windows.Forms.Panel();
            _description = new SmoothLinkLabel();
            _hdrPanel = new System.Windows.Forms.Panel();
            _title = new System.Windows.Forms.Label();
            _contentPanel.SuspendLayout();
            _userPanel.SuspendLayout();
            _treeviewPanel.SuspendLayout();
            _treeviewGroupbox.SuspendLayout();
            _dropdownPanel.SuspendLayout();
            _yearGroupbox.SuspendLayout();
            _yearSelectPanel.SuspendLayout();
            _yesrDescPanel.SuspendLayout();
            _descPanel.SuspendLayout();
            _hdrPanel.SuspendLayout();
            SuspendLayout();
            // 
            // _contentPanel
            // 
            _contentPanel.Controls.Add(_userPanel);
            _contentPanel.Controls.Add(_descPanel);
            _contentPanel.Controls.Add(_hdrPanel);
            _contentPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            _contentPanel.Location = new System.Drawing.Point(0, 0);
            _contentPanel.Name = "_contentPanel";
            _contentPanel.Padding = new System.Windows.Forms.Padding(5);
            _contentPanel.Size = new System.Drawing.Size(794, 400);
            _contentPanel.TabIndex = 0;
            // 
            // _userPanel
            // 
            _userPanel.Controls.Add(_treeviewPanel);
            _userPanel.Controls.Add(_dropdownPanel);
            _userPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            _userPanel.Location = new System.Drawing.Point(5, 80);
            _userPanel.Name = "_userPanel";
            _userPanel.Padding = new System.Windows.Forms.Padding(0, 10, 0, 0);
            _userPanel.Size = new System.Drawing.Size(784, 315);
            _userPanel.TabIndex = 2;
            // 
            // _treeviewPanel
            // 
            _treeviewPanel.Controls.Add(_treeviewGroupbox);
            _treeviewPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            _treeviewPanel.Location = new System.Drawing.Point(0, 10);
            _treeviewPanel.Name = "_treeviewPanel";
            _treeviewPanel.Size = new System.Drawing.Size(784, 205);
            _treeviewPanel.TabIndex = 1;
            // 
            // _treeviewGroupbox
            // 
            _treeviewGroupbox.Controls.Add(_previewTreeviewPanel);
            _treeviewGroupbox.Dock = System.Windows.Forms.DockStyle.Fill;
            _treeviewGroupbox.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            _treeviewGroupbox.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(153)))));
            _treeviewGroupbox.Location = new System.Drawing.Point(0, 0);
            _treeviewGroupbox.Name = "_treeviewGroupbox";
            _treeviewGroupbox.Padding = new System.Windows.Forms.Padding(6);
            _treeviewGroupbox.Size = new System.Drawing.Size(784, 205);
            _treeviewGroupbox.TabIndex = 0;
            _treeviewGroupbox.TabStop = false;
            _treeviewGroupbox.Text = "_treeviewGroupbox";
            // 
            // _previewTreeviewPanel
            // 
            _previewTreeviewPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            _previewTreeviewPanel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            _previewTreeviewPanel.ForeColor = System.Drawing.Color.Black;
            _previewTreeviewPanel.Location = new System.Drawing.Point(6, 22);
            _previewTreeviewPanel.Name = "_previewTreeviewPanel";
            _previewTreeviewPanel.Size = new System.Drawing.Size(772, 177);
            _previewTreeviewPanel.TabIndex = 1;
            // 
            // _dropdownPanel
            // 
            _dropdownPanel.Controls.Add(_yearGroupbox);
            _dropdownPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            _dropdownPanel.Location = new System.Drawing.Point(0, 215);
            _dropdownPanel.Name = "_dropdownPanel";
            _dropdownPanel.Padding = new System.Windows.Forms.Padding(0, 5, 0, 0);
            _dropdownPanel.Size = new System.Drawing.Size(784, 100);
            _dropdownPanel.TabIndex = 0;
            // 
            // _yearGroupbox
            // 
            _yearGroupbox.Controls.Add(_yearSelectPanel);
            _yearGroupbox.Controls.Add(_yesrDescPanel);
            _yearGroupbox.Dock = System.Windows.Forms.DockStyle.Fill;
            _yearGroupbox.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            _yearGroupbox.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(153)))));
            _yearGroupbox.Location = new System.Drawing.Point(0, 5);
            _yearGroupbox.Name = "_yearGroupbox";
            _yearGroupbox.Padding = new System.Windows.Forms.Padding(6);
            _yearGroupbox.Size = new System.Drawing.Size(784, 95);
            _yearGroupbox.TabIndex = 1;
            _yearGroupbox.TabStop = false;
            _yearGroupbox.Text = "_yearGroupbox";
            // 
            // _yearSelectPanel
            // 
            _yearSelectPanel.Controls.Add(_taxYear);
            _yearSelectPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            _yearSelectPanel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            _yearSelectPanel.ForeColor = System.Drawing.Color.Black;
            _yearSelectPanel.Location = new System.Drawing.Point(6, 62);
            _yearSelectPanel.Name = "_yearSelectPanel";
            _yearSelectPanel.Size = new System.Drawing.Size(772, 27);
            _yearSelectPanel.TabIndex = 2;
            // 
            // _taxYear
            // 
            _taxYear.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            _taxYear.ForeColor = System.Drawing.Color.Black;
            _taxYear.FormattingEnabled = true;
            _taxYear.Location = new System.Drawing.Point(4, 0);
            _taxYear.MaximumSize = new System.Drawing.Size(250, 0);
            _taxYear.MinimumSize = new System.Drawing.Size(250, 0);
            _taxYear.Name = "_taxYear";
            _taxYear.Size = new System.Drawing.Size(250, 21);
            _taxYear.TabIndex = 0;
            // 
            // _yesrDescPanel
            // 
            _yesrDescPanel.Controls.Add(_taxYearDesc);
            _yesrDescPanel.Dock = System.Windows.Forms.DockStyle.Top;
            _yesrDescPanel.Location = new System.Drawing.Point(6, 22);
            _yesrDescPanel.MaximumSize = new System.Drawing.Size(0, 40);
            _yesrDescPanel.MinimumSize = new System.Drawing.Size(0, 40);
            _yesrDescPanel.Name = "_yesrDescPanel";
            _yesrDescPanel.Size = new System.Drawing.Size(772, 40);
            _yesrDescPanel.TabIndex = 1;
            // 
            // _taxYearDesc
            // 
            _taxYearDesc.Dock = System.Windows.Forms.DockStyle.Fill;
            _taxYearDesc.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            _taxYearDesc.ForeColor = System.Drawing.Color.Black;
            _taxYearDesc.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            _taxYearDesc.Location = new System.Drawing.Point(0, 0);
            _taxYearDesc.Name = "_taxYearDesc";
            _taxYearDesc.Padding = new System.Windows.Forms.Padding(0, 3, 0, 0);
            _taxYearDesc.Size = new System.Drawing.Size(772, 40);
            _taxYearDesc.TabIndex = 5;
            _taxYearDesc.Text = "_taxYearDesc";
            // 
            // _descPanel
            // 
            _descPanel.Controls.Add(_description);
            _descPanel.Dock = System.Windows.Forms.DockStyle.Top;
            _descPanel.Location = new System.Drawing.Point(5, 30);
            _descPanel.MinimumSize = new System.Drawing.Size(0, 50);
            _descPanel.Name = "_descPanel";
            _descPanel.Size = new System.Drawing.Size(784, 50);
            _descPanel.TabIndex = 1;
            // 
            // _description
            // 
            _description.Dock = System.Windows.Forms.DockStyle.Fill;
            _description.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            _description.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            _description.Location = new System.Drawing.Point(0, 0);
            _description.Name = "_description";
            _description.Padding = new System.Windows.Forms.Padding(0, 3, 0, 0);
            _description.Size = new System.Drawing.Size(784, 50);
            _description.TabIndex = 3;
            _description.Text = "_description";
            // 
            // _hdrPanel
            // 
            _hdrPanel.Controls.Add(_title);
            _hdrPanel.Dock = System.Windows.Forms.DockStyle.Top;
            _hdrPanel.Location = new System.Drawing.Point(5, 5);
            _hdrPanel.MaximumSize = new System.Drawing.Size(0, 25);
            _hdrPanel.MinimumSize = new System.Drawing.Size(0, 25);
            _hdrPanel.Name = "_hdrPanel";
            _hdrPanel.Size = new System.Drawing.Size(784, 25);
            _hdrPanel.TabIndex = 0;
            // 
            // _title
            // 
            _title.Dock = System.Windows.Forms.DockStyle.Fill;
            _title.Font = new System.Drawing.Font("Microsoft Sans Serif", 16F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            _title.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(153)))));
            _title.Location = new System.Drawing.Point(0, 0);
            _title.Name = "_title";
            _title.Size = new System.Drawing.Size(784, 25);
            _title.TabIndex = 0;
            _title.Text = "_title";
            // 
            // CreateTaxEngagementsPanel
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(_contentPanel);
            Name = "CreateTaxEngagementsPanel";
            Size = new System.Drawing.Size(794, 400);
            _contentPanel.ResumeLayout(false);
            _userPanel.ResumeLayout(false);
            _treeviewPanel.ResumeLayout(false);
            _treeviewGroupbox.ResumeLayout(false);
            _dropdownPanel.ResumeLayout(false);
            _yearGroupbox.ResumeLayout(false);
            _yearSelectPanel.ResumeLayout(false);
            _yesrDescPanel.ResumeLayout(false);
            _descPanel.ResumeLayout(false);
            _hdrPanel.ResumeLayout(false);
            ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Panel _contentPanel;
        private System.Windows.Forms.Panel _hdrPanel;
        private System.Windows.Forms.Label _title;
        private System.Windows.Forms.Panel _descPanel;
        private SmoothLinkLabel _description;
        private System.Windows.Forms.Panel _userPanel;
        private System.Windows.Forms.Panel _dropdownPanel;
        private System.Windows.Forms.Panel _treeviewPanel;
        private System.Windows.Forms.GroupBox _treeviewGroupbox;
        private System.Windows.Forms.GroupBox _yearGroupbox;
        private System.Windows.Forms.Panel _previewTreeviewPanel;
        private System.Windows.Forms.Panel _yesrDescPanel;
        private System.Windows.Forms.Panel _yearSelectPanel;
        private System.Windows.Forms.ComboBox _taxYear;
        private SmoothLinkLabel _taxYearDesc;
    }
}
