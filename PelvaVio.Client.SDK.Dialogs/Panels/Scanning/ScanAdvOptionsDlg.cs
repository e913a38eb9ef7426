using System;
using System.Windows.Forms;
using PelvaVio.Client.Artwork;
using PelvaVio.Client.Scanner.Interfaces;
using PelvaVio.Client.SDK.Dialogs.Bases;

namespace PelvaVio.Client.SDK.Dialogs.Panels.Scanning
{
    /// <summary>
    /// The advanced settings of one scanner: every option of the scanner (brightness, contrast,
    /// page size, transfer mode, ...) in a property grid; changes go straight to the options object.
    /// </summary>
    internal class ScanAdvOptionsDlg : DialogBox
    {
        public ScanAdvOptionsDlg(IScanOptions options)
            : base(DialogHeaderStyle.Default, DialogFooterStyle.Close)
        {
            Icon = ClientArtwork.ico_generic_16;
            HeaderImage = ClientArtwork.options_48;
            TitleText = Resources.ScanSettingDlgTitle;
            SubTitleText = options.ScannerName;
            Text = String.Format("{0} - BelnoRen", options.ScannerName);

            var grid = new PropertyGrid();
            grid.Name = "_options";
            grid.Dock = DockStyle.Fill;
            grid.ToolbarVisible = false;
            grid.SelectedObject = options;
            DialogBody.Controls.Add(grid);
            DialogBody.Size = new System.Drawing.Size(470, 300);
        }
    }
}
