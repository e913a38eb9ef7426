// Stand-in for QuickBooks' SDK (QBFC 7), written for this project: the company file the QuickBooks stand-in has open.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Reflection;
using System.Xml;

namespace Interop.QBFC7
{
    /// <summary>
    /// The QuickBooks side of the stand-in. QuickBooks "runs" while the stand-in QuickBooks program
    /// has written its rendezvous file (&lt;temp&gt;/QuickBooks.StandIn/running, holding the path of the
    /// company file it has open, or nothing). A company file of the stand-in is qbXML kept as one
    /// document: &lt;QBCompanyFile&gt; with a CompanyRet, the data extension definitions
    /// (DataExtDefRet) and the lists and transactions as their Ret elements. Requests are answered
    /// from it the way QuickBooks answers qbXML; data extension changes are saved to the file.
    /// </summary>
    public static class QuickBooksCompany
    {
        public const int CouldNotOpenFile = unchecked((int)0x80040414);
        static readonly object _fileLock = new object();

        /// <summary>The rendezvous file of the running stand-in QuickBooks.</summary>
        public static string RunningFile
        {
            get { return Path.Combine(Path.Combine(Path.GetTempPath(), "QuickBooks.StandIn"), "running"); }
        }

        /// <summary>True while the stand-in QuickBooks runs.</summary>
        public static bool IsRunning
        {
            get { return File.Exists(RunningFile); }
        }

        /// <summary>The company file open in the running QuickBooks, or empty.</summary>
        public static string OpenCompanyFile
        {
            get { return IsRunning ? File.ReadAllText(RunningFile).Trim() : string.Empty; }
        }

