/*
 * Dual COM interfaces for integrated apps. IPTIntegrationInfo gives one app's id, display name,
 * client-data and print flags, and print location. IPTIntegrationInfos is an indexed list read
 * through Count and GetIntegrationInfo.
 */
using System;
using System.Runtime.InteropServices;

namespace Intuit.Applications.PTDesktopSDK.Core.Interface
{
    [Guid("3C5C303B-3974-4A29-AC29-C789E7DA44D2")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [ComVisible(true)]
    public interface IPTIntegrationInfo
    {
        string AppId { get; }
        string DisplayName { get; }
        bool ClientDataAccessAllowed { get; }
        bool PrintIntegration { get; }
        string PrintIntegrationLocation { get; }

    }
    [Guid("280E71C3-D3CB-4A74-8DAD-FC5515C639D6")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [ComVisible(true)]
    public interface IPTIntegrationInfos
    {
        int Count { get; }
        IPTIntegrationInfo GetIntegrationInfo(int index);
    }
}
