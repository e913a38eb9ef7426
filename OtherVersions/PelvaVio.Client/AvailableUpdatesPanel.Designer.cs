using System;
using System.Windows.Forms;

using PelvaVio.Client.Common.UI.Controls;

namespace PelvaVio
{
    partial class AvailableUpdatesPanel
    {
        private HeaderLabel headerLabel1;
        private Panel noUpdatesPanel;
        private Panel updatesPanel;
        private FancyLabel fancyLabel1;
        private RadioButton remindMeNowButton;
        private RadioButton installNowButton;
        private FancyLabel updateTimeLabel;
        private FancyLabel updateVersionLabel;
        private FancyLabel versionLabel;
        private Label daysLabel;
        private NumericUpDown remindInDays;
        private LinkLabel linkLabel1;
        private Label closeLabel;

        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.noUpdatesPanel = new System.Windows.Forms.Panel();
            this.fancyLabel1 = new PelvaVio.Client.Common.UI.Controls.FancyLabel();
            this.updatesPanel = new System.Windows.Forms.Panel();
            this.linkLabel1 = new System.Windows.Forms.LinkLabel();
            this.closeLabel = new System.Windows.Forms.Label();
            this.daysLabel = new System.Windows.Forms.Label();
            this.remindInDays = new System.Windows.Forms.NumericUpDown();
            this.remindMeNowButton = new System.Windows.Forms.RadioButton();
            this.installNowButton = new System.Windows.Forms.RadioButton();
            this.updateTimeLabel = new PelvaVio.Client.Common.UI.Controls.FancyLabel();
            this.updateVersionLabel = new PelvaVio.Client.Common.UI.Controls.FancyLabel();
            this.versionLabel = new PelvaVio.Client.Common.UI.Controls.FancyLabel();
            this.headerLabel1 = new PelvaVio.Client.Common.UI.Controls.HeaderLabel();
            this.noUpdatesPanel.SuspendLayout();
            this.updatesPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.remindInDays)).BeginInit();
            this.SuspendLayout();
            // 
            // noUpdatesPanel
            // 
            this.noUpdatesPanel.Controls.Add(this.fancyLabel1);
            this.noUpdatesPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.noUpdatesPanel.Location = new System.Drawing.Point(0, 24);
            this.noUpdatesPanel.Name = "noUpdatesPanel";
            this.noUpdatesPanel.Size = new System.Drawing.Size(437, 48);
            this.noUpdatesPanel.TabIndex = 1;
            // 
            // fancyLabel1
            // 
            this.fancyLabel1.Location = new System.Drawing.Point(9, 16);
            this.fancyLabel1.Name = "fancyLabel1";
            this.fancyLabel1.Size = new System.Drawing.Size(226, 26);
            this.fancyLabel1.TabIndex = 0;
            this.fancyLabel1.TabStop = false;
            this.fancyLabel1.Text = "You are currently running the latest version.";
            this.fancyLabel1.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // updatesPanel
            // 
            this.updatesPanel.Controls.Add(this.linkLabel1);
            this.updatesPanel.Controls.Add(this.closeLabel);
            this.updatesPanel.Controls.Add(this.daysLabel);
            this.updatesPanel.Controls.Add(this.remindInDays);
            this.updatesPanel.Controls.Add(this.remindMeNowButton);
            this.updatesPanel.Controls.Add(this.installNowButton);
            this.updatesPanel.Controls.Add(this.updateTimeLabel);
            this.updatesPanel.Controls.Add(this.updateVersionLabel);
            this.updatesPanel.Controls.Add(this.versionLabel);
            this.updatesPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.updatesPanel.Location = new System.Drawing.Point(0, 72);
            this.updatesPanel.Name = "updatesPanel";
            this.updatesPanel.Size = new System.Drawing.Size(437, 138);
            this.updatesPanel.TabIndex = 2;
            // 
            // linkLabel1
            // 
            this.linkLabel1.AutoSize = true;
            this.linkLabel1.Location = new System.Drawing.Point(357, 25);
            this.linkLabel1.Name = "linkLabel1";
            this.linkLabel1.Size = new System.Drawing.Size(77, 13);
            this.linkLabel1.TabIndex = 12;
            this.linkLabel1.Visible = false;
            this.linkLabel1.TabStop = true;
            this.linkLabel1.Text = "Release Notes";
            this.linkLabel1.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);
            // 
            // closeLabel
            // 
            this.closeLabel.AutoSize = true;
            this.closeLabel.Location = new System.Drawing.Point(3, 105);
            this.closeLabel.Name = "closeLabel";
            this.closeLabel.Size = new System.Drawing.Size(259, 13);
            this.closeLabel.TabIndex = 11;
            this.closeLabel.Text = "This window will close during the installation process. ";
            // 
            // daysLabel
            // 
            this.daysLabel.AutoSize = true;
            this.daysLabel.Location = new System.Drawing.Point(148, 82);
            this.daysLabel.Name = "daysLabel";
            this.daysLabel.Size = new System.Drawing.Size(32, 13);
            this.daysLabel.TabIndex = 10;
            this.daysLabel.Text = "days.";
            // 
            // remindInDays
            // 
            this.remindInDays.Location = new System.Drawing.Point(102, 75);
            this.remindInDays.Maximum = new decimal(new int[] {
            999,
            0,
            0,
            0});
            this.remindInDays.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.remindInDays.Name = "remindInDays";
            this.remindInDays.Size = new System.Drawing.Size(40, 20);
            this.remindInDays.TabIndex = 9;
            this.remindInDays.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // remindMeNowButton
            // 
            this.remindMeNowButton.AutoSize = true;
            this.remindMeNowButton.Location = new System.Drawing.Point(9, 78);
            this.remindMeNowButton.Name = "remindMeNowButton";
            this.remindMeNowButton.Size = new System.Drawing.Size(92, 17);
            this.remindMeNowButton.TabIndex = 8;
            this.remindMeNowButton.TabStop = true;
            this.remindMeNowButton.Text = "&Remind me in ";
            this.remindMeNowButton.UseVisualStyleBackColor = true;
            this.remindMeNowButton.CheckedChanged += new System.EventHandler(this.remindMeNowButton_CheckedChanged);
            // 
            // installNowButton
            // 
            this.installNowButton.AutoSize = true;
            this.installNowButton.Location = new System.Drawing.Point(9, 53);
            this.installNowButton.Name = "installNowButton";
            this.installNowButton.Size = new System.Drawing.Size(77, 17);
            this.installNowButton.TabIndex = 7;
            this.installNowButton.TabStop = true;
            this.installNowButton.Text = "&Install Now";
            this.installNowButton.UseVisualStyleBackColor = true;
            this.installNowButton.CheckedChanged += new System.EventHandler(this.installNowButton_CheckedChanged);
            // 
            // updateTimeLabel
            // 
            this.updateTimeLabel.Location = new System.Drawing.Point(138, 25);
            this.updateTimeLabel.Name = "updateTimeLabel";
            this.updateTimeLabel.Size = new System.Drawing.Size(195, 17);
            this.updateTimeLabel.TabIndex = 6;
            this.updateTimeLabel.TabStop = false;
            this.updateTimeLabel.Text = "fancyLabel3";
            this.updateTimeLabel.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // updateVersionLabel
            // 
            this.updateVersionLabel.Location = new System.Drawing.Point(10, 25);
            this.updateVersionLabel.Name = "updateVersionLabel";
            this.updateVersionLabel.Size = new System.Drawing.Size(116, 14);
            this.updateVersionLabel.TabIndex = 5;
            this.updateVersionLabel.TabStop = false;
            this.updateVersionLabel.Text = "fancyLabel2";
            this.updateVersionLabel.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // versionLabel
            // 
            this.versionLabel.Location = new System.Drawing.Point(9, 6);
            this.versionLabel.Name = "versionLabel";
            this.versionLabel.Size = new System.Drawing.Size(53, 18);
            this.versionLabel.TabIndex = 4;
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
            this.headerLabel1.Size = new System.Drawing.Size(437, 24);
            this.headerLabel1.TabIndex = 0;
            this.headerLabel1.TabStop = false;
            this.headerLabel1.Text = "Available Updates";
            this.headerLabel1.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // AvailableUpdatesPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.updatesPanel);
            this.Controls.Add(this.noUpdatesPanel);
            this.Controls.Add(this.headerLabel1);
            this.Name = "AvailableUpdatesPanel";
            this.Size = new System.Drawing.Size(437, 210);
            this.noUpdatesPanel.ResumeLayout(false);
            this.updatesPanel.ResumeLayout(false);
            this.updatesPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.remindInDays)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
