/*
 * Holds a record's raw XML text and parses it into an XmlDocument on first access, replacing text
 * that will not parse with an empty element and flagging the error.
 */
using System;
using System.Xml;
using PelvaVio.Core.Log;

namespace PelvaVio.Shared.AutoNaming
{
    public class RecordData
    {
        private XmlDocument _document;
        
        public RecordData(String data)
        {
            _data = data;
            Error = false;
        }

        /// <summary>
        /// The data keeps its "&lt;empty/&gt;" default.
        /// </summary>
        public RecordData()
        {
            Error = false;
        }

        public RecordData(bool error)
        {
            Error = error;
        }

        public XmlDocument Document
        {
            get
            {
                if (_document == null)
                {
                    _document = new XmlDocument();
                    // With no resolver, external resources that the XML refers to are not fetched
                    // while loading.
                    _document.XmlResolver = null;

                    try
                    {
                        _document.LoadXml(_data);
                    }
                    catch (Exception e)
                    {
                        Logger.WarnFormat("Could not load autoname xml '{0}' {1}", _data, e);
                        _document.LoadXml(EmptyXml);
                        Error = true;
                    }
                }

                return _document;
            }
        }

        /// <summary>
        /// A failed parse sets this only once Document has been read; the bool constructor can set
        /// it up front.
        /// </summary>
        public bool Error { get; private set; }

        private static ILog Logger = LogManager.GetLogger();
        private String _data = EmptyXml;
        private const string EmptyXml = "<empty/>";
    }
}
