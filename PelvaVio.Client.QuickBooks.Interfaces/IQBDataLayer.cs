/*
 * Opens an IQBDataAccess for a company file; version is passed by ref, so the implementation may
 * replace the caller's QBVersion.
 */
using Interop.QBFC7;

namespace PelvaVio.Client.QuickBooks.Interfaces
{
    public interface IQBDataLayer
    {
        IQBDataAccess Create(string fileName, ref QBVersion version);
        IQBDataAccess Create(string fileName, string appName, ref QBVersion version);
        IQBDataAccess Create(string fileName, string appName, ENConnectionType connectionType, ref QBVersion version);
    }
}
