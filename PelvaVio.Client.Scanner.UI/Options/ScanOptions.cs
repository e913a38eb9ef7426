/*
 * Builds a scanner settings page. It asks the scan controller service for its devices and lists
 * them in a drop-down, then selects the device whose name matches the last scanner used in the
 * options config. The selected device is shown in a ScannerSettings panel. Panels are created only
 * when a device is first selected, and are cached in _panels and stacked in _settingsPanel. If
 * listing fails or finds no device, a message takes the panel's place and the drop-down is
 * disabled. SaveSettings calls Save on the options of every device that has a panel.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using PelvaVio.Client.BusinessObjects;
using PelvaVio.Client.Scanner.Interfaces;
using PelvaVio.Core.Log;

namespace PelvaVio.Client.Scanner.UI.Options
{
    /// <summary>
    /// The Options dialog's scanner page: pick one of the scanners found (the last one used comes
    /// first) and edit its settings. SaveSettings stores the settings of every scanner edited here,
    /// each under its own name in the user configuration.
    /// </summary>
    internal class ScanOptions : UserControl
    {
        private static readonly ILog Logger = LogManager.GetLogger();

        private readonly ComboBox _sources;
        private readonly Panel _settingsPanel;
        private readonly Label _message;
        /// <summary>
        /// One panel per source selected so far, keyed by the source object. Its keys are also the
        /// set that SaveSettings saves, so a scanner that was never selected is never saved.
        /// </summary>
        private readonly Dictionary<IScanSource, ScannerSettings> _panels = new Dictionary<IScanSource, ScannerSettings>();

        public ScanOptions()
        {
            SuspendLayout();
            Label label = new Label { AutoSize = true, Location = new Point(3, 6), Text = "Scanner:" };
            _sources = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(89, 3), Size = new Size(328, 21) };
            _sources.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            _message = new Label { AutoSize = false, Location = new Point(3, 32), Size = new Size(414, 40), Visible = false };
            _message.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            _settingsPanel = new Panel { Location = new Point(0, 32), Size = new Size(422, 225) };
            _settingsPanel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            Controls.Add(label);
            Controls.Add(_sources);
            Controls.Add(_message);
            Controls.Add(_settingsPanel);
            Name = "ScanOptions";
            Size = new Size(422, 260);
            ResumeLayout(false);
            PerformLayout();

            // Runs after every control exists, because it fills _sources and may call ShowMessage,
            // which touches _message and _settingsPanel.
            LoadScanners();
        }

        private void LoadScanners()
        {
            List<IScanSource> devices;
            try
            {
                // The device list is read inside the try, so an exception from the service lookup
                // or from listing the devices ends up in the catch below. Copying into a List
                // gives FindIndex for the name search later.
                devices = new List<IScanSource>(PelvaVio.ServiceManager.Instance.Get<IScanController>().Devices);
            }
            catch (Exception ex)
            {
                // the scanners cannot be listed (no TWAIN, or its SDK refused to start)
                Logger.Warn(ex);
                // The message label sits over the same area as the settings panel, which
                // ShowMessage hides.
                ShowMessage(Resources.NoScannerFound + Environment.NewLine + ex.Message);
                return;
            }

            if (devices.Count == 0)
            {
                ShowMessage(Resources.NoScannerFound);
                return;
            }

            // Makes the drop-down show each source's Name property rather than its ToString.
            _sources.DisplayMember = "Name";
            _sources.Items.AddRange(devices.ToArray());
            int selected = 0;
            try
            {
                // A failure reading the config is only logged and leaves the first device
                // selected. If no name matches, FindIndex gives -1 and the first device also stays
                // selected. For example, with devices A, B, C and a stored name "B", index 1 is
                // selected.
                string last = OptionsConfig.Fetch().LastScannerUsed;
                int index = devices.FindIndex(d => d.Name == last);
                if (index >= 0)
                    selected = index;
            }
            catch (Exception ex)
            {
                Logger.Warn(ex);
            }
            // The handler is attached before SelectedIndex is set. Moving from -1 to the chosen
            // index raises SelectedIndexChanged, which shows the first panel.
            _sources.SelectedIndexChanged += delegate { ShowScanner(_sources.SelectedItem as IScanSource); };
            _sources.SelectedIndex = selected;
        }

        /// <summary>
        /// Disables the drop-down and hides the settings area, leaving only the text.
        /// </summary>
        private void ShowMessage(string text)
        {
            _sources.Enabled = false;
            _settingsPanel.Visible = false;
            _message.Text = text;
            _message.Visible = true;
        }

        private void ShowScanner(IScanSource source)
        {
            if (source == null)
                return;
            ScannerSettings panel;
            // Reusing the cached panel keeps edits made to one scanner when the user switches away
            // and back.
            if (!_panels.TryGetValue(source, out panel))
            {
                panel = new ScannerSettings(source.Options);
                _panels.Add(source, panel);
                _settingsPanel.Controls.Add(panel);
            }
            // All panels fill the same container, so the z-order decides which one is visible.
            panel.BringToFront();
        }

        /// <summary>
        /// Stores the settings of each scanner shown on this page.
        /// </summary>
        public void SaveSettings()
        {
            foreach (IScanSource source in _panels.Keys)
                source.Options.Save();
        }
    }
}
