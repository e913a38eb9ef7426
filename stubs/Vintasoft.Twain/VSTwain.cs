// Stand-in for the Vintasoft TWAIN SDK (a device), written for this project: its TWAIN session.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;

namespace Vintasoft.Twain
{
    /// <summary>
    /// Stand-in for the SDK's TWAIN session. It has one plain source, "Stand-in Scanner", whose
    /// pages are the image files (*.tif, *.tiff, *.png, *.bmp, *.jpg) of the folder named by the
    /// environment variable VSTWAIN_STANDIN_PAGES, in name order, or one blank letter-size page when
    /// that is unset. Acquire raises ProgressChanged and ImageAcquired for each page, then
    /// ScanCompleted. The settings properties only hold their values.
    /// </summary>
    public class VSTwain : IDisposable
    {
        public delegate void ImageAcquiredEventHandler(object sender, EventArgs e);
        public delegate void ProgressChangedEventHandler(object sender, ProgressChangedEventArgs e);
        public delegate void ScanCompletedEventHandler(object sender, EventArgs e);

        public event ImageAcquiredEventHandler ImageAcquired;
        public event ProgressChangedEventHandler ProgressChanged;
        public event ScanCompletedEventHandler ScanCompleted;

        const string SourceName = "Stand-in Scanner";
        readonly List<Image> _images = new List<Image>();
        bool _started;

        public void StartDevice()
        {
            _started = true;
        }

        /// <summary>
        /// Unlike the real SDK, which counts the TWAIN sources installed on the machine, this gives
        /// 1 once StartDevice has run and 0 before it.
        /// </summary>
        public int SourcesCount { get { return _started ? 1 : 0; } }

        public string GetSourceProductName(int index)
        {
            if (index != 0 || !_started) throw new ArgumentOutOfRangeException("index");
            return SourceName;
        }

        public int SourceIndex { get; set; }
        public bool ShowUI { get; set; }
        public bool ModalUI { get; set; }
        public bool ShowIndicators { get; set; }
        public bool DisableAfterAcquire { get; set; }
        public string AppProductName { get; set; }
        public UnitOfMeasure UnitOfMeasure { get; set; }
        public string FileName { get; set; }
        public bool CancelTransfer { get; set; }

        public DataSourceState DataSourceState { get; private set; } = DataSourceState.NotOpen;
        public ErrorCode ErrorCode { get; private set; }
        public string ErrorString { get; private set; } = string.Empty;

        public void OpenDataSource()
        {
            if (!_started || SourceIndex != 0)
            {
                ErrorCode = ErrorCode.NoSource;
                ErrorString = "No such TWAIN source.";
                DataSourceState = DataSourceState.NotOpen;
                return;
            }
            ErrorCode = ErrorCode.NoError;
            ErrorString = string.Empty;
            DataSourceState = DataSourceState.Opened;
        }

        public void CloseDataSource()
        {
            DataSourceState = DataSourceState.NotOpen;
        }

        /// <summary>
        /// The real SDK's Acquire returns at once and raises its events later from the TWAIN
        /// message loop. Here every ProgressChanged, ImageAcquired and ScanCompleted event is
        /// raised inside this call, and no source dialog is shown whatever ShowUI holds.
        /// </summary>
        public void Acquire()
        {
            if (DataSourceState == DataSourceState.NotOpen)
            {
                ErrorCode = ErrorCode.Failed;
                ErrorString = "The data source is not open.";
                RaiseCompleted();
                return;
            }
            DataSourceState = DataSourceState.Enabled;
            var pages = PageFiles();
            int count = pages == null ? 1 : pages.Count;
            for (int i = 0; i < count && !CancelTransfer; i++)
            {
                var progress = ProgressChanged;
                if (progress != null)
                    progress(this, new ProgressChangedEventArgs(Action.ACTION_TRANSFERRING_IMAGE, i * 100f / count));
                _images.Add(pages == null ? BlankPage() : LoadPage(pages[i]));
                var acquired = ImageAcquired;
                if (acquired != null)
                    acquired(this, EventArgs.Empty);
            }
            if (CancelTransfer)
            {
                ErrorCode = ErrorCode.Cancelled;
                ErrorString = "The transfer was cancelled.";
            }
            if (DisableAfterAcquire)
                DataSourceState = DataSourceState.Opened;
            RaiseCompleted();
        }

