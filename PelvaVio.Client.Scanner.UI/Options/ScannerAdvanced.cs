/*
 * Builds a column of setting rows for one IScanOptions. Each Add helper places its controls at the
 * current _row and attaches a handler that writes the new value straight into the options through
 * a setter lambda, then moves to the next row. The order of calls in the constructor is therefore
 * the top-to-bottom order on screen. List settings are stored as the selected position in their
 * list, not as text.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using PelvaVio.Client.Scanner.Interfaces;

namespace PelvaVio.Client.Scanner.UI.Options
{
    /// <summary>
    /// The less common settings of one scanner: brightness and contrast (within the device's
    /// bounds), page size, pixel flavor, transfer mode and file format (positions in their *Types
    /// lists), buffer and driver options, and the TWAIN log. Changes go straight to the options
    /// object; the caller saves it.
    /// </summary>
    internal class ScannerAdvanced : UserControl
    {
        private readonly IScanOptions _options;
        /// <summary>
        /// Number of rows placed so far. Inputs sit at y = 3 + _row * 27, so the third row (_row 2)
        /// has its input at y 57 and its label at y 60.
        /// </summary>
        private int _row;

        public ScannerAdvanced(IScanOptions options)
        {
            _options = options;
            SuspendLayout();
            Dock = DockStyle.Fill;
            Name = "ScannerAdvanced";
            Size = new Size(470, 260);

            // Each lambda captures _options, so a control change is written back at once without a
            // separate apply step.
            AddRange("Brightness:", _options.BrightnessMinValue, _options.BrightnessMaxValue, _options.Brightness, v => _options.Brightness = v);
            AddRange("Contrast:", _options.ContrastMinValue, _options.ContrastMaxValue, _options.Contrast, v => _options.Contrast = v);
            AddList("Page size:", _options.PageSizeTypes, _options.PageSize, i => _options.PageSize = i);
            AddList("Pixel flavor:", _options.PixelFlavorTypes, _options.PixelFlavor, i => _options.PixelFlavor = i);
            AddList("Transfer mode:", _options.TransferModeTypes, _options.TransferMode, i => _options.TransferMode = i);
            AddList("File format:", _options.FileFormatTypes, _options.FileFormat, i => _options.FileFormat = i);
            AddCheck("Clean the driver's buffer automatically", _options.AutoCleanBuffer, b => _options.AutoCleanBuffer = b);
            AddCheck("Close the scanner after each scan", _options.DisableAfterAcquire, b => _options.DisableAfterAcquire = b);
            AddLog();
            ResumeLayout(false);
            PerformLayout();
        }

        private Label AddLabel(string text)
        {
            // Labels sit 3 pixels lower than the input in the same row, so the text lines up with
            // it.
            Label label = new Label { AutoSize = true, Location = new Point(3, 6 + _row * 27), Text = text };
            Controls.Add(label);
            return label;
        }

        private void AddRange(string text, float min, float max, float value, Action<float> setter)
        {
            AddLabel(text);
            NumericUpDown box = new NumericUpDown { Location = new Point(120, 3 + _row * 27), Size = new Size(70, 20), DecimalPlaces = 0 };
            // a device that reported no bounds gives 0..0: the box then offers the TWAIN range
            box.Minimum = (decimal)(max > min ? min : -1000);
            box.Maximum = (decimal)(max > min ? max : 1000);
            // NumericUpDown throws if Value is outside Minimum..Maximum, so the stored value is
            // clamped first. For example, bounds 0..100 and a stored 150 show 100.
            box.Value = Math.Max(box.Minimum, Math.Min(box.Maximum, (decimal)value));
            // Attached after the initial Value is set, so building the page never writes the
            // clamped value back into the options. Only a user change does.
            box.ValueChanged += delegate { setter((float)box.Value); };
            Controls.Add(box);
            _row++;
        }

        private void AddList(string text, string[] items, int value, Action<int> setter)
        {
            AddLabel(text);
            ComboBox box = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(120, 3 + _row * 27), Size = new Size(180, 21) };
            // A null list leaves the combo empty. Any value then falls outside the range below,
            // and nothing is selected.
            if (items != null)
                box.Items.AddRange(items);
            // A stored position outside the list leaves the combo without a selection instead of
            // throwing.
            if (value >= 0 && value < box.Items.Count)
                box.SelectedIndex = value;
            box.SelectedIndexChanged += delegate
            {
                // A cleared selection (-1) is never written to the options.
                if (box.SelectedIndex >= 0)
                    setter(box.SelectedIndex);
            };
            Controls.Add(box);
            _row++;
        }

        private void AddCheck(string text, bool value, Action<bool> setter)
        {
            // Check boxes start at x 6 and y 5 so their text lines up with the labels of the other
            // rows.
            CheckBox box = new CheckBox { AutoSize = true, Location = new Point(6, 5 + _row * 27), Text = text, Checked = value };
            box.CheckedChanged += delegate { setter(box.Checked); };
            Controls.Add(box);
            _row++;
        }

        private void AddLog()
        {
            CheckBox enabled = new CheckBox { AutoSize = true, Location = new Point(6, 5 + _row * 27), Text = "Write a TWAIN log to:", Checked = _options.IsLoggingEnabled };
            // The path box can be edited only while logging is on. A null path is shown as empty.
            TextBox path = new TextBox { Location = new Point(160, 3 + _row * 27), Size = new Size(300, 20), Text = _options.LogFilePath ?? string.Empty, Enabled = enabled.Checked };
            path.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            enabled.CheckedChanged += delegate
            {
                // Turning logging off keeps the typed path and only locks the box. The path itself
                // is written on every text change.
                _options.IsLoggingEnabled = enabled.Checked;
                path.Enabled = enabled.Checked;
            };
            path.TextChanged += delegate { _options.LogFilePath = path.Text; };
            Controls.Add(enabled);
            Controls.Add(path);
            // The check box and the path box share one row.
            _row++;
        }
    }
}
