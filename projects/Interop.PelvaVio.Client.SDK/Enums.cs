// The product's own COM type library PelvaVio.Client.SDK.tlb, written as .NET declarations (what
// tlbimp would give as Interop.PelvaVio.Client.SDK.dll): the enums of the SDK's object model.
// One set of member names, taken from what 052's implementations return and what 051/054 test.
using System;
using System.Runtime.InteropServices;

namespace Interop.PelvaVio.Client.SDK
{
    /// <summary>
    /// Connection of the running client as the SDK sees it. A set of problems: Connected when the
    /// client is online and signed in, else SignedOut and/or NetworkDown.
    /// </summary>
    [Flags]
    [Guid("6FB90694-ACAE-4A87-8CA9-3D105B2F77F7")]
    public enum ClientConnectionState
    {
        Connected = 0,
        SignedOut = 1,
        NetworkDown = 2,
    }

    /// <summary>
    /// How an application context (a record of the host program) relates to a vault folder.
    /// </summary>
    [Guid("B2B50716-A7CC-47B7-ACAE-FEA1E99F83D9")]
    public enum ContextAssociationState
    {
        /// <summary>Not known yet (closed, signed out, network down).</summary>
        Unknown = 0,
        /// <summary>The host record has no vault folder yet; waiting for the user to provision it.</summary>
        Unassociated = 1,
        /// <summary>The host record is linked to a vault folder.</summary>
        Associated = 2,
        /// <summary>The host record is linked, but the user may not open the folder.</summary>
        NoAccess = 3,
    }

    /// <summary>
    /// State of one document in the vault.
    /// </summary>
    [Guid("B890A34A-DF14-4526-A450-C9C55660822E")]
    public enum DocumentState
    {
        /// <summary>Uploaded completely and readable.</summary>
        DocumentAvailable = 0,
        /// <summary>Its upload has not completed yet (still transferring or paused).</summary>
        PendingResume = 1,
        /// <summary>Uploaded, but the user may not read it.</summary>
        NoAccess = 2,
    }

    /// <summary>
    /// Order of a document list: a direction flag combined with a field flag (no field flag = by
    /// source).
    /// </summary>
    [Flags]
    [Guid("94C112BD-17DE-4BA0-813D-FA9B8D2FA22C")]
    public enum DocumentSortOrder
    {
        NoSortOrder = 0,
        Ascending = 1,
        Descending = 2,
        Name = 4,
        Date = 8,
    }

    /// <summary>
    /// Result of an operation reported to an IProgressMonitor, or the status of an upload.
    /// </summary>
    [Guid("5A3F1F8C-044C-4348-8C92-A98FFC1DA37C")]
    public enum OperationStatus
    {
        OperationComplete = 0,
        OperationError = 1,
        InProgress = 2,
        NotFound = 3,
    }
}
