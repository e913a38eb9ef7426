using System;
using System.Diagnostics;
using System.Windows.Forms;
using PelvaVio.Client.BusinessObjects;

namespace PelvaVio.Client.Misc.UI.Panels
{
    /// <summary>
    /// Advanced tab: where the program keeps its logs and data, with buttons that open the folders.
    /// Holds no settings.
    /// </summary>
    public class AdvancedOptionsPanel : UserControl
    {
        public AdvancedOptionsPanel()
        {
            // Each row adds its label, path box and button in that order, filling the three
            // columns row by row.
            var layout = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 3, AutoSize = true };
            AddRow(layout, "Log files:", ClientConstants.LogDirectory);
            AddRow(layout, "Application data:", ClientConstants.AppDataDirectory);
            Controls.Add(layout);
            Height = 70;
        }

        private static void AddRow(TableLayoutPanel layout, string label, string folder)
        {
            var open = new Button { AutoSize = true, Text = "Open" };
            open.Click += delegate
            {
                // Opening the folder through the shell. If it is missing or the start fails, the
                // message is titled with the label less its colon, e.g. "Log files".
                try { Process.Start(folder); }
                catch (Exception ex) { MessageBox.Show(open.FindForm(), ex.Message, label.TrimEnd(':'), MessageBoxButtons.OK, MessageBoxIcon.Information); }
            };
            layout.Controls.Add(new Label { AutoSize = true, Text = label, Anchor = AnchorStyles.Left });
            layout.Controls.Add(new TextBox { ReadOnly = true, Text = folder, Width = 300 });
            layout.Controls.Add(open);
        }
    }
}
