// The product's own COM type library PelvaVio.Client.SDK.Utils.tlb, written as .NET declarations.
// The co-class is PelvaVio.Client.SDK.dll's BelnoRenClientUtils (ProgId "BelnoRen.Client.Utils").
using System;
using System.Runtime.InteropServices;

namespace Interop.PelvaVio.Client.SDK.Utils
{
    /// <summary>
    /// Utilities for host programs: access to a QuickBooks company file's vault link.
    /// </summary>
    [ComVisible(true), Guid("3D547588-EAA8-4BC1-993A-8230E5F0E5DE"), InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IBelnoRenClientUtils
    {
        IBelnoRenQBDataAccess CreateQBDataAccess(string companyFilePath, string appName);
        IBelnoRenQBDataAccess CreateQBDataAccessEx(string companyFilePath, string appName, bool launchQuickBooks);
    }

    /// <summary>
    /// The application context stored in a QuickBooks company file.
    /// </summary>
    [ComVisible(true), Guid("B8505FC8-40B4-440F-AA91-8F38A052EC7D"), InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IBelnoRenQBDataAccess
    {
        string ApplicationId { get; }
        string ApplicationType { get; }
        string Title { get; }
        void WriteAssociation(string applicationId);
    }
}
