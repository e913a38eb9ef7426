namespace PelvaVio.Client.Scanner.Interfaces
{
    /// <summary>
    /// IScanOptions.PixelType as an enum; the values are the indexes of IScanOptions.PixelTypeTypes.
    /// </summary>
    public enum ScannerBitDepth
    {
        BlackWhite = PixelType.BW,
        Greyscale = PixelType.Gray,
        Color = PixelType.Color,
    }
}
