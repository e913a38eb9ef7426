using System.Windows.Forms;

namespace PelvaVio.Client.ClientImport.UI.GettingStarted.Controls
{
	partial class WizardStepItem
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
			this.panel1 = new System.Windows.Forms.Panel();
			this._groupImagePanel = new System.Windows.Forms.Panel();
			this._groupImage = new System.Windows.Forms.PictureBox();
			this._stepImagePanel = new System.Windows.Forms.Panel();
			this._stepImage = new System.Windows.Forms.PictureBox();
			this._labelPanel = new System.Windows.Forms.Panel();
			this._stepLabel = new System.Windows.Forms.Label();
			this._groupImagePanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._groupImage)).BeginInit();
			this._stepImagePanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._stepImage)).BeginInit();
			this._labelPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.Location = new System.Drawing.Point(26, -73);
			this.panel1.MaximumSize = new System.Drawing.Size(32, 47);
			this.panel1.MinimumSize = new System.Drawing.Size(32, 47);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(32, 47);
			this.panel1.TabIndex = 0;
			// 
			// _groupImagePanel
			// 
			this._groupImagePanel.Controls.Add(this._groupImage);
			this._groupImagePanel.Dock = System.Windows.Forms.DockStyle.Left;
			this._groupImagePanel.Location = new System.Drawing.Point(0, 0);
			this._groupImagePanel.MaximumSize = new System.Drawing.Size(36, 47);
			this._groupImagePanel.Name = "_groupImagePanel";
			this._groupImagePanel.Size = new System.Drawing.Size(36, 47);
			this._groupImagePanel.TabIndex = 1;
			// 
			// _groupImage
			// 
			this._groupImage.Dock = System.Windows.Forms.DockStyle.Fill;
			this._groupImage.Location = new System.Drawing.Point(0, 0);
			this._groupImage.MaximumSize = new System.Drawing.Size(0, 47);
			this._groupImage.MinimumSize = new System.Drawing.Size(0, 47);
			this._groupImage.Name = "_groupImage";
			this._groupImage.Size = new System.Drawing.Size(36, 47);
			this._groupImage.TabIndex = 0;
			this._groupImage.TabStop = false;
			// 
			// _stepImagePanel
			// 
			this._stepImagePanel.Controls.Add(this._stepImage);
			this._stepImagePanel.Dock = System.Windows.Forms.DockStyle.Left;
			this._stepImagePanel.Location = new System.Drawing.Point(36, 0);
			this._stepImagePanel.MaximumSize = new System.Drawing.Size(36, 47);
			this._stepImagePanel.MinimumSize = new System.Drawing.Size(36, 47);
			this._stepImagePanel.Name = "_stepImagePanel";
			this._stepImagePanel.Size = new System.Drawing.Size(36, 47);
			this._stepImagePanel.TabIndex = 2;
			// 
			// _stepImage
			// 
			this._stepImage.Dock = System.Windows.Forms.DockStyle.Fill;
			this._stepImage.Location = new System.Drawing.Point(0, 0);
			this._stepImage.MaximumSize = new System.Drawing.Size(0, 40);
			this._stepImage.MinimumSize = new System.Drawing.Size(0, 40);
			this._stepImage.Name = "_stepImage";
			this._stepImage.Size = new System.Drawing.Size(36, 40);
			this._stepImage.TabIndex = 0;
			this._stepImage.TabStop = false;
			// 
			// _labelPanel
			// 
			this._labelPanel.Controls.Add(this._stepLabel);
			this._labelPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this._labelPanel.Location = new System.Drawing.Point(72, 0);
			this._labelPanel.Name = "_labelPanel";
			this._labelPanel.Size = new System.Drawing.Size(128, 47);
			this._labelPanel.TabIndex = 3;
			// 
			// _stepLabel
			// 
			this._stepLabel.Dock = System.Windows.Forms.DockStyle.Fill;
			this._stepLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
			this._stepLabel.Location = new System.Drawing.Point(0, 0);
			this._stepLabel.Name = "_stepLabel";
			this._stepLabel.Size = new System.Drawing.Size(128, 47);
			this._stepLabel.TabIndex = 0;
			this._stepLabel.Text = "_stepLabel";
			this._stepLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// WizardStepItem
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.BackColor = System.Drawing.Color.Transparent;
			this.Controls.Add(this._labelPanel);
			this.Controls.Add(this._stepImagePanel);
			this.Controls.Add(this._groupImagePanel);
			this.Controls.Add(this.panel1);
			this.Margin = new System.Windows.Forms.Padding(0);
			this.MaximumSize = new System.Drawing.Size(200, 47);
			this.MinimumSize = new System.Drawing.Size(200, 47);
			this.Name = "WizardStepItem";
			this.Size = new System.Drawing.Size(200, 47);
			this._groupImagePanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this._groupImage)).EndInit();
			this._stepImagePanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this._stepImage)).EndInit();
			this._labelPanel.ResumeLayout(false);
			this.ResumeLayout(false);

		}



		#endregion

		private System.Windows.Forms.Panel panel1;
		private Panel _groupImagePanel;
		private Panel _stepImagePanel;
		private PictureBox _groupImage;
		private PictureBox _stepImage;
		private Panel _labelPanel;
		private Label _stepLabel;
	}
}
