namespace PelvaVio.Client.Scanner.Interfaces
{
    /// <summary>
    /// IScanOptions.Duplex as an enum; the values are the indexes of IScanOptions.DuplexTypes.
    /// </summary>
    public enum ScannerDuplex
    {
        DuplexNone = Duplex.None,
        DuplexSinglePass = Duplex.SinglePass,
        DuplexDoublePass = Duplex.DoublePass,
    }
}
