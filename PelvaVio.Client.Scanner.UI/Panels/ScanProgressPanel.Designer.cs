namespace PelvaVio.Client.Scanner.UI.Panels
{
	partial class ScanProgressPanel
	{
		private System.ComponentModel.IContainer components;

		private PelvaVio.Client.Common.UI.Controls.HeaderLabel _headerLabel;
		private System.Windows.Forms.ProgressBar _progress;
		private System.Windows.Forms.Label _label;
		private System.Windows.Forms.Panel _lastImage;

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
			this._headerLabel = new PelvaVio.Client.Common.UI.Controls.HeaderLabel();
			this._progress = new System.Windows.Forms.ProgressBar();
			this._label = new System.Windows.Forms.Label();
			this._lastImage = new System.Windows.Forms.Panel();
			this.SuspendLayout();
			// 
			// _headerLabel
			// 
			this._headerLabel.BackColor = System.Drawing.Color.Transparent;
			this._headerLabel.Dock = System.Windows.Forms.DockStyle.Top;
			this._headerLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this._headerLabel.ForeColor = System.Drawing.Color.FromArgb(51, 51, 153);
			this._headerLabel.Location = new System.Drawing.Point(0, 0);
			this._headerLabel.MaximumSize = new System.Drawing.Size(99999, 24);
			this._headerLabel.MinimumSize = new System.Drawing.Size(5, 24);
			this._headerLabel.Name = "_headerLabel";
			this._headerLabel.Padding = new System.Windows.Forms.Padding(2);
			this._headerLabel.Size = new System.Drawing.Size(280, 24);
			this._headerLabel.TabIndex = 0;
			this._headerLabel.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			// 
			// _progress
			// 
			this._progress.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right)));
			this._progress.Location = new System.Drawing.Point(10, 92);
			this._progress.Name = "_progress";
			this._progress.Size = new System.Drawing.Size(260, 16);
			this._progress.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
			this._progress.TabIndex = 2;
			// 
			// _label
			// 
			this._label.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right)));
			this._label.BackColor = System.Drawing.Color.Transparent;
			this._label.Location = new System.Drawing.Point(10, 27);
			this._label.Name = "_label";
			this._label.Size = new System.Drawing.Size(260, 62);
			this._label.TabIndex = 3;
			this._label.Text = "Initializing...";
			this._label.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			// 
			// _lastImage
			// 
			this._lastImage.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
				| System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right)));
			this._lastImage.BackColor = System.Drawing.Color.Transparent;
			this._lastImage.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
			this._lastImage.Location = new System.Drawing.Point(10, 119);
			this._lastImage.Name = "_lastImage";
			this._lastImage.Size = new System.Drawing.Size(260, 150);
			this._lastImage.TabIndex = 4;
			// 
			// ScanProgressPanel
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this._lastImage);
			this.Controls.Add(this._progress);
			this.Controls.Add(this._label);
			this.Controls.Add(this._headerLabel);
			this.Name = "ScanProgressPanel";
			this.Size = new System.Drawing.Size(280, 280);
			this.ResumeLayout(false);
		}

		#endregion
	}
}
