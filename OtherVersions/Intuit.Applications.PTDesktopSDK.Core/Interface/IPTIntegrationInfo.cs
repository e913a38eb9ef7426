/*
 * COM-visible, read-only description of one integration: app ID, display name, flags for client
 * data access and print integration, and the print integration location.
 */
using System.Runtime.InteropServices;

namespace Intuit.Applications.PTDesktopSDK.Core.Interface
{
    [ComVisible(true)]
    [Guid("3C5C303B-3974-4A29-AC29-C789E7DA44D2")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IPTIntegrationInfo
    {
        string AppId { get; }

        string DisplayName { get; }

        bool ClientDataAccessAllowed { get; }

        bool PrintIntegration { get; }

        string PrintIntegrationLocation { get; }
    }
}