        void RaiseCompleted()
        {
            var completed = ScanCompleted;
            if (completed != null)
                completed(this, EventArgs.Empty);
        }

        static List<string> PageFiles()
        {
            var dir = Environment.GetEnvironmentVariable("VSTWAIN_STANDIN_PAGES");
            if (string.IsNullOrEmpty(dir) || !Directory.Exists(dir))
                return null;
            var files = new List<string>();
            foreach (var f in Directory.GetFiles(dir))
            {
                var ext = Path.GetExtension(f).ToLowerInvariant();
                if (ext == ".tif" || ext == ".tiff" || ext == ".png" || ext == ".bmp" || ext == ".jpg" || ext == ".jpeg")
                    files.Add(f);
            }
            files.Sort(StringComparer.Ordinal);
            return files.Count == 0 ? null : files;
        }

        static Image LoadPage(string file)
        {
            using (var image = Image.FromFile(file))
                return new Bitmap(image);
        }

        static Image BlankPage()
        {
            var page = new Bitmap(850, 1100);
            using (var g = Graphics.FromImage(page))
                g.Clear(Color.White);
            return page;
        }

        public int NumImages { get { return _images.Count; } }

        /// <summary>A copy of the page; the caller disposes it.</summary>
        public Image GetImage(int index)
        {
            return new Bitmap(_images[index]);
        }

        // Image clean-up; the stand-in leaves the page as it is.
        public void DespeckleImage(int index, int level1, int level2, int radius, int maxSize) { }
        public void DeskewImage(int index, BorderColor borderColor, int scanIntervalX, int scanIntervalY) { }
        public void DetectImageBorder(int index, int borderSize, int scanIntervalX, int scanIntervalY) { }

        // Capability query: the stand-in supports no capabilities.
        public int Capability { get; set; }
        public CapType CapType { get; set; }
        public CapValueType CapValueType { get; private set; }
        public int CapNumItems { get; private set; }
        public float[] CapItems { get; private set; } = new float[0];
        public string[] CapStringItems { get; private set; } = new string[0];
        public float CapValue { get; private set; }
        public string CapStringValue { get; private set; } = string.Empty;
        public float CapDefValue { get; private set; }
        public float CapMinValue { get; private set; }
        public float CapMaxValue { get; private set; }
        public float CapStepSize { get; private set; }

        public void GetCap()
        {
            CapNumItems = 0;
            CapItems = new float[0];
            CapStringItems = new string[0];
        }

        // Device facts, read by reflection.
        public float BrightnessMaxValue { get { return 1000f; } }
        public float BrightnessMinValue { get { return -1000f; } }
        public float ContrastMaxValue { get { return 1000f; } }
        public float ContrastMinValue { get { return -1000f; } }
        public bool DeviceOnline { get { return DataSourceState != DataSourceState.NotOpen; } }
        /// <summary>
        /// These are fixed to no duplex, no feeder and no paper sensing. The real SDK reads them
        /// from the device's capabilities.
        /// </summary>
        public DuplexMode Duplex { get { return DuplexMode.Off; } }
        public bool FeederLoaded { get { return false; } }
        public bool FeederPresent { get { return false; } }
        public bool PaperDetectable { get { return false; } }

        // Scan settings, copied to and from the scanner options by reflection.
        public bool AutoBright { get; set; } = true;
        public bool AutoCleanBuffer { get; set; } = true;
        public bool AutoFeed { get; set; } = true;
        public float Brightness { get; set; }
        public float Contrast { get; set; }
        public bool DuplexEnabled { get; set; }
        public bool FeederEnabled { get; set; }
        public FileFormat FileFormat { get; set; } = FileFormat.Tiff;
        public bool IsLoggingEnabled { get; set; }
        public string LogFilePath { get; set; } = string.Empty;
        public PageSize PageSize { get; set; } = PageSize.None;
        public PixelFlavor PixelFlavor { get; set; } = PixelFlavor.Chocolate;
        public PixelType PixelType { get; set; } = PixelType.Gray;
        public int Resolution { get; set; } = 100;
        public TransferMode TransferMode { get; set; } = TransferMode.Native;

        public void Dispose()
        {
            foreach (var image in _images)
                image.Dispose();
            _images.Clear();
            DataSourceState = DataSourceState.NotOpen;
        }
    }
}
