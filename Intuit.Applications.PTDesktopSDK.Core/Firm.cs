/*
 * Plain holder that pairs a firm's identifier with its name.
 */
namespace Intuit.Applications.PTDesktopSDK.Core
{
    using System;

    public class Firm
    {
        public String FirmID { get; set; }
        public String FirmName { get; set; }
    }
}
