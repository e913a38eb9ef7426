namespace PelvaVio.Client.ClientImport.UI.GettingStarted.Panels
{
    partial class ViewAndCompareTemplates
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
            this._contentPanel = new System.Windows.Forms.Panel();
            this._centerPanel = new System.Windows.Forms.Panel();
            this._footerPanel = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this._iconFooter = new System.Windows.Forms.PictureBox();
            this.panel3 = new System.Windows.Forms.Panel();
            this._footerLabel = new PelvaVio.Client.ClientImport.UI.GettingStarted.Controls.SmoothLinkLabel();
            this._comparePanel = new System.Windows.Forms.Panel();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this._belnoRenTemplatePanel = new System.Windows.Forms.Panel();
            this._belnoRenTemplateGroupBox = new System.Windows.Forms.GroupBox();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this._employeeView = new System.Windows.Forms.TabPage();
            this._clientView = new System.Windows.Forms.TabPage();
            this._sourceTemplatePanel = new System.Windows.Forms.Panel();
            this._sourceTemplateGroupBox = new System.Windows.Forms.GroupBox();
            this._descPanel = new System.Windows.Forms.Panel();
            this._description = new PelvaVio.Client.ClientImport.UI.GettingStarted.Controls.SmoothLinkLabel();
            this._hdrPanel = new System.Windows.Forms.Panel();
            this._title = new System.Windows.Forms.Label();
            this._contentPanel.SuspendLayout();
            this._centerPanel.SuspendLayout();
            this._footerPanel.SuspendLayout();
            this.panel2.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._iconFooter)).BeginInit();
            this.panel3.SuspendLayout();
            this._comparePanel.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this._belnoRenTemplatePanel.SuspendLayout();
            this._belnoRenTemplateGroupBox.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this._sourceTemplatePanel.SuspendLayout();
            this._descPanel.SuspendLayout();
            this._hdrPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // _contentPanel
            // 
            this._contentPanel.Controls.Add(this._centerPanel);
            this._contentPanel.Controls.Add(this._descPanel);
            this._contentPanel.Controls.Add(this._hdrPanel);
            this._contentPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._contentPanel.Location = new System.Drawing.Point(0, 0);
            this._contentPanel.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this._contentPanel.Name = "_contentPanel";
            this._contentPanel.Padding = new System.Windows.Forms.Padding(7, 6, 7, 6);
            this._contentPanel.Size = new System.Drawing.Size(1448, 884);
            this._contentPanel.TabIndex = 0;
            // 
            // _centerPanel
            // 
            this._centerPanel.Controls.Add(this._footerPanel);
            this._centerPanel.Controls.Add(this._comparePanel);
            this._centerPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._centerPanel.Location = new System.Drawing.Point(7, 111);
            this._centerPanel.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this._centerPanel.Name = "_centerPanel";
            this._centerPanel.Size = new System.Drawing.Size(1434, 767);
            this._centerPanel.TabIndex = 6;
            // 
            // _footerPanel
            // 
            this._footerPanel.Controls.Add(this.panel2);
            this._footerPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this._footerPanel.Location = new System.Drawing.Point(0, 705);
            this._footerPanel.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this._footerPanel.MaximumSize = new System.Drawing.Size(0, 42);
            this._footerPanel.MinimumSize = new System.Drawing.Size(0, 62);
            this._footerPanel.Name = "_footerPanel";
            this._footerPanel.Padding = new System.Windows.Forms.Padding(8, 7, 8, 7);
            this._footerPanel.Size = new System.Drawing.Size(1434, 62);
            this._footerPanel.TabIndex = 1;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.tableLayoutPanel2);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(8, 7);
            this.panel2.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(1418, 48);
            this.panel2.TabIndex = 1;
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.ColumnCount = 2;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 33F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel2.Controls.Add(this._iconFooter, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.panel3, 1, 0);
            this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel2.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel2.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 1;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel2.Size = new System.Drawing.Size(1418, 48);
            this.tableLayoutPanel2.TabIndex = 0;
            // 
            // _iconFooter
            // 
            this._iconFooter.Dock = System.Windows.Forms.DockStyle.Fill;
            this._iconFooter.Location = new System.Drawing.Point(4, 4);
            this._iconFooter.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this._iconFooter.Name = "_iconFooter";
            this._iconFooter.Padding = new System.Windows.Forms.Padding(0, 5, 0, 0);
            this._iconFooter.Size = new System.Drawing.Size(25, 40);
            this._iconFooter.TabIndex = 0;
            this._iconFooter.TabStop = false;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this._footerLabel);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel3.Location = new System.Drawing.Point(37, 4);
            this.panel3.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(1377, 40);
            this.panel3.TabIndex = 1;
            // 
            // _footerLabel
            // 
            this._footerLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._footerLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this._footerLabel.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this._footerLabel.Location = new System.Drawing.Point(0, 0);
            this._footerLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this._footerLabel.Name = "_footerLabel";
            this._footerLabel.Size = new System.Drawing.Size(1377, 40);
            this._footerLabel.TabIndex = 4;
            this._footerLabel.Text = "Clicking Save below will create your folder template in BelnoRen. You can modify its settings and template structure via the BelnoRen Portal.";
            this._footerLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _comparePanel
            // 
            this._comparePanel.Controls.Add(this.tableLayoutPanel1);
            this._comparePanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._comparePanel.Location = new System.Drawing.Point(0, 0);
            this._comparePanel.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this._comparePanel.Name = "_comparePanel";
            this._comparePanel.Padding = new System.Windows.Forms.Padding(0, 0, 0, 60);
            this._comparePanel.Size = new System.Drawing.Size(1434, 767);
            this._comparePanel.TabIndex = 0;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.Controls.Add(this._belnoRenTemplatePanel, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this._sourceTemplatePanel, 0, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(1434, 707);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // _belnoRenTemplatePanel
            // 
            this._belnoRenTemplatePanel.Controls.Add(this._belnoRenTemplateGroupBox);
            this._belnoRenTemplatePanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._belnoRenTemplatePanel.Location = new System.Drawing.Point(721, 4);
            this._belnoRenTemplatePanel.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this._belnoRenTemplatePanel.Name = "_belnoRenTemplatePanel";
            this._belnoRenTemplatePanel.Padding = new System.Windows.Forms.Padding(8, 7, 8, 7);
            this._belnoRenTemplatePanel.Size = new System.Drawing.Size(709, 699);
            this._belnoRenTemplatePanel.TabIndex = 1;
            // 
            // _belnoRenTemplateGroupBox
            // 
            this._belnoRenTemplateGroupBox.Controls.Add(this.tabControl1);
            this._belnoRenTemplateGroupBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this._belnoRenTemplateGroupBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this._belnoRenTemplateGroupBox.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(153)))));
            this._belnoRenTemplateGroupBox.Location = new System.Drawing.Point(8, 7);
            this._belnoRenTemplateGroupBox.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this._belnoRenTemplateGroupBox.Name = "_belnoRenTemplateGroupBox";
            this._belnoRenTemplateGroupBox.Padding = new System.Windows.Forms.Padding(11, 10, 11, 10);
            this._belnoRenTemplateGroupBox.Size = new System.Drawing.Size(693, 685);
            this._belnoRenTemplateGroupBox.TabIndex = 1;
            this._belnoRenTemplateGroupBox.TabStop = false;
            this._belnoRenTemplateGroupBox.Text = "_belnoRenTemplateGroupBox";
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this._employeeView);
            this.tabControl1.Controls.Add(this._clientView);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.tabControl1.Location = new System.Drawing.Point(11, 26);
            this.tabControl1.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(671, 649);
            this.tabControl1.TabIndex = 0;
            // 
            // _employeeView
            // 
            this._employeeView.Location = new System.Drawing.Point(4, 22);
            this._employeeView.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this._employeeView.Name = "_employeeView";
            this._employeeView.Padding = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this._employeeView.Size = new System.Drawing.Size(663, 623);
            this._employeeView.TabIndex = 0;
            this._employeeView.Text = "Employee View";
            this._employeeView.UseVisualStyleBackColor = true;
            // 
            // _clientView
            // 
            this._clientView.Location = new System.Drawing.Point(4, 22);
            this._clientView.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this._clientView.Name = "_clientView";
            this._clientView.Padding = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this._clientView.Size = new System.Drawing.Size(664, 640);
            this._clientView.TabIndex = 1;
            this._clientView.Text = "Client View";
            this._clientView.UseVisualStyleBackColor = true;
            // 
            // _sourceTemplatePanel
            // 
            this._sourceTemplatePanel.Controls.Add(this._sourceTemplateGroupBox);
            this._sourceTemplatePanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._sourceTemplatePanel.Location = new System.Drawing.Point(4, 4);
            this._sourceTemplatePanel.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this._sourceTemplatePanel.Name = "_sourceTemplatePanel";
            this._sourceTemplatePanel.Padding = new System.Windows.Forms.Padding(8, 7, 8, 7);
            this._sourceTemplatePanel.Size = new System.Drawing.Size(709, 699);
            this._sourceTemplatePanel.TabIndex = 0;
            // 
            // _sourceTemplateGroupBox
            // 
            this._sourceTemplateGroupBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this._sourceTemplateGroupBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this._sourceTemplateGroupBox.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(153)))));
            this._sourceTemplateGroupBox.Location = new System.Drawing.Point(8, 7);
            this._sourceTemplateGroupBox.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this._sourceTemplateGroupBox.Name = "_sourceTemplateGroupBox";
            this._sourceTemplateGroupBox.Padding = new System.Windows.Forms.Padding(11, 37, 11, 10);
            this._sourceTemplateGroupBox.Size = new System.Drawing.Size(693, 685);
            this._sourceTemplateGroupBox.TabIndex = 0;
            this._sourceTemplateGroupBox.TabStop = false;
            this._sourceTemplateGroupBox.Text = "_sourceTemplateGroupBox";
            // 
            // _descPanel
            // 
            this._descPanel.Controls.Add(this._description);
            this._descPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this._descPanel.Location = new System.Drawing.Point(7, 37);
            this._descPanel.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this._descPanel.MinimumSize = new System.Drawing.Size(0, 74);
            this._descPanel.Name = "_descPanel";
            this._descPanel.Size = new System.Drawing.Size(1434, 74);
            this._descPanel.TabIndex = 5;
            // 
            // _description
            // 
            this._description.Dock = System.Windows.Forms.DockStyle.Fill;
            this._description.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this._description.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this._description.Location = new System.Drawing.Point(0, 0);
            this._description.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this._description.Name = "_description";
            this._description.Padding = new System.Windows.Forms.Padding(3, 4, 0, 0);
            this._description.Size = new System.Drawing.Size(1434, 74);
            this._description.TabIndex = 3;
            this._description.Text = "_description";
            // 
            // _hdrPanel
            // 
            this._hdrPanel.Controls.Add(this._title);
            this._hdrPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this._hdrPanel.Location = new System.Drawing.Point(7, 6);
            this._hdrPanel.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this._hdrPanel.MaximumSize = new System.Drawing.Size(0, 31);
            this._hdrPanel.MinimumSize = new System.Drawing.Size(0, 31);
            this._hdrPanel.Name = "_hdrPanel";
            this._hdrPanel.Size = new System.Drawing.Size(1434, 31);
            this._hdrPanel.TabIndex = 4;
            // 
            // _title
            // 
            this._title.Dock = System.Windows.Forms.DockStyle.Fill;
            this._title.Font = new System.Drawing.Font("Microsoft Sans Serif", 16F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this._title.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(153)))));
            this._title.Location = new System.Drawing.Point(0, 0);
            this._title.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this._title.Name = "_title";
            this._title.Size = new System.Drawing.Size(1434, 31);
            this._title.TabIndex = 0;
            this._title.Text = "_title";
            // 
            // ViewAndCompareTemplates
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._contentPanel);
            this.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.Name = "ViewAndCompareTemplates";
            this.Size = new System.Drawing.Size(1448, 884);
            this._contentPanel.ResumeLayout(false);
            this._centerPanel.ResumeLayout(false);
            this._footerPanel.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.tableLayoutPanel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._iconFooter)).EndInit();
            this.panel3.ResumeLayout(false);
            this._comparePanel.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this._belnoRenTemplatePanel.ResumeLayout(false);
            this._belnoRenTemplateGroupBox.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            this._sourceTemplatePanel.ResumeLayout(false);
            this._descPanel.ResumeLayout(false);
            this._hdrPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel _contentPanel;
        private System.Windows.Forms.Panel _hdrPanel;
        private System.Windows.Forms.Label _title;
        private System.Windows.Forms.Panel _footerPanel;
        private System.Windows.Forms.Panel _centerPanel;
        private System.Windows.Forms.Panel _comparePanel;
        private System.Windows.Forms.Panel _descPanel;
        private PelvaVio.Client.ClientImport.UI.GettingStarted.Controls.SmoothLinkLabel _description;
        private System.Windows.Forms.Panel panel3;
        private PelvaVio.Client.ClientImport.UI.GettingStarted.Controls.SmoothLinkLabel _footerLabel;
        private System.Windows.Forms.Panel _sourceTemplatePanel;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.PictureBox _iconFooter;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Panel _belnoRenTemplatePanel;
        private System.Windows.Forms.Panel panel2;

        private System.Windows.Forms.GroupBox _belnoRenTemplateGroupBox;
        private System.Windows.Forms.GroupBox _sourceTemplateGroupBox;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage _employeeView;
        private System.Windows.Forms.TabPage _clientView;
    }
}
