using System.Windows.Forms;
using PelvaVio.Client.BusinessObjects;

namespace PelvaVio.Client.Misc.UI.Panels
{
    /// <summary>
    /// Misc section: which actions run without asking first. Written straight into the options
    /// config; the dialog saves it.
    /// </summary>
    public class ConfirmOptions : UserControl
    {
        /// <summary>
        /// Each box starts from the config and writes back on every change, so the config always
        /// matches the boxes. Nothing here keeps the old values to roll a change back.
        /// </summary>
        public ConfirmOptions(OptionsConfig config)
        {
            var backup = new CheckBox { AutoSize = true, Text = "Run automatic backups without asking", Checked = config.AutoBackupWithoutPrompt };
            var silent = new CheckBox { AutoSize = true, Text = "Do not show automatic backup progress", Checked = config.SilentAutoBackup };
            var scans = new CheckBox { AutoSize = true, Text = "Accept scanned pages without asking", Checked = config.AutoAcceptScans };
            var preview = new CheckBox { AutoSize = true, Text = "Preview the document when a scan completes", Checked = config.PreviewOnScanComplete };
            backup.CheckedChanged += delegate { config.AutoBackupWithoutPrompt = backup.Checked; };
            silent.CheckedChanged += delegate { config.SilentAutoBackup = silent.Checked; };
            scans.CheckedChanged += delegate { config.AutoAcceptScans = scans.Checked; };
            preview.CheckedChanged += delegate { config.PreviewOnScanComplete = preview.Checked; };

            // A top-down flow stacks the boxes in a column, in the order they are added.
            var flow = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown, AutoSize = true };
            flow.Controls.AddRange(new Control[] { backup, silent, scans, preview });
            Controls.Add(flow);
            Height = 100;
        }
    }
}
