/*
 * COM-visible product enum; Undefined is value zero and the default, and it has no mapping in the
 * signup conversion.
 */
using System.Runtime.InteropServices;

namespace Intuit.Applications.PTDesktopSDK.Core
{
    [ComVisible(true)]
    [Guid("1FD08765-949D-4F89-BE18-19D163D2AF64")]
    public enum ProductType
    {
        Undefined,
        Lacerte2013,
        ProSeries2013,
        ProSeriesBasic2013
    }
}
