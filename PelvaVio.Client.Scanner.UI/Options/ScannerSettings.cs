/*
 * Builds the main settings page for one IScanOptions. InitializeComponent creates the controls,
 * then the constructor loads the current values and attaches handlers that write changes straight
 * back. The on/off options are matched by position: item i in _optionList is applied by setter i
 * in _handlers. The Advanced button opens a modal dialog over the same options object.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using PelvaVio.Client.Scanner.Interfaces;
using PelvaVio.Client.Scanner.UI.Dialogs;

namespace PelvaVio.Client.Scanner.UI.Options
{
    /// <summary>
    /// The common settings of one scanner: resolution, image type and the on/off options; the
    /// Advanced button opens the remaining ones. Changes go straight to the options object; the
    /// caller saves it (IScanOptions.Save).
    /// </summary>
    internal class ScannerSettings : UserControl
    {
        private readonly IScanOptions _options;
        /// <summary>
        /// Setters in the same order as the _optionList items. An item's index selects its setter.
        /// </summary>
        private readonly List<Action<bool>> _handlers = new List<Action<bool>>();
        private NumericUpDown _resolution;
        private ComboBox _imageType;
        private CheckedListBox _optionList;
        private Button _advanced;

        public ScannerSettings(IScanOptions options)
        {
            _options = options;
            // Must run first, because every control field stays null until InitializeComponent
            // assigns it.
            InitializeComponent();
            Dock = DockStyle.Fill;

            // Clamped to the 100..1200 range set in InitializeComponent. A stored 75 shows as 100
            // but is not written back, because ValueChanged is attached only afterwards.
            _resolution.Value = Math.Max(_resolution.Minimum, Math.Min(_resolution.Maximum, _options.Resolution));
            _resolution.ValueChanged += delegate { _options.Resolution = (int)_resolution.Value; };

            // PixelType is the position in PixelTypeTypes, the list the combo shows.
            _imageType.Items.AddRange(_options.PixelTypeTypes);
            // A negative or out-of-range PixelType leaves the combo without a selection.
            if (_options.PixelType >= 0 && _options.PixelType < _imageType.Items.Count)
                _imageType.SelectedIndex = _options.PixelType;
            _imageType.SelectedIndexChanged += delegate
            {
                if (_imageType.SelectedIndex >= 0)
                    _options.PixelType = _imageType.SelectedIndex;
            };

            // Each item's position matches its setter's position in _handlers.
            AddOption("Auto adjust image brightness", _options.AutoBright, b => _options.AutoBright = b);
            AddOption("Auto select feeder when ready", _options.AutoFeed, b => _options.AutoFeed = b);
            AddOption("Enable duplex scanning", _options.DuplexEnabled, b => _options.DuplexEnabled = b);
            AddOption("Enable use of document feeder", _options.FeederEnabled, b => _options.FeederEnabled = b);
            AddOption("Show the native status window", _options.ShowIndicators, b => _options.ShowIndicators = b);
            AddOption("Show the native scanning window", _options.ShowUI, b => _options.ShowUI = b);
            AddOption("Invert black & white images", _options.InvertBlackAndWhite, b => _options.InvertBlackAndWhite = b);
            // Attached only after all items are added, so filling the list cannot call any setter.
            _optionList.ItemCheck += OptionListItemCheck;
        }

        private void AddOption(string text, bool value, Action<bool> setter)
        {
            // The item and its setter are appended together, so the two lists stay the same length
            // and in step.
            _optionList.Items.Add(text, value);
            _handlers.Add(setter);
        }

        /// <summary>
        /// The bounds check keeps an index that has no matching setter from throwing.
        /// </summary>
        private void OptionListItemCheck(object sender, ItemCheckEventArgs e)
        {
            // ItemCheck fires before the state changes, so the new value comes from NewValue.
            if (e.Index >= 0 && e.Index < _handlers.Count)
                _handlers[e.Index](e.NewValue == CheckState.Checked);
        }

        private void AdvancedClick(object sender, EventArgs e)
        {
            // The dialog works on the same _options object, and the using block disposes it once
            // it closes.
            using (var dlg = new ScanAdvOptionsDlg(_options))
            {
                dlg.ShowDialog(this);
            }
        }

        /// <summary>
        /// Resolution runs from 100 to 1200 dpi in steps of 100. The option list and the Advanced
        /// button anchor so they grow and move with the page.
        /// </summary>
        private void InitializeComponent()
        {
            Label label1 = new Label();
            Label label2 = new Label();
            Label label3 = new Label();
            Label label4 = new Label();
            _resolution = new NumericUpDown();
            _imageType = new ComboBox();
            _optionList = new CheckedListBox();
            _advanced = new Button();
            ((System.ComponentModel.ISupportInitialize)(_resolution)).BeginInit();
            SuspendLayout();

            label1.AutoSize = true;
            label1.Location = new Point(3, 5);
            label1.Text = "Resolution:";
            _resolution.Location = new Point(89, 3);
            _resolution.Size = new Size(54, 20);
            _resolution.Minimum = 100;
            _resolution.Maximum = 1200;
            _resolution.Increment = 100;
            _resolution.TabIndex = 1;
            label2.AutoSize = true;
            label2.Location = new Point(149, 5);
            label2.Text = "dpi";

            label3.AutoSize = true;
            label3.Location = new Point(3, 32);
            label3.Text = "Image Type:";
            _imageType.DropDownStyle = ComboBoxStyle.DropDownList;
            _imageType.Location = new Point(89, 29);
            _imageType.Size = new Size(149, 21);
            _imageType.TabIndex = 2;

            label4.AutoSize = true;
            label4.Location = new Point(3, 59);
            label4.Text = "Options:";
            _optionList.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            _optionList.CheckOnClick = true;
            _optionList.Location = new Point(89, 57);
            _optionList.Size = new Size(328, 139);
            _optionList.TabIndex = 3;

            _advanced.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            _advanced.Location = new Point(317, 199);
            _advanced.Size = new Size(100, 23);
            _advanced.Text = "Advanced...";
            _advanced.TabIndex = 4;
            _advanced.Click += AdvancedClick;

            Controls.Add(label1);
            Controls.Add(_resolution);
            Controls.Add(label2);
            Controls.Add(label3);
            Controls.Add(_imageType);
            Controls.Add(label4);
            Controls.Add(_optionList);
            Controls.Add(_advanced);
            Name = "ScannerSettings";
            Size = new Size(422, 225);
            ((System.ComponentModel.ISupportInitialize)(_resolution)).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
