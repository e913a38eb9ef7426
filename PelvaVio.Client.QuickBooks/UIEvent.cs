/*
 * Reads a company-file open or close notification from its XML node and republishes it to the
 * application as an OpenEvent or CloseEvent through the inform dispatcher. The constructor fills
 * the file path, host and flags, and Publish then builds QuickBooks details from them.
 */
using System.Xml;

using PelvaVio.Client.Common.Interfaces;
using PelvaVio.Client.Common.Interfaces.Events;
using PelvaVio.Client.ContextManagement.Interfaces;

namespace PelvaVio.Client.QuickBooks
{
	internal class UIEvent : QBEvent
	{
		private bool _open;
		private bool _close;
		private bool _newCompany;
        private bool _automaticLogin;
        private HostInfo _hostInfo;

        public override bool IsClose
		{
			get
			{
				return _close;
			}
		}

		public override bool IsOpen
		{
			get
			{
				return _open;
			}
        }

        /// <summary>
        /// Unrecognized child elements are ignored, so a missing element leaves its field at the
        /// default.
        /// </summary>
        internal UIEvent(XmlNode node)
		{
			foreach (XmlNode childNode in node.ChildNodes)
            {
                if (childNode.Name == "CompanyFilePath")
                {
                    _companyFilePath = childNode.InnerText;
                }
                else if (childNode.Name == "HostInfo")
                {
                    _hostInfo = GetHostInfo(childNode);
                }
                else if (childNode.Name == "CompanyFileEvent")
                {
                    foreach (XmlNode optionNode in childNode.ChildNodes)
                    {
                        if (optionNode.Name == "CompanyFileEventOperation")
                        {
                            // Open and Close are matched exactly and case-sensitively; any other
                            // operation text sets neither flag.
                            if (optionNode.InnerText == "Open")
                                _open = true;
                            if (optionNode.InnerText == "Close")
                                _close = true;
                        }
                        else if (optionNode.Name == "IsNewCompany")
                        {
                            // bool.Parse accepts only true or false, in any letter case, and
                            // otherwise throws a FormatException that escapes the constructor.
                            _newCompany = bool.Parse(optionNode.InnerText);
                        }
                        else if (optionNode.Name == "IsAutomaticLogin")
                        {
                            _automaticLogin = bool.Parse(optionNode.InnerText);
                        }
                    }
                }
            }
        }

        public override HostInfo Host
        {
            get { return _hostInfo; }
        }

        public override void Publish()
        {
            var details = new QuickBooksDetails(_companyFilePath, _hostInfo);
            // Open is checked first, so if both flags were set only the open event is sent; with
            // neither set nothing is published.
            if (IsOpen)
                InformDispatcher.InformApplicationEvent( _hostInfo, new OpenEvent(details, _newCompany));
            else
            if (IsClose)
                InformDispatcher.InformApplicationEvent( _hostInfo, new CloseEvent(details));
        }

        /// <summary>
        /// Looked up from ServiceManager on every access rather than cached.
        /// </summary>
        private IInformDispatcher InformDispatcher
        {
            get { return ServiceManager.Instance.Get<IInformDispatcher>(); }
        }
	}
}
