namespace Intuit.Applications.PTDesktopSDK.Interface
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// What a document system needs to pick up printed returns: the folder the tax program drops
    /// them in, and how it is told a return arrived (window message, named event, process).
    /// </summary>
    [ComVisible(true)]
    [Guid("5B0E7F0C-3C61-4E8A-9B8E-0D1C2A6F4B71")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IPTPrintIntegration
    {
        string PrintIntegrationLocation { get; }

        int PrintIntegrationMessage { get; }

        string PrintNamedEventDescription { get; }

        string ProcessNameForWMCopyDataMsg { get; }
    }
}
