// Stand-in for QuickBooks' SDK (QBFC 7) session, written for this project: QuickBooks is a host program.
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Runtime.Remoting;
using System.Xml;

namespace Interop.QBFC7
{
    /// <summary>
    /// The QuickBooks session. QuickBooks here is the stand-in QuickBooks program
    /// (QuickBooksCompany): while it is not running, opening the connection fails the way QBFC fails
    /// when QuickBooks cannot be started. A session opens the company file QuickBooks has open (an
    /// empty name) or the named one; requests are answered from that company file.
    /// </summary>
    public class QBSessionManager
    {
        /// <summary>QBFC's HRESULT for "Could not start QuickBooks."</summary>
        public const int CouldNotStartQuickBooks = unchecked((int)0x80040408);
        /// <summary>QBFC's HRESULT when QuickBooks has another company file open.</summary>
        public const int DifferentCompanyOpen = unchecked((int)0x80040410);

        private bool _connected;
        private string _companyFile = string.Empty;

        public void OpenConnection2(string appID, string appName, ENConnectionType connType)
        {
            if (!QuickBooksCompany.IsRunning)
                throw new COMException("Could not start QuickBooks.", CouldNotStartQuickBooks);
            _connected = true;
        }

        public void BeginSession(string qbFile, ENOpenMode openMode)
        {
            if (!_connected)
                throw new COMException("A connection to QuickBooks has not been opened.", CouldNotStartQuickBooks);
            string open = QuickBooksCompany.OpenCompanyFile;
            string file = string.IsNullOrEmpty(qbFile) ? open : qbFile;
            if (string.IsNullOrEmpty(file))
                throw new COMException("QuickBooks has no company file open.", QuickBooksCompany.CouldNotOpenFile);
            if (!string.IsNullOrEmpty(open) && !string.Equals(Path.GetFullPath(open), Path.GetFullPath(file), StringComparison.OrdinalIgnoreCase))
                throw new COMException("The QuickBooks company data file is currently open in a mode other than the one specified by your application.", DifferentCompanyOpen);
            QuickBooksCompany.Load(file);
            _companyFile = file;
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
            AssertSession();
            XmlDocument doc = new XmlDocument();
            XmlElement root = (XmlElement)doc.AppendChild(doc.CreateElement("QBXML"));
            XmlElement set = (XmlElement)root.AppendChild(doc.CreateElement("QBXMLMsgsRq"));
            set.SetAttribute("onError", "stop");
            return QbxmlObject.Create<IMsgSetRequest>(set, true);
        }

        public IMsgSetResponse DoRequests(IMsgSetRequest request)
        {
            AssertSession();
            QbxmlObject set = (QbxmlObject)RemotingServices.GetRealProxy(request);
            return QuickBooksCompany.Process(_companyFile, set.Element);
        }

        public IMsgSetResponse DoRequestsFromXMLString(string qbXMLRequest)
        {
            AssertSession();
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(qbXMLRequest);
            return QuickBooksCompany.Process(_companyFile, (XmlElement)doc.SelectSingleNode("//QBXMLMsgsRq"));
        }

        private void AssertSession()
        {
            if (string.IsNullOrEmpty(_companyFile))
                throw new COMException("A session with QuickBooks has not been begun.", CouldNotStartQuickBooks);
        }
    }
}
