using System;
using System.Runtime.InteropServices;

namespace Interop.QBFC7
{
    /// <summary>
    /// The QuickBooks session. There is no QuickBooks on this machine: opening the connection fails
    /// the way QBFC fails when QuickBooks cannot be started, so callers see that no company file is open.
    /// </summary>
    public class QBSessionManager
    {
        /// <summary>QBFC's HRESULT for "Could not start QuickBooks."</summary>
        public const int CouldNotStartQuickBooks = unchecked((int)0x80040408);

        private bool _connected;
        private string _companyFile = string.Empty;

        public void OpenConnection2(string appID, string appName, ENConnectionType connType)
        {
            throw new COMException("Could not start QuickBooks.", CouldNotStartQuickBooks);
        }

        public void BeginSession(string qbFile, ENOpenMode openMode)
        {
            if (!_connected)
                throw new COMException("A connection to QuickBooks has not been opened.", CouldNotStartQuickBooks);
            _companyFile = qbFile ?? string.Empty;
        }

        public void EndSession()
        {
            _companyFile = string.Empty;
        }

        public void CloseConnection()
        {
            _connected = false;
        }

        public string GetCurrentCompanyFileName()
        {
            return _companyFile;
        }

        public IMsgSetRequest CreateMsgSetRequest(string country, short qbXMLMajorVersion, short qbXMLMinorVersion)
        {
            throw new COMException("A session with QuickBooks has not been begun.", CouldNotStartQuickBooks);
        }

        public IMsgSetResponse DoRequests(IMsgSetRequest request)
        {
            throw new COMException("A session with QuickBooks has not been begun.", CouldNotStartQuickBooks);
        }

        public IMsgSetResponse DoRequestsFromXMLString(string qbXMLRequest)
        {
            throw new COMException("A session with QuickBooks has not been begun.", CouldNotStartQuickBooks);
        }
    }
}
