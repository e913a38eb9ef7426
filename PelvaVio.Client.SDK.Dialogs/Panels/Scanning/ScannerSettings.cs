/*
 * Edits a live IScanOptions object. Resolution and pixel type flow through data binding, seven
 * boolean flags go through a checked list whose item positions match a list of setter delegates,
 * and further settings open in a modal dialog.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using PelvaVio.Client.Scanner.Interfaces;

namespace PelvaVio.Client.SDK.Dialogs.Panels.Scanning
{
  internal partial class ScannerSettings : UserControl
  {
    private readonly IScanOptions _options;
    private readonly List<SetBooleanValue> _handlers = new List<SetBooleanValue>();

    public ScannerSettings()
    {
      InitializeComponent();

      // Binds the combo box position, so PixelType is treated as an index into the PixelTypeTypes
      // list it displays.
      imgTypeCmbo.DataBindings.Add(new Binding("SelectedIndex", _binding, "PixelType"));

      Dock = DockStyle.Fill;
    }

    public ScannerSettings(IScanOptions options)
      : this()
    {
      // Replaces the designer's type placeholder with the live object, so the bindings read and
      // write it.
      _binding.DataSource = _options = options;

      _optionList.Items.Clear();

      // Each item must be added together with its handler, because handlers are looked up by item
      // index.
      _optionList.Items.Add("Auto adjust image brightness", _options.AutoBright);
      _handlers.Add((b) => { _options.AutoBright = b; });

      _optionList.Items.Add("Auto select feeder when ready", _options.AutoFeed);
      _handlers.Add((b) => { _options.AutoFeed = b; });

      _optionList.Items.Add("Enable duplex scanning", _options.DuplexEnabled);
      _handlers.Add((b) => { _options.DuplexEnabled = b; });

      _optionList.Items.Add("Enable use of document feeder", _options.FeederEnabled);
      _handlers.Add((b) => { _options.FeederEnabled = b; });

      _optionList.Items.Add("Show the native status window", _options.ShowIndicators);
      _handlers.Add((b) => { _options.ShowIndicators = b; });

      _optionList.Items.Add("Show the native scanning window", _options.ShowUI);
      _handlers.Add((b) => { _options.ShowUI = b; });

      _optionList.Items.Add("Invert black & white images", _options.InvertBlackAndWhite);
      _handlers.Add((b) => { _options.InvertBlackAndWhite = b; });

      _optionList.ItemCheck += OptionListItemCheck;
    }

    void OptionListItemCheck(object sender, ItemCheckEventArgs e)
    {
      // ItemCheck fires before the state changes, so NewValue is used; Indeterminate maps to
      // false.
      if(e.Index >= 0 && e.Index < _handlers.Count)
        _handlers[e.Index].Invoke(e.NewValue == CheckState.Checked);
    }

    private void AdvOptionsBtnClick(object sender, EventArgs e)
    {
      var dlg = new ScanAdvOptionsDlg(_options);
      dlg.ShowDialog(this);
    }

    private delegate void SetBooleanValue(bool value);
  }
}
