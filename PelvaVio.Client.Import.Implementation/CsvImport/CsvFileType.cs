/*
 * Enumerates CSV source formats; eFileCabinet, listed first, is the default value.
 */
namespace PelvaVio.Client.Import.Implementation.CsvImport
{
    public enum CsvFileType
    {
        eFileCabinet,
        Outlook,
        BelnoRen
    }
}
