/*
 * COM-visible indexed collection of integration descriptions; COM callers read Count, then fetch
 * each entry by index.
 */
using System.Runtime.InteropServices;

namespace Intuit.Applications.PTDesktopSDK.Core.Interface
{
    [ComVisible(true)]
    [Guid("280E71C3-D3CB-4A74-8DAD-FC5515C639D6")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IPTIntegrationInfos
    {
        int Count { get; }

        IPTIntegrationInfo GetIntegrationInfo(int index);
    }
}
