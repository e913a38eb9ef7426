/*
 * Copies a core Firm's ID and name into a COM-visible object exposed through IPTFirm.
 */
using Intuit.Applications.PTDesktopSDK.Interface;
using System;
using System.Runtime.InteropServices;

namespace Intuit.Applications.PTDesktopSDK
{
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [Guid("6A13B8D0-0099-422F-9844-8DA0170DCAC0")]
    internal class PTFirm : IPTFirm
    {
        public string FirmID { get; set; }
        public string FirmName { get; set; }

        /// <summary>
        /// A null pFirm throws NullReferenceException; later property changes do not reach pFirm.
        /// </summary>
        public PTFirm(Core.Firm pFirm)
        {
            this.FirmID = pFirm.FirmID;
            this.FirmName = pFirm.FirmName;
        }
    }
}
