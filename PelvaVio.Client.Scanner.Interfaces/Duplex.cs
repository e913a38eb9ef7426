namespace PelvaVio.Client.Scanner.Interfaces
{
    /// <summary>
    /// Values of IScanOptions.Duplex, the indexes of IScanOptions.DuplexTypes.
    /// </summary>
    public static class Duplex
    {
        public const int None = 0;
        public const int SinglePass = 1;
        public const int DoublePass = 2;
    }
}
