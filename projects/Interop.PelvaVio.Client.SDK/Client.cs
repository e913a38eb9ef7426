// The product's own COM type library PelvaVio.Client.SDK.tlb, written as .NET declarations: the
// entry interfaces. The co-classes are PelvaVio.Client.SDK.dll's BelnoRenClient (ProgId
// "BelnoRen.Client.SDK", implements IBelnoRenClientSDK) and BelnoRenToolbar (ProgId
// "BelnoRen.Toolbar.1", implements ICustomToolbar).
using System;
using System.Runtime.InteropServices;

namespace Interop.PelvaVio.Client.SDK
{
    /// <summary>
    /// Version of the SDK an outside program talks to.
    /// </summary>
    [ComVisible(true), Guid("02461A97-E4EA-42FD-905C-569BE9872832"), InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface ISDKVersion
    {
        int Major { get; }
        int Minor { get; }
    }

    /// <summary>
    /// The client object: connection to the running client, sign-in, licence unlock and opening
    /// an application context for a record of the host program.
    /// </summary>
    [ComVisible(true), Guid("389C206F-5A1E-4CC4-A30D-1EB3D5DABB3F"), InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IBelnoRenClientSDK
    {
        ISDKVersion SDKVersion { get; }
        ClientConnectionState ConnectionState { get; }
        void InitiateLogon();
        void Unlock(string clientId);
        ClientConnectionState Logon();
        IApplicationContext Open(string applicationType, string applicationId, string suggestedTitle);
    }

    /// <summary>
    /// The toolbar control a host program places in its window.
    /// </summary>
    [ComVisible(true), Guid("AC391907-967E-4C76-80FC-9B332C40C481"), InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface ICustomToolbar
    {
        [DispId(458753)]
        bool BackgroundGradient { get; set; }
        [DispId(458754)]
        int BackgroundColor { get; set; }
        [DispId(458755)]
        int BackgroundGradientColor { get; set; }
        [DispId(458756)]
        void Unlock(string clientId);
        [DispId(458757)]
        IApplicationContext OpenToolbar(string applicationType, string applicationId, string title);
    }

    /// <summary>
    /// Progress of a long operation (upload, download), implemented by the caller.
    /// </summary>
    [ComVisible(true), Guid("E59A1816-E8D4-4CC1-AFA1-7D4CBB0374D8"), InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IProgressMonitor
    {
        void SetProgress(int percentComplete, string statusMessage);
        void Complete(OperationStatus status, string errorMessage);
    }
}
