/*
 * COM-visible enum of return kinds; Individual is the first member, value zero, so an unset
 * TaxType reads as Individual.
 */
using System.Runtime.InteropServices;

namespace Intuit.Applications.PTDesktopSDK.Core
{
    [ComVisible(true)]
    [Guid("4650799A-8ACD-4F15-9FEB-E7EFFE1A1288")]
    public enum TaxType
    {
        Individual,
        Partnership,
        Corporate,
        SCorporate,
        Fiduciary,
        Exempt,
        Estate,
        Gift,
        Benefit,
        NonResident,
        Organizer
    }
}
