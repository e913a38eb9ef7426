/*
 * Declares the read-only client record handed to COM callers: an identifier, display name, tax
 * type, tax ID, multi-year identifier, and emails and phone, work, cell and fax numbers for the
 * client and spouse. The dual interface lets callers bind early or late.
 */
namespace Intuit.Applications.PTDesktopSDK.Interface
{
    using System.Runtime.InteropServices;

    [ComVisible(true)]
    [Guid("A773F42F-C918-4DA1-AD8E-EBDC5240793F")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IPTClient
    {
        string ClientID { get; }
        string DisplayName { get; }
        PTTaxType TaxType { get; }
        string Email { get; }
        string PhoneNumber { get; }
        string FaxNumber { get; }
        string SpouseEmail { get; }
        string SpousePhoneNumber { get; }
        string SpouseFaxNumber { get; }
        string TaxId { get; }
        string MultiYearGUID { get; }
        string WorkNumber { get; }
        string CellNumber { get; }
        string SpouseWorkNumber { get; }
        string SpouseCellNumber { get; }
    }
}
