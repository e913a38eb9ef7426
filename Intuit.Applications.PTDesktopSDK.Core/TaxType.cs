using System;
using System.Runtime.InteropServices;

namespace Intuit.Applications.PTDesktopSDK.Core
{
    /// <summary>
    /// Exposed to COM with implicit values Individual = 0 through Organizer = 10. Inserting or
    /// reordering members changes the numbers COM callers send.
    /// </summary>
    [Guid("4650799A-8ACD-4F15-9FEB-E7EFFE1A1288")]
    [ComVisible(true)]
    public enum TaxType
    {
        /// <summary>
        /// Individual
        /// </summary>
        Individual,
        /// <summary>
        /// Partnership.
        /// </summary>
        Partnership,
        /// <summary>
        /// Corporate.
        /// </summary>
        Corporate,
        /// <summary>
        /// SCorporate.
        /// </summary>
        SCorporate,
        /// <summary>
        /// Fiduciary.
        /// </summary>
        Fiduciary,
        /// <summary>
        /// Exempt.
        /// </summary>
        Exempt,
        /// <summary>
        /// Estate.
        /// </summary>
        Estate,
        /// <summary>
        /// Gift.
        /// </summary>
        Gift,
        /// <summary>
        /// FBC.
        /// </summary>
        Benefit,
        /// <summary>
        /// NONRES.
        /// </summary>
        NonResident,
        /// <summary>
        /// Organizer.
        /// </summary>
        Organizer,
        // Other names the ProSeries integration uses for the same members, in the same order.
        F709 = Individual,
        F706 = Partnership,
        F7213 = Corporate,
        F7216 = SCorporate,
        F990 = Fiduciary,
        F990PF = Exempt,
        F990T = Estate,
        F1041 = Gift,
        F1041QFT = NonResident,
        F1120 = Organizer
    }

}
