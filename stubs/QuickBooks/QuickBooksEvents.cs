/*
 * Builds each event as a whole qbXML document string, under QBXML/QBXMLEvents, with the company
 * path and fixed HostInfo.
 */
using System.Xml;

namespace QuickBooks.StandIn
{
    /// <summary>
    /// The qbXML event messages QuickBooks sends to an integrated application's event callback.
    /// </summary>
    internal static class QuickBooksEvents
    {
        public const string ProductName = "QuickBooks Pro 2009 (stand-in)";

        /// <summary>A company file event: operation "Open" or "Close".</summary>
        public static string CompanyFileEvent(string companyFile, string operation)
        {
            XmlDocument doc;
            XmlElement e = Event(out doc, "UIEvent", companyFile);
            XmlElement fileEvent = Add(e, "CompanyFileEvent", null);
            Add(fileEvent, "CompanyFileEventOperation", operation);
            // Both flags are always false in this stub, unlike QuickBooks, which reports a newly
            // created company or an automatic login.
            Add(fileEvent, "IsNewCompany", "false");
            Add(fileEvent, "IsAutomaticLogin", "false");
            return doc.OuterXml;
        }

        /// <summary>A click on one of the integration's menu items (its event tag).</summary>
        public static string MenuEvent(string companyFile, string eventTag)
        {
            XmlDocument doc;
            XmlElement e = Event(out doc, "UIExtensionEvent", companyFile);
            Add(e, "EventTag", eventTag);
            return doc.OuterXml;
        }

        /// <summary>The window of a transaction (TxnType, TxnID) or list entry (ListType, ListID) is current.</summary>
        public static string CurrentWindowEvent(string companyFile, bool transaction, string type, string id)
        {
            XmlDocument doc;
            XmlElement e = Event(out doc, "UIExtensionEvent", companyFile);
            Add(e, "EventTag", "TransactionDetails");
            XmlElement window = Add(e, "CurrentWindow", null);
            Add(window, transaction ? "TxnType" : "ListType", type);
            Add(window, transaction ? "TxnID" : "ListID", id);
            return doc.OuterXml;
        }

        private static XmlElement Event(out XmlDocument doc, string name, string companyFile)
        {
            doc = new XmlDocument();
            doc.AppendChild(doc.CreateXmlDeclaration("1.0", null, null));
            XmlElement events = (XmlElement)doc.AppendChild(doc.CreateElement("QBXML")).AppendChild(doc.CreateElement("QBXMLEvents"));
            XmlElement e = Add(events, name, null);
            Add(e, "CompanyFilePath", companyFile);
            XmlElement host = Add(e, "HostInfo", null);
            Add(host, "ProductName", ProductName);
            Add(host, "MajorVersion", "19");
            Add(host, "MinorVersion", "0");
            Add(host, "Country", "US");
            return e;
        }

        private static XmlElement Add(XmlElement parent, string name, string text)
        {
            XmlElement e = (XmlElement)parent.AppendChild(parent.OwnerDocument.CreateElement(name));
            if (text != null)
                e.InnerText = text;
            return e;
        }
    }
}