        /// <summary>Called by the stand-in QuickBooks program: it runs with this company file open (null: none).</summary>
        public static void SetRunning(string companyFile)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(RunningFile));
            File.WriteAllText(RunningFile, companyFile ?? string.Empty);
        }

        /// <summary>Called by the stand-in QuickBooks program when it exits.</summary>
        public static void SetStopped()
        {
            if (File.Exists(RunningFile))
                File.Delete(RunningFile);
        }

        internal static XmlDocument Load(string companyFile)
        {
            XmlDocument doc = new XmlDocument();
            try
            {
                lock (_fileLock)
                    doc.Load(companyFile);
            }
            catch (Exception e)
            {
                throw new COMException(string.Format("Could not open the company file {0}: {1}", companyFile, e.Message), CouldNotOpenFile);
            }
            if (doc.DocumentElement == null || doc.DocumentElement.Name != "QBCompanyFile")
                throw new COMException(string.Format("{0} is not a QuickBooks company file.", companyFile), CouldNotOpenFile);
            return doc;
        }

        /// <summary>
        /// Answers each request of the set in order; with onError="stop" the requests after a failed
        /// one are not processed.
        /// </summary>
        internal static IMsgSetResponse Process(string companyFile, XmlElement requestSet)
        {
            // Each call rereads the whole company file from disk and, after any change, saves the
            // whole document back, so a reply reflects only what the file holds at that moment;
            // QuickBooks instead answers from the company data it has open.
            XmlDocument company = Load(companyFile);
            XmlDocument reply = new XmlDocument();
            XmlElement rs = (XmlElement)reply.AppendChild(reply.CreateElement("QBXML")).AppendChild(reply.CreateElement("QBXMLMsgsRs"));
            bool changed = false;
            bool stopOnError = requestSet.GetAttribute("onError") != "continue";
            foreach (XmlNode node in requestSet.ChildNodes)
            {
                XmlElement rq = node as XmlElement;
                if (rq == null || !rq.Name.EndsWith("Rq", StringComparison.Ordinal))
                    continue;
                string name = rq.Name.Substring(0, rq.Name.Length - 2);
                XmlElement response = (XmlElement)rs.AppendChild(reply.CreateElement(name + "Rs"));
                int status = Answer(company, name, rq, response, ref changed);
                response.SetAttribute("statusCode", status.ToString());
                response.SetAttribute("statusSeverity", status > 1 ? "Error" : "Info");
                response.SetAttribute("statusMessage", Message(status));
                if (status > 1 && stopOnError)
                    break;
            }
            if (changed)
            {
                lock (_fileLock)
                    company.Save(companyFile);
            }
            return new MsgSetResponse(reply);
        }

        static string Message(int status)
        {
            switch (status)
            {
                case 0: return "Status OK";
                case 1: return "A query request did not find a matching object in QuickBooks";
                case 3100: return "The name of the list element is already in use.";
                case 3120: return "Object specified in the request cannot be found.";
                default: return "The request is not supported by QuickBooks.";
            }
        }

        static int Answer(XmlDocument company, string name, XmlElement rq, XmlElement response, ref bool changed)
        {
            XmlElement root = company.DocumentElement;
            XmlDocument reply = response.OwnerDocument;
            switch (name)
            {
                case "HostQuery":
                    {
                        XmlElement host = (XmlElement)response.AppendChild(reply.CreateElement("HostRet"));
                        // HostQuery answers with these fixed product, version, country and qbXML
                        // version values in this stub, unlike QuickBooks, which reports the
                        // product and version actually running.
                        Append(host, "ProductName", "QuickBooks Pro 2009 (stand-in)");
                        Append(host, "MajorVersion", "19");
                        Append(host, "MinorVersion", "0");
                        Append(host, "Country", "US");
                        foreach (string version in new[] { "1.0", "2.0", "3.0", "4.0", "5.0", "6.0", "7.0", "8.0" })
                            Append(host, "SupportedQBXMLVersion", version);
                        return 0;
                    }
                case "CompanyQuery":
                    {
                        XmlElement companyRet = (XmlElement)reply.ImportNode(root.SelectSingleNode("CompanyRet"), true);
                        // Only the data extensions of the owners asked for come back.
                        List<Guid> owners = new List<Guid>();
                        foreach (XmlNode owner in rq.SelectNodes("OwnerID"))
                            owners.Add(new Guid(owner.InnerText));
                        foreach (XmlElement data in new List<XmlElement>(Elements(companyRet.SelectNodes("DataExtRet"))))
                        {
                            if (!owners.Contains(new Guid(data.SelectSingleNode("OwnerID").InnerText)))
                                companyRet.RemoveChild(data);
                        }
                        response.AppendChild(companyRet);
                        return 0;
                    }
                case "DataExtDefAdd":
                    {
                        if (FindDataExt(root, "DataExtDefRet", rq) != null)
                            return 3100;
                        XmlElement def = (XmlElement)root.AppendChild(company.CreateElement("DataExtDefRet"));
                        Append(def, "OwnerID", Text(rq, "OwnerID"));
                        Append(def, "DataExtName", Text(rq, "DataExtName"));
                        Append(def, "DataExtType", Text(rq, "DataExtType"));
                        foreach (XmlNode assign in rq.SelectNodes("AssignToObject"))
                            Append(def, "AssignToObject", assign.InnerText);
                        response.AppendChild(reply.ImportNode(def, true));
                        changed = true;
                        return 0;
                    }
                case "DataExtDefDel":
                    {
                        XmlElement def = FindDataExt(root, "DataExtDefRet", rq);
                        if (def == null)
                            return 3120;
                        root.RemoveChild(def);
                        XmlElement companyRet = (XmlElement)root.SelectSingleNode("CompanyRet");
                        XmlElement value = FindDataExt(companyRet, "DataExtRet", rq);
                        if (value != null)
                            companyRet.RemoveChild(value);
                        changed = true;
                        return 0;
                    }
                case "DataExtAdd":
                case "DataExtMod":
                    {
                        if (FindDataExt(root, "DataExtDefRet", rq) == null)
                            return 3120;
                        XmlElement companyRet = (XmlElement)root.SelectSingleNode("CompanyRet");
                        XmlElement value = FindDataExt(companyRet, "DataExtRet", rq);
                        if (value != null && name == "DataExtAdd")
                            return 3100;
                        if (value == null)
                        {
                            // Every value is stored under CompanyRet, whatever list or transaction
                            // object the request names; QuickBooks attaches a data extension value
                            // to the list entry, transaction or company that the request names.
                            value = (XmlElement)companyRet.AppendChild(company.CreateElement("DataExtRet"));
                            Append(value, "OwnerID", Text(rq, "OwnerID"));
                            Append(value, "DataExtName", Text(rq, "DataExtName"));
                            // A new value is always recorded with DataExtType STR255TYPE here,
                            // whatever type its definition declares, whereas QuickBooks reports
                            // the definition's type.
                            Append(value, "DataExtType", "STR255TYPE");
                            Append(value, "DataExtValue", string.Empty);
                        }
                        value.SelectSingleNode("DataExtValue").InnerText = Text(rq, "DataExtValue");
                        response.AppendChild(reply.ImportNode(value, true));
                        changed = true;
                        return 0;
                    }
            }

            // Any request that is neither handled above nor a query gets status 500 and no data in
            // this stub, so adds, mods and deletes of lists and transactions are not carried out
            // as QuickBooks carries them out.
            if (!name.EndsWith("Query", StringComparison.Ordinal))
                return 500;
            // A list or transaction query: the Ret elements of that kind, by ListID/TxnID and within the
            // transaction date range when given.
            string kind = name.Substring(0, name.Length - "Query".Length);
            List<string> ids = new List<string>();
            foreach (XmlNode id in rq.SelectNodes("ListID|TxnID"))
                ids.Add(id.InnerText);
            // Only ListID or TxnID and the transaction date range narrow a query here; the other
            // filters of a qbXML query, such as MaxReturned or name filters, are ignored, whereas
            // QuickBooks applies them.
            string from = Text(rq, ".//FromTxnDate"), to = Text(rq, ".//ToTxnDate");
            int found = 0;
            foreach (XmlElement ret in Elements(root.ChildNodes))
            {
                if (!IsKind(ret.Name, kind))
                    continue;
                XmlNode retId = ret.SelectSingleNode("ListID|TxnID");
                if (ids.Count > 0 && (retId == null || !ids.Contains(retId.InnerText)))
                    continue;
                string date = Text(ret, "TxnDate");
                if (date.Length > 0 && ((from.Length > 0 && string.CompareOrdinal(date, from) < 0) || (to.Length > 0 && string.CompareOrdinal(date, to) > 0)))
                    continue;
                response.AppendChild(reply.ImportNode(ret, true));
                found++;
            }
            return found == 0 ? 1 : 0;
        }

        static bool IsKind(string retName, string kind)
        {
            if (!retName.EndsWith("Ret", StringComparison.Ordinal) || retName == "CompanyRet" || retName == "DataExtDefRet")
                return false;
            string retKind = retName.Substring(0, retName.Length - 3);
            bool item = retKind.StartsWith("Item", StringComparison.Ordinal);
            bool entity = retKind == "Customer" || retKind == "Vendor" || retKind == "Employee" || retKind == "OtherName";
            if (kind == "Item")
                return item;
            if (kind == "Entity")
                return entity;
            // TransactionQuery here returns each matching Ret element whole, for example an
            // InvoiceRet, where QuickBooks answers with TransactionRet summaries.
            if (kind == "Transaction")
                return !entity && !item && retKind != "Account" && retKind != "ToDo";
            return retKind == kind;
        }

        static XmlElement FindDataExt(XmlElement parent, string elementName, XmlElement rq)
        {
            Guid owner = new Guid(Text(rq, "OwnerID"));
            string name = Text(rq, "DataExtName");
            foreach (XmlElement e in Elements(parent.SelectNodes(elementName)))
            {
                if (new Guid(e.SelectSingleNode("OwnerID").InnerText) == owner && e.SelectSingleNode("DataExtName").InnerText == name)
                    return e;
            }
            return null;
        }

        static IEnumerable<XmlElement> Elements(XmlNodeList nodes)
        {
            foreach (XmlNode node in nodes)
            {
                if (node is XmlElement)
                    yield return (XmlElement)node;
            }
        }

        static string Text(XmlElement parent, string name)
        {
            XmlNode node = parent.SelectSingleNode(name);
            return node == null ? string.Empty : node.InnerText;
        }

        static void Append(XmlElement parent, string name, string text)
        {
            parent.AppendChild(parent.OwnerDocument.CreateElement(name)).InnerText = text;
        }
    }

    /// <summary>A response set: one Rs element per request.</summary>
    internal sealed class MsgSetResponse : IMsgSetResponse, IResponseList
    {
        private readonly XmlDocument _doc;
        private readonly List<XmlElement> _responses = new List<XmlElement>();

        internal MsgSetResponse(XmlDocument doc)
        {
            _doc = doc;
            foreach (XmlNode node in doc.SelectNodes("/QBXML/QBXMLMsgsRs/*"))
                _responses.Add((XmlElement)node);
        }

        public IResponseList ResponseList { get { return this; } }
        public string ToXMLString() { return _doc.OuterXml; }
        public int Count { get { return _responses.Count; } }
        public IResponse GetAt(int index) { return new Response(_responses[index]); }
    }

    /// <summary>
    /// One response: its status, and as Detail the returned object (CompanyRet, HostRet, a data
    /// extension) or, for a list or transaction query, the list of the returned objects.
    /// </summary>
    internal sealed class Response : IResponse
    {
        private readonly XmlElement _rs;

        internal Response(XmlElement rs)
        {
            _rs = rs;
        }

        public int StatusCode { get { return int.Parse(_rs.GetAttribute("statusCode")); } }
        public string StatusMessage { get { return _rs.GetAttribute("statusMessage"); } }
        public string StatusSeverity { get { return _rs.GetAttribute("statusSeverity"); } }

        public object Detail
        {
            get
            {
                XmlElement first = _rs.FirstChild as XmlElement;
                if (first == null)
                    return null;
                Assembly assembly = typeof(IResponse).Assembly;
                Type list = _rs.Name.EndsWith("QueryRs", StringComparison.Ordinal) ? assembly.GetType("Interop.QBFC7.I" + first.Name + "List") : null;
                if (list != null)
                    return QbxmlObject.Create(list, _rs, false, first.Name);
                Type single = assembly.GetType("Interop.QBFC7.I" + first.Name);
                return single == null ? null : QbxmlObject.Create(single, first, false, null);
            }
        }
    }
}
