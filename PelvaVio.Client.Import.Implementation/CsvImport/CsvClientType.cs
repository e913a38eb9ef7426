/*
 * Enumerates client categories for CSV import; Individual, listed first, is the default zero
 * value.
 */
namespace PelvaVio.Client.Import.Implementation.CsvImport
{
    internal enum CsvClientType
    {
        Individual,
        Benefit,
        Corporate,
        Estate,
        Exempt,
        Fiduciary,
        NonResident,
        Organizer,
        Partnership,
        SCorporate
    }
}
