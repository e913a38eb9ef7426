namespace PelvaVio.Client.Scanner.Interfaces
{
    /// <summary>
    /// Values of IScanOptions.PixelType, the indexes of IScanOptions.PixelTypeTypes.
    /// </summary>
    public static class PixelType
    {
        public const int BW = 0;
        public const int Gray = 1;
        public const int Color = 2;
    }
}
