/*
 * Defines a bindable set of scanner options that raises change notifications and is backed by a
 * ScannerSettings object. Brightness and Contrast come with read-only minimum and maximum bounds.
 * Choices such as PageSize, PixelType, PixelFlavor, FileFormat and TransferMode are ints, each
 * with a matching array of type names. Read-only flags such as DeviceOnline, FeederPresent and
 * FeederLoaded report the device's state.
 */
using System.ComponentModel;

namespace PelvaVio.Client.Scanner.Interfaces
{
    public interface IScanOptions : INotifyPropertyChanged
    {
        ScannerSettings Settings { get; set; }

        /// <summary>
        /// SetDefaults and Save act on the whole option set rather than on one value.
        /// </summary>
        void SetDefaults();
        void Save();

        bool AutoBright { get; set; }
        bool AutoCleanBuffer { get; set; }
        bool AutoFeed { get; set; }
        float Brightness { get; set; }
        float BrightnessMaxValue { get; }
        float BrightnessMinValue { get; }
        float Contrast { get; set; }
        float ContrastMaxValue { get; }
        float ContrastMinValue { get; }
        bool DeviceOnline { get; }
        bool DisableAfterAcquire { get; set; }
        int Duplex { get; }
        bool DuplexEnabled { get; set; }
        string[] DuplexTypes { get; }
        bool FeederEnabled { get; set; }
        bool FeederLoaded { get; }
        bool FeederPresent { get; }
        int FileFormat { get; set; }
        string[] FileFormatTypes { get; }
        bool IsLoggingEnabled { get; set; }
        string LogFilePath { get; set; }
        int PageSize { get; set; }
        string[] PageSizeTypes { get; }
        bool PaperDetectable { get; }
        int PixelFlavor { get; set; }
        string[] PixelFlavorTypes { get; }
        int PixelType { get; set; }
        string[] PixelTypeTypes { get; }
        int Resolution { get; set; }
        int ScannerId { get; set; }
        string ScannerName { get; set; }
        bool ShowIndicators { get; set; }
        bool ShowUI { get; set; }
        bool InvertBlackAndWhite { get; set; }
        int TransferMode { get; set; }
        string[] TransferModeTypes { get; }
    }
}
