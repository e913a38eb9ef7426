/*
 * Lets the user pick a scan source, set its color and duplex options, start a scan, or browse for
 * PDF and image files to add. When the handle is created, devices come from the registered
 * IScanController service and the last-used scanner is preselected from OptionsConfig. Only then
 * is SelectedIndexChanged wired to ScannerChanged, which saves the choice and syncs the checkboxes
 * and scan button. Starting a scan disables the whole control until the args' Status reports
 * completion or an exception is caught; chosen files are raised one by one through OnAddFile.
 */
namespace PelvaVio.Client.Scanner.UI.Panels
{
    using System;
    using System.Linq;
    using System.Windows.Forms;
    using System.Collections.Generic;
    using PelvaVio.Client.Scanner.Interfaces;
    using PelvaVio.Client.BusinessObjects;
    using PelvaVio.Core;
    using PelvaVio;
    using PelvaVio.Client.Common.UI;
    using System.Threading;
    using PelvaVio.Client.Scanner.UI.Events;
    using PelvaVio.Client.Scanner.UI.Dialogs;
    using PelvaVio.Client.Common.UI.Dialogs;
    using PelvaVio.Core.Threading.Interfaces;
    using PelvaVio.Core.Log;
    using PelvaVio.Client.Artwork;
    using Resources = PelvaVio.Client.Scanner.UI.Resources;
    
    /// <summary>
    /// A user control used to initiate a scan
    /// </summary>
    internal partial class ScanController : UserControl
    {
        private static ILog Logger = LogManager.GetLogger();
        
        /// <summary>
        /// Fires when the user initates a scan
        /// </summary>
        public event ScanNowEventHandler OnScanNow;
        
        /// <summary>
        /// Fires when a file is to be added via a file dialog
        /// </summary>
        public event Action<string> OnAddFile;
        
        /// <summary>
        /// Creates a new instance of the <see cref="ScanController"/>
        /// </summary>
        public ScanController()
        {
            InitializeComponent();
            _scanNow.SetImages(
                ClientArtwork.btn_scan_64,
                ClientArtwork.btn_scan_64_down,
                ClientArtwork.btn_scan_64_hot,
                ClientArtwork.btn_scan_64_dis);
            _browseBtn.SetImages(
                ClientArtwork.btn_browse_64,
                ClientArtwork.btn_browse_64_down,
                ClientArtwork.btn_browse_64_hot,
                ClientArtwork.btn_browse_64_dis);
            
            _ofd.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            string[] filters = new string[]{ "*.pdf" };
            // Each image extension gets a "*" prefix and follows "*.pdf"; with hypothetical
            // extensions ".png" and ".jpg" the filter becomes "Images and PDFs|*.pdf;*.png;*.jpg".
            filters = filters.Concat( PdfLibrary.PdfImage.ImageExtensions.Select( s => string.Format( "*{0}", s ) ) ).ToArray();
            _ofd.Filter = String.Format( "Images and PDFs|{0}", string.Join(";",filters) );
        }
        
        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            
            // Skips the service lookup while the control is hosted in the designer.
            if(DesignMode)
                return;
            
            var sCont = PelvaVio.ServiceManager.Instance.Get<IScanController>();
            var devices = new List<IScanSource>(sCont.Devices);
            if(devices.Count > 0)
            {
                // Binding a DataSource selects the first item by default, so the index is reset to
                // -1 and scanning stays disabled until a source is chosen or restored below.
                _scanNow.Enabled = false;
                _sources.DataSource = devices;
                _sources.SelectedIndex = -1;
                try
                {
                    OptionsConfig opts = OptionsConfig.Fetch();
                    foreach(IScanSource src in devices)
                    {
                        if(opts.LastScannerUsed == src.Name)
                        {
                            _sources.SelectedItem = src;
                            break;
                        }
                    }
                }
                catch(Exception ex)
                {
                    // A failure reading the saved options is only logged; the list is then left
                    // with no selection.
                    Logger.Warn( ex );
                }
                // The handler is attached after the preselection so restoring the saved scanner
                // does not write the options back; if one was restored, BeginInvoke queues a
                // single ScannerChanged call to sync the checkboxes and enable scanning.
                _sources.SelectedIndexChanged += ScannerChanged;
                if(_sources.SelectedIndex >= 0)
                    BeginInvoke(new EventHandler(ScannerChanged), this, e);
            }
            else
            {
                // With no devices a placeholder string is shown; since it is not an IScanSource,
                // SelectedScanner returns null and every handler below does nothing.
                _scanPanel.Enabled = false;
                _sources.Items.Add(Resources.NoScannerFound);
                _sources.SelectedIndex = 0;
            }
        }
        
