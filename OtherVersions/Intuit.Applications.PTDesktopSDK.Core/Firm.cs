/*
 * Plain holder that pairs a firm identifier with its name.
 */
namespace Intuit.Applications.PTDesktopSDK.Core
{
    public class Firm
    {
        public string FirmID { get; set; }
        public string FirmName { get; set; }
    }
}
