/*
 * Shows the running version string under a "Current Version" header. When an update record matches
 * that version, it also shows the record's release date in long date form.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using PelvaVio.Client.Common.UI.Controls;
using PelvaVio.Core.Version;
using PelvaVio.Client.BusinessObjects;

namespace PelvaVio
{
	public class CurrentVersionPanel : UserControl
	{
		private HeaderLabel headerLabel1;
		private FancyLabel versionLabel;
		private FancyLabel updateVersionLabel;
		private FancyLabel updateTimeLabel;
		private IContainer components = null;

		public CurrentVersionPanel()
		{
			InitializeComponent();

			CurrentVersion current = new CurrentVersion();
			updateVersionLabel.Text = current.Version;
			updateTimeLabel.Text = DateTime.Now.ToLongDateString();

			Update update = null;
			// The date label starts as today's date, but it is then either replaced by the matched
			// release date or hidden, so today's date is never left showing.
			if (PelvaVio.Client.BusinessObjects.Update.TryGet(current, out update))
				updateTimeLabel.Text = update.ReleaseDate.ToLongDateString();
			else
				updateTimeLabel.Visible = false;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.updateTimeLabel = new FancyLabel();
			this.updateVersionLabel = new FancyLabel();
			this.versionLabel = new FancyLabel();
			this.headerLabel1 = new HeaderLabel();
			this.SuspendLayout();
			// 
			// updateTimeLabel
			// 
			this.updateTimeLabel.Location = new Point(137, 45);
			this.updateTimeLabel.Name = "updateTimeLabel";
			this.updateTimeLabel.Size = new Size(224, 17);
			this.updateTimeLabel.TabIndex = 3;
			this.updateTimeLabel.TabStop = false;
			this.updateTimeLabel.Text = "fancyLabel3";
			this.updateTimeLabel.TextAlign = ContentAlignment.TopLeft;
			// 
			// updateVersionLabel
			// 
			this.updateVersionLabel.Location = new Point(10, 45);
			this.updateVersionLabel.Name = "updateVersionLabel";
			this.updateVersionLabel.Size = new Size(116, 14);
			this.updateVersionLabel.TabIndex = 2;
			this.updateVersionLabel.TabStop = false;
			this.updateVersionLabel.Text = "fancyLabel2";
			this.updateVersionLabel.TextAlign = ContentAlignment.TopLeft;
			// 
			// versionLabel
			// 
			this.versionLabel.Location = new Point(8, 30);
			this.versionLabel.Name = "versionLabel";
			this.versionLabel.Size = new Size(53, 18);
			this.versionLabel.TabIndex = 1;
			this.versionLabel.TabStop = false;
			this.versionLabel.Text = "Version:";
			this.versionLabel.TextAlign = ContentAlignment.TopLeft;
			// 
			// headerLabel1
			// 
			this.headerLabel1.Dock = DockStyle.Top;
			this.headerLabel1.Font = new Font("Microsoft Sans Serif", 14F, FontStyle.Regular, GraphicsUnit.Pixel);
			this.headerLabel1.ForeColor = Color.FromArgb(51, 51, 153);
			this.headerLabel1.Location = new Point(0, 0);
			this.headerLabel1.MaximumSize = new Size(99999, 24);
			this.headerLabel1.MinimumSize = new Size(5, 24);
			this.headerLabel1.Name = "headerLabel1";
			this.headerLabel1.Padding = new Padding(2);
			this.headerLabel1.Size = new Size(396, 24);
			this.headerLabel1.TabIndex = 0;
			this.headerLabel1.TabStop = false;
			this.headerLabel1.Text = "Current Version";
			this.headerLabel1.TextAlign = ContentAlignment.BottomLeft;
			// 
			// CurrentVersionPanel
			// 
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Controls.Add(this.updateTimeLabel);
			this.Controls.Add(this.updateVersionLabel);
			this.Controls.Add(this.versionLabel);
			this.Controls.Add(this.headerLabel1);
			this.Name = "CurrentVersionPanel";
			this.Size = new Size(396, 78);
			this.ResumeLayout(false);
		}
	}
}
