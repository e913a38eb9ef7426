// Stand-in for the sharpPDF library, written for this project: its enumerators namespace, which 051's
// ScannerDlg imports. The stand-in has one page size list; addPage takes explicit sizes.
namespace sharpPDF.Enumerators
{
    /// <summary>Predefined page sizes, in points (width x height).</summary>
    public enum predefinedPageSize
    {
        csSharpPDFFormat,
        csA4Page,
        csLetterPage,
    }
}
