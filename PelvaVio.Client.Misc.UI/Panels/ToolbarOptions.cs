/*
 * Edits the toolbar gradient colour settings of the options config passed in, writing each change
 * straight into that object. A checkbox sets the custom-colour flag and enables or disables four
 * colour buttons. Each button opens a colour dialog, and on OK it takes the picked colour as its
 * own background and writes it to its config property through the setter delegate it was built
 * with.
 */
using System.Drawing;
using System.Windows.Forms;
using PelvaVio.Client.BusinessObjects;

namespace PelvaVio.Client.Misc.UI.Panels
{
    /// <summary>
    /// Toolbar section: custom background gradient colours of the toolbar when available and when
    /// disabled. Written straight into the options config; the dialog saves it.
    /// </summary>
    public class ToolbarOptions : UserControl
    {
        public ToolbarOptions(OptionsConfig config)
        {
            var custom = new CheckBox { AutoSize = true, Text = "Use custom toolbar colors", Checked = config.ToolBarBkGrndUseCustom };
            var availableBegin = ColorButton("Available (start)", config.ToolBarBkGrndWhenAvailableBEGIN, c => config.ToolBarBkGrndWhenAvailableBEGIN = c);
            var availableEnd = ColorButton("Available (end)", config.ToolBarBkGrndWhenAvailableEND, c => config.ToolBarBkGrndWhenAvailableEND = c);
            var disabledBegin = ColorButton("Disabled (start)", config.ToolBarBkGrndWhenDisabledBEGIN, c => config.ToolBarBkGrndWhenDisabledBEGIN = c);
            var disabledEnd = ColorButton("Disabled (end)", config.ToolBarBkGrndWhenDisabledEND, c => config.ToolBarBkGrndWhenDisabledEND = c);
            var colors = new Control[] { availableBegin, availableEnd, disabledBegin, disabledEnd };
            // The buttons start enabled only when the flag is already set, so the panel matches
            // the config before any CheckedChanged fires.
            foreach (var b in colors) b.Enabled = custom.Checked;
            // Keeps the flag and the button states in step, so toggling the box off leaves the
            // stored colours untouched but greyed out.
            custom.CheckedChanged += delegate
            {
                config.ToolBarBkGrndUseCustom = custom.Checked;
                foreach (var b in colors) b.Enabled = custom.Checked;
            };

            var flow = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown, AutoSize = true };
            flow.Controls.Add(custom);
            flow.Controls.AddRange(colors);
            Controls.Add(flow);
            Height = 150;
        }

        /// <summary>
        /// The button's BackColor holds the current value, so the dialog opens on the last picked
        /// colour. Cancelling leaves both the button and the config unchanged.
        /// </summary>
        private static Button ColorButton(string text, Color color, System.Action<Color> set)
        {
            var button = new Button { AutoSize = true, Text = text, BackColor = color };
            button.Click += delegate
            {
                using (var dlg = new ColorDialog { Color = button.BackColor })
                {
                    if (dlg.ShowDialog(button.FindForm()) != DialogResult.OK) return;
                    button.BackColor = dlg.Color;
                    set(dlg.Color);
                }
            };
            return button;
        }
    }
}
