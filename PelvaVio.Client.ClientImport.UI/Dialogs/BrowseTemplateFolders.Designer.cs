using PelvaVio.Client.Common.UI;
using PelvaVio.Client.Common.UI.Panels;

namespace PelvaVio.Client.ClientImport.UI.Dialogs
{
	partial class BrowseTemplateFolders
	{
		private System.ComponentModel.IContainer components;

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources =
				new System.ComponentModel.ComponentResourceManager(typeof(BrowseTemplateFolders));
			this._buttonPanel = new PelvaVio.Client.Common.UI.Panels.DialogFooter();
			this._tree = new System.Windows.Forms.TreeView();
			this.headerLabel1 = new PelvaVio.Client.Common.UI.Controls.HeaderLabel();
			this._thisTemplateOnly = new System.Windows.Forms.RadioButton();
			this._anyTemplate = new System.Windows.Forms.RadioButton();
			this.SuspendLayout();
			// 
			// _buttonPanel
			// 
			this._buttonPanel.BackColor = System.Drawing.Color.FromArgb(224, 224, 224);
			this._buttonPanel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("_buttonPanel.BackgroundImage")));
			this._buttonPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
			this._buttonPanel.Location = new System.Drawing.Point(0, 292);
			this._buttonPanel.MaximumSize = new System.Drawing.Size(32767, 40);
			this._buttonPanel.MinimumSize = new System.Drawing.Size(50, 40);
			this._buttonPanel.Name = "_buttonPanel";
			this._buttonPanel.Size = new System.Drawing.Size(451, 40);
			this._buttonPanel.TabIndex = 4;
			// 
			// _tree
			// 
			this._tree.Anchor = ((System.Windows.Forms.AnchorStyles) 
				(System.Windows.Forms.AnchorStyles.Top |
				System.Windows.Forms.AnchorStyles.Bottom | 
				System.Windows.Forms.AnchorStyles.Left | 
				System.Windows.Forms.AnchorStyles.Right));
			this._tree.HideSelection = false;
			this._tree.Location = new System.Drawing.Point(12, 42);
			this._tree.Name = "_tree";
			this._tree.Size = new System.Drawing.Size(427, 192);
			this._tree.TabIndex = 1;
			this._tree.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this._tree_AfterSelect);
			this._tree.DoubleClick += new System.EventHandler(this._tree_DoubleClick);
			// 
			// headerLabel1
			// 
			this.headerLabel1.Anchor = ((System.Windows.Forms.AnchorStyles) 
				(System.Windows.Forms.AnchorStyles.Top |
				System.Windows.Forms.AnchorStyles.Left | 
				System.Windows.Forms.AnchorStyles.Right));
			this.headerLabel1.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F,
				System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.headerLabel1.ForeColor = System.Drawing.Color.FromArgb(51, 51, 153);
			this.headerLabel1.Location = new System.Drawing.Point(12, 12);
			this.headerLabel1.MaximumSize = new System.Drawing.Size(99999, 24);
			this.headerLabel1.MinimumSize = new System.Drawing.Size(5, 24);
			this.headerLabel1.Name = "headerLabel1";
			this.headerLabel1.Padding = new System.Windows.Forms.Padding(2);
			this.headerLabel1.Size = new System.Drawing.Size(427, 24);
			this.headerLabel1.TabIndex = 0;
			this.headerLabel1.TabStop = false;
			this.headerLabel1.Text = "Select Destination Folder";
			this.headerLabel1.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			// 
			// _thisTemplateOnly
			// 
			this._thisTemplateOnly.Anchor = ((System.Windows.Forms.AnchorStyles) 
				(System.Windows.Forms.AnchorStyles.Bottom | 
				System.Windows.Forms.AnchorStyles.Left));
			this._thisTemplateOnly.AutoSize = true;
			this._thisTemplateOnly.Location = new System.Drawing.Point(12, 240);
			this._thisTemplateOnly.Name = "_thisTemplateOnly";
			this._thisTemplateOnly.Size = new System.Drawing.Size(147, 17);
			this._thisTemplateOnly.TabIndex = 2;
			this._thisTemplateOnly.Text = "Apply to this template &only";
			this._thisTemplateOnly.UseVisualStyleBackColor = true;
			// 
			// _anyTemplate
			// 
			this._anyTemplate.Anchor = ((System.Windows.Forms.AnchorStyles) 
				(System.Windows.Forms.AnchorStyles.Bottom | 
				System.Windows.Forms.AnchorStyles.Left));
			this._anyTemplate.AutoSize = true;
			this._anyTemplate.Checked = true;
			this._anyTemplate.Location = new System.Drawing.Point(12, 263);
			this._anyTemplate.Name = "_anyTemplate";
			this._anyTemplate.Size = new System.Drawing.Size(226, 17);
			this._anyTemplate.TabIndex = 3;
			this._anyTemplate.TabStop = true;
			this._anyTemplate.Text = "Apply to &any template containing this folder";
			this._anyTemplate.UseVisualStyleBackColor = true;
			// 
			// BrowseTemplateFolders
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.SystemColors.Window;
			this.ClientSize = new System.Drawing.Size(451, 332);
			this.Controls.Add(this._anyTemplate);
			this.Controls.Add(this._thisTemplateOnly);
			this.Controls.Add(this.headerLabel1);
			this.Controls.Add(this._tree);
			this.Controls.Add(this._buttonPanel);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "BrowseTemplateFolders";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Browse Template Folders";
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		private DialogFooter _buttonPanel;
		private System.Windows.Forms.TreeView _tree;
		private PelvaVio.Client.Common.UI.Controls.HeaderLabel headerLabel1;

		void _tree_DoubleClick(object sender, System.EventArgs e)
		{
			if (_tree.SelectedNode != null && _tree.SelectedNode.Parent != null)
			{
				AcceptButton.PerformClick();
			}
		}

		void _tree_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			((System.Windows.Forms.Button) AcceptButton).Enabled = (_tree.SelectedNode != null && _tree.SelectedNode.Parent != null);
		}
		System.Windows.Forms.RadioButton _thisTemplateOnly;
		System.Windows.Forms.RadioButton _anyTemplate;


		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}
