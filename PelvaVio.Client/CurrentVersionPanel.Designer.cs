namespace PelvaVio
{
	partial class CurrentVersionPanel
	{
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		private void InitializeComponent()
		{
			this.updateTimeLabel = new PelvaVio.Client.Common.UI.Controls.FancyLabel();
			this.updateVersionLabel = new PelvaVio.Client.Common.UI.Controls.FancyLabel();
			this.versionLabel = new PelvaVio.Client.Common.UI.Controls.FancyLabel();
			this.headerLabel1 = new PelvaVio.Client.Common.UI.Controls.HeaderLabel();
			this.SuspendLayout();
			// 
			// updateTimeLabel
			// 
			this.updateTimeLabel.Location = new System.Drawing.Point(137, 45);
			this.updateTimeLabel.Name = "updateTimeLabel";
			this.updateTimeLabel.Size = new System.Drawing.Size(224, 17);
			this.updateTimeLabel.TabIndex = 3;
			this.updateTimeLabel.TabStop = false;
			this.updateTimeLabel.Text = "fancyLabel3";
			this.updateTimeLabel.TextAlign = System.Drawing.ContentAlignment.TopLeft;
			// 
			// updateVersionLabel
			// 
			this.updateVersionLabel.Location = new System.Drawing.Point(10, 45);
			this.updateVersionLabel.Name = "updateVersionLabel";
			this.updateVersionLabel.Size = new System.Drawing.Size(116, 14);
			this.updateVersionLabel.TabIndex = 2;
			this.updateVersionLabel.TabStop = false;
			this.updateVersionLabel.Text = "fancyLabel2";
			this.updateVersionLabel.TextAlign = System.Drawing.ContentAlignment.TopLeft;
			// 
			// versionLabel
			// 
			this.versionLabel.Location = new System.Drawing.Point(8, 30);
			this.versionLabel.Name = "versionLabel";
			this.versionLabel.Size = new System.Drawing.Size(53, 18);
			this.versionLabel.TabIndex = 1;
			this.versionLabel.TabStop = false;
			this.versionLabel.Text = "Version:";
			this.versionLabel.TextAlign = System.Drawing.ContentAlignment.TopLeft;
			// 
			// headerLabel1
			// 
			this.headerLabel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.headerLabel1.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.headerLabel1.ForeColor = System.Drawing.Color.FromArgb(51, 51, 153);
			this.headerLabel1.Location = new System.Drawing.Point(0, 0);
			this.headerLabel1.MaximumSize = new System.Drawing.Size(99999, 24);
			this.headerLabel1.MinimumSize = new System.Drawing.Size(5, 24);
			this.headerLabel1.Name = "headerLabel1";
			this.headerLabel1.Padding = new System.Windows.Forms.Padding(2);
			this.headerLabel1.Size = new System.Drawing.Size(396, 24);
			this.headerLabel1.TabIndex = 0;
			this.headerLabel1.TabStop = false;
			this.headerLabel1.Text = "Current Version";
			this.headerLabel1.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			// 
			// CurrentVersionPanel
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.updateTimeLabel);
			this.Controls.Add(this.updateVersionLabel);
			this.Controls.Add(this.versionLabel);
			this.Controls.Add(this.headerLabel1);
			this.Name = "CurrentVersionPanel";
			this.Size = new System.Drawing.Size(396, 78);
			this.ResumeLayout(false);
		}

		#endregion

		private PelvaVio.Client.Common.UI.Controls.HeaderLabel headerLabel1;
		private PelvaVio.Client.Common.UI.Controls.FancyLabel versionLabel;
		private PelvaVio.Client.Common.UI.Controls.FancyLabel updateVersionLabel;
		private PelvaVio.Client.Common.UI.Controls.FancyLabel updateTimeLabel;
	}
}
