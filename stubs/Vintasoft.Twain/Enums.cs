// Stand-in for the Vintasoft.Twain SDK, written for this project: the enumerations its callers use.
namespace Vintasoft.Twain
{
    public enum DataSourceState { StateNone, NotOpen, Opened, Enabled }

    public enum ErrorCode { NoError, Failed, Cancelled, NotRegistered, NoSource }

    public enum UnitOfMeasure { UOM_INCHES, UOM_CENTIMETERS, UOM_PIXELS }

    public enum Action { ACTION_NONE, ACTION_TRANSFERRING_IMAGE, ACTION_DESKEWING, ACTION_DESPECKLING, ACTION_DETECTING_BOUNDS, ACTION_ROTATING }

    public enum BorderColor { AutoDetect, Black, White }

    public enum CapType { CurrentValue, DefaultValue, SupportedValues, SupportedValuesRange }

    /// <summary>Item types of a capability; the string types come last, as callers compare with &gt;= String32.</summary>
    public enum CapValueType { Int8, Int16, Int32, UInt8, UInt16, UInt32, Bool, Fix32, Frame, String32, String64, String128, String255 }

    public enum DeviceCapability { SupportedCaps = 0x1005 }

    public enum DuplexMode { Off, SinglePass, DoublePass }

    public enum FileFormat { Tiff, Pict, Bmp, Xbm, Jfif, Fpx, TiffMulti, Png, Spiff, Exif }

    public enum PageSize { None, A4, B5, UsLetter, UsLegal }

    public enum PixelFlavor { Chocolate, Vanilla }

    public enum PixelType { BW, Gray, RGB }

    public enum TransferMode { Native, Memory, File }
}
