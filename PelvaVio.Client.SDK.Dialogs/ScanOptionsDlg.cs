/*
 * Builds a small dialog for one scan source's settings. The parameterless constructor sets the
 * icon, header image, title and a 400 by 300 size, and the scanner constructor chains to it. It
 * then shows the source's name as the subtitle and adds a ScannerSettings panel built from the
 * source's Options.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using PelvaVio.Client.Artwork;
using PelvaVio.Client.Scanner.Interfaces;
using PelvaVio.Client.SDK.Dialogs.Bases;
using PelvaVio.Client.SDK.Dialogs.Panels.Scanning;

namespace PelvaVio.Client.SDK.Dialogs
{
	internal class ScanOptionsDlg : DialogBox
	{
		private IContainer components;

		public ScanOptionsDlg()
			: base(DialogHeaderStyle.Default, DialogFooterStyle.Close)
		{
			InitializeComponent();
			Icon = ClientArtwork.ico_generic_16;
			HeaderImage = ClientArtwork.options_48;
			TitleText = Resources.ScanSettingDlgTitle;
			SubTitleText = string.Empty;
			// These run after InitializeComponent, so this size replaces the 677 by 480 client
			// size set there.
			Width = 400;
			Height = 300;
		}
		public ScanOptionsDlg(IScanSource scanner)
			: this()
		{
			SubTitleText = scanner.Name;
			DialogBody.Controls.Add(new Panels.Scanning.ScannerSettings(scanner.Options));
		}

		protected override string SpecificHelpTopic
		{
			get { return Resources.ScannerDlgHelpTopic; }
		}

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
			SuspendLayout();

			DialogBody.Size = new System.Drawing.Size(677, 380);

			AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			ClientSize = new System.Drawing.Size(677, 480);
			Name = "ScanOptionsDlg";
			ResumeLayout(false);
		}
	}
}