        /// <summary>
        /// Gets the currently selected scan source
        /// </summary>
        private IScanSource SelectedScanner
        {
            get
            {
                // Null when nothing is selected or the selected item is the placeholder string.
                return _sources.SelectedItem as IScanSource;
            }
        }
        
        private void ScannerChanged(object sender, EventArgs e)
        {
            try
            {
                if(SelectedScanner != null)
                {
                    // Persists the chosen scanner's name so the next OnHandleCreated can preselect
                    // it.
                    var opt = OptionsConfig.Fetch();
                    opt.LastScannerUsed = SelectedScanner.Name;
                    opt.ApplyEdit();
                    opt.Save();
                    // Setting Checked raises UseColorCheckedChanged, but because the value mirrors
                    // the current PixelType that handler leaves the options unchanged.
                    _useColor.Checked = SelectedScanner.Options.PixelType == (int)ScannerBitDepth.Color;
                    _duplex.Visible = SelectedScanner.Options.Duplex != (int)ScannerDuplex.DuplexNone;
                    if(_duplex.Visible)
                        _duplex.Checked = SelectedScanner.Options.DuplexEnabled;
                    _scanNow.Enabled = true;
                }
                else
                    _scanNow.Enabled = false;
            }
            catch
            {
                // Any failure while reading or saving options leaves scanning disabled rather than
                // surfacing an error.
                _scanNow.Enabled = false;
            }
        }
        
        void SettingsClick(object sender, EventArgs e)
        {
            if(SelectedScanner != null)
            {
                ScanOptionsDlg dlg = new ScanOptionsDlg(SelectedScanner, DialogFooterStyle.OkCancel);
                if(dlg.ShowDialog(this) == DialogResult.OK)
                    SelectedScanner.Options.Save();
                // Re-syncs the checkboxes with the scanner options whether the dialog was accepted
                // or cancelled.
                ScannerChanged(this, EventArgs.Empty);
            }
        }

        void UseColorCheckedChanged(object sender, EventArgs e)
        {
            var scanner = SelectedScanner;
            if( scanner != null )
            {
                // Unchecking only turns Color into Greyscale; any other non-color pixel type is
                // left as it is.
                if( _useColor.Checked && scanner.Options.PixelType != (int)ScannerBitDepth.Color )
                    scanner.Options.PixelType = (int)ScannerBitDepth.Color;
                else if( !_useColor.Checked && scanner.Options.PixelType == (int)ScannerBitDepth.Color )
                    scanner.Options.PixelType = (int)ScannerBitDepth.Greyscale;
            }
        }

        void DuplexCheckedChanged(object sender, EventArgs e)
        {
            var scanner = SelectedScanner;
            if( scanner != null )
                scanner.Options.DuplexEnabled = _duplex.Checked;
        }

        void ScanNowClick(object sender, EventArgs e)
        {
            try
            {
                if(SelectedScanner == null)
                    return;

                // The whole control stays disabled while the scan runs; task_OnCompleted or one of
                // the catch blocks re-enables it.
                Enabled = false;
                var args = new ScanNowEventArgs(SelectedScanner);
                args.Status.OnComplete += task_OnCompleted;
                // Cancellation and abort exceptions just re-enable the control silently; any other
                // exception is also passed to the shared error handler.
                OnScanNow(this, args);
            }
            catch(System.Data.OperationAbortedException)
            { Enabled = true; }
            catch(OperationCanceledException)
            { Enabled = true; }
            catch(ThreadAbortException)
            { Enabled = true; }
            catch(Exception ex)
            {
                Enabled = true;
                ExceptionHandling.Instance.OnError(ex);
            }
        }

        void task_OnCompleted(object sender, CompleteEventArgs args)
        {
            // Runs when the scan status started by ScanNowClick completes.
            Enabled = true;
        }

        void AddFiles(object sender, EventArgs e)
        {
            try
            {
                if(_ofd.ShowDialog(this) == DialogResult.OK)
                {
                    // OnAddFile is raised once per selected file, in the order the dialog returns
                    // them.
                    foreach(string fileName in _ofd.FileNames)
                        OnAddFile(fileName);
                }
            }
            catch(Exception ex)
            {
                ExceptionHandling.Instance.OnError(ex);
            }
        }


    }
}
