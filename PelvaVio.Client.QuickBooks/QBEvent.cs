using System;
using System.Xml;
using PelvaVio.Client.Common.Interfaces;
using PelvaVio.Client.Common.Interfaces.Events;
using PelvaVio.Client.ContextManagement.Interfaces;
using PelvaVio.Core.Log;

namespace PelvaVio.Client.QuickBooks
{
    /// <summary>
    /// An event QuickBooks sends to the integration as qbXML (QBXML/QBXMLEvents/...): a company
    /// file event (UIEvent) or a menu/window event (UIExtensionEvent). Create parses the message;
    /// Publish turns it into the client's application event.
    /// </summary>
    internal abstract class QBEvent
    {
        protected static readonly ILog Logger = LogManager.GetLogger();

        protected string _companyFilePath;

        public string CompanyFilePath
        {
            get { return _companyFilePath; }
        }

        public virtual bool IsOpen
        {
            get { return false; }
        }

        public virtual bool IsClose
        {
            get { return false; }
        }

        public virtual bool IsTransactionDetails
        {
            get { return false; }
        }

        public abstract HostInfo Host { get; }

        public abstract void Publish();

        /// <summary>
        /// Parses a QuickBooks event message. Returns null for a message holding no event this
        /// integration handles.
        /// </summary>
        public static QBEvent Create(string message)
        {
            var doc = new XmlDocument();
            doc.LoadXml(message);
            XmlNode events = doc.SelectSingleNode("//QBXMLEvents");
            if (events == null)
                return null;

            foreach (XmlNode node in events.ChildNodes)
            {
                if (node.Name == "CompanyFileEventRs" || node.Name == "UIEvent")
                    return new UIEvent(node);
                if (node.Name == "UIExtensionEvent")
                    return new UIExtensionEvent(node);
            }

            Logger.InfoFormat("Ignoring QuickBooks event {0}", events.InnerXml);
            return null;
        }

        /// <summary>
        /// Reads the HostInfo element (ProductName, MajorVersion, MinorVersion, Country) of an event.
        /// The window handles are looked up later, when first needed.
        /// </summary>
        protected static HostInfo GetHostInfo(XmlNode node)
        {
            string productName = string.Empty, country = string.Empty;
            int majorVersion = 0, minorVersion = 0;
            foreach (XmlNode childNode in node.ChildNodes)
            {
                if (childNode.Name == "ProductName")
                    productName = childNode.InnerText;
                else if (childNode.Name == "MajorVersion")
                    int.TryParse(childNode.InnerText, out majorVersion);
                else if (childNode.Name == "MinorVersion")
                    int.TryParse(childNode.InnerText, out minorVersion);
                else if (childNode.Name == "Country")
                    country = childNode.InnerText;
            }
            return new QBHostInfo(IntPtr.Zero, IntPtr.Zero, "QuickBooks", productName, majorVersion, minorVersion, country);
        }

        /// <summary>
        /// Hands an application event for this event's host to the inform dispatcher.
        /// </summary>
        protected void Dispatch(IApplicationEvent evnt)
        {
            ServiceManager.Instance.Get<IInformDispatcher>().InformApplicationEvent(Host, evnt);
        }
    }
}
