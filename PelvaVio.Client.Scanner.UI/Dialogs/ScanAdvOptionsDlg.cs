using System.Windows.Forms;
using PelvaVio.Client.Common.UI.Dialogs;
using PelvaVio.Client.Scanner.Interfaces;
using PelvaVio.Client.Artwork;
using System;

namespace PelvaVio.Client.Scanner.UI.Dialogs
{
    /// <summary>
    /// A dialog box for scan settings.
    /// </summary>
    internal class ScanAdvOptionsDlg : DialogBox
    {
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Initializes a new instance of the <see cref="ScanAdvOptionsDlg"/> class.
        /// </summary>
        public ScanAdvOptionsDlg()
            : base(DialogHeaderStyle.Icon, DialogFooterStyle.AcceptCancel)
        {
            // Must run first so the components container exists before the header, icon and size
            // settings below are applied.
            InitializeComponent();
            Icon = ClientArtwork.ico_generic_16;
            HeaderImage = ClientArtwork.options_48;
            TitleText = Resources.ScanSettingDlgTitle;
            SubTitleText = string.Empty;
            Width = 495;
            Height = 400;
            // Setting minimum and maximum to the same 495 by 400 size, plus the fixed border,
            // keeps the dialog from being resized.
            MinimumSize = new System.Drawing.Size(Width, Height);
            MaximumSize = new System.Drawing.Size(Width, Height);
            FormBorderStyle = FormBorderStyle.FixedDialog;
        }

        /// <summary>
        /// A dialog box for scan advanced settings.
        /// </summary>
        /// <param name="options">The options.</param>
        public ScanAdvOptionsDlg(IScanOptions options)
            : this()
        {
            // The window caption and subtitle come from the scanner name in the options passed in;
            // options must not be null.
            this.Text = String.Format("{0} - BelnoRen", options.ScannerName);
            this.SubTitleText = options.ScannerName;
            this.DialogBody.Controls.Add(new Options.ScannerAdvanced(options));
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Only the designer container is disposed here; the controls added to DialogBody are
            // left to the base class.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Text = "ScanOptionsDlg";
        }
    }
}
