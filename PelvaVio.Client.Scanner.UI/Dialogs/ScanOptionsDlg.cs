using System;
using System.Windows.Forms;
using PelvaVio.Client.Common.UI.Dialogs;
using PelvaVio.Client.Scanner.Interfaces;
using PelvaVio.Client.Artwork;

namespace PelvaVio.Client.Scanner.UI.Dialogs
{
    /// <summary>
    /// A dialog box for scan settings.
    /// </summary>
    internal class ScanOptionsDlg : DialogBox
    {
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Initializes a new instance of the <see cref="ScanOptionsDlg"/> class.
        /// </summary>
        /// <param name="footerStyle">The footer style.</param>
        private ScanOptionsDlg(DialogFooterStyle footerStyle)
            : base(DialogHeaderStyle.Icon, DialogFooterStyle.AcceptCancel)
        {
            // The footerStyle argument is not passed on; the base always gets AcceptCancel.
            InitializeComponent();
            Icon = ClientArtwork.ico_generic_16;
            HeaderImage = ClientArtwork.options_48;
            TitleText = Resources.ScanSettingDlgTitle;
            SubTitleText = string.Empty;
            Width = 400;
            Height = 300;
        }

        /// <summary>
        /// A dialog box for scan settings.
        /// </summary>
        public ScanOptionsDlg()
            : this(DialogFooterStyle.AcceptCancel)
        {
        }

        /// <summary>
        /// A dialog box for scan settings.
        /// </summary>
        /// <param name="scanner">The scanner.</param>
        /// <param name="footerStyle">The footer style.</param>
        public ScanOptionsDlg(IScanSource scanner, DialogFooterStyle footerStyle = DialogFooterStyle.AcceptCancel)
            : this(footerStyle)
        {
            // Caption and subtitle use the scanner name; scanner must not be null since its Name
            // and Options are read here.
            this.Text = String.Format("{0} - BelnoRen", scanner.Name);
            this.SubTitleText = scanner.Name;
            this.DialogBody.Controls.Add(new Options.ScannerSettings(scanner.Options));
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Only the designer container is disposed here; the body controls are left to the base
            // class.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // DialogBody
            // 
            this.DialogBody.Size = new System.Drawing.Size(677, 380);
            // 
            // ScanOptionsDlg
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(677, 480);
            this.Name = "ScanOptionsDlg";
            this.Text = "ScanOptionsDlg";
            this.ResumeLayout(false);
        }
    }
}
