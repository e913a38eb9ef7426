/*
 * Defines the XML shape of an auto-naming template for XmlSerializer: an autoNamingTemplate root
 * with variable, ns, object and defaults children. The list-backed array properties return copies
 * from their getters. Their setters replace the list contents and treat null as empty, so the
 * arrays read back are never null. The same Default type holds both the template-wide texts and
 * each object's autos.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;

namespace PelvaVio.Shared.AutoNaming.Model
{
    [XmlRoot("autoNamingTemplate")]
    public class AutoNamingTemplatePersist
    {
        /// <summary>
        /// Backing lists that the serializer fills through the array setters.
        /// </summary>
        private List<Variable> _variables = new List<Variable>();
        private List<Object> _objects = new List<Object>();
        private List<Namespace> _namespaces = new List<Namespace>();

        [XmlAttribute("applicationType")]
        public string ApplicationType;

        [XmlElement("variable")]
        public Variable[] Variables
        {
            // Returns a copy, so changes to the returned array do not reach the list.
            get { return this._variables.ToArray();  }
            set { this._variables.Clear(); if (value != null) { this._variables.AddRange(value); } }
        }

        [XmlElement("ns")]
        public Namespace[] Namespaces
        {
            get { return this._namespaces.ToArray();  }
            set { this._namespaces.Clear(); if (value != null) { this._namespaces.AddRange(value); } }
        }

        [XmlElement("object")]
        public Object[] Objects
        {
            get { return this._objects.ToArray();  }
            set { this._objects.Clear(); if (value != null) { this._objects.AddRange(value); } }
        }

        [XmlElement("defaults")]
        public Default Defaults;

        public class Namespace
        {
            [XmlAttribute("prefix")]
            public String Prefix;

            [XmlAttribute("uri")]
            public String Uri;
        }

        public class Variable
        {
            [XmlAttribute("name")]
            public String Name;

            [XmlAttribute("value")]
            public String Value;
        }

        /// <summary>
        /// Any attribute that is left out stays null, which lets the next lower level of text
        /// precedence apply.
        /// </summary>
        public class Default
        {
            [XmlAttribute("name")]
            public String Name;

            [XmlAttribute("description")]
            public String Description;

            /// <summary>
            /// The XML attribute is windowTitle, but the field is WindowsTitle; the same holds for
            /// pendingWindowTitle.
            /// </summary>
            [XmlAttribute("windowTitle")]
            public String WindowsTitle;

            [XmlAttribute("pendingName")]
            public String PendingName;

            [XmlAttribute("pendingDescription")]
            public String PendingDescription;

            [XmlAttribute("pendingWindowTitle")]
            public String PendingWindowsTitle;
        }
        /// <summary>
        /// select holds an XPath expression whose prefixes come from the ns elements.
        /// </summary>
        public class XVar
        {
            [XmlAttribute("name")]
            public String Name;

            [XmlAttribute("select")]
            public String Select;
        }

        /// <summary>
        /// recordType and recordId are $(name) expressions; var names the variable copied from the
        /// referenced record, which is stored here under name.
        /// </summary>
        public class Ref
        {
            [XmlAttribute("name")]
            public String Name;

            [XmlAttribute("recordType")]
            public String RecordType;

            [XmlAttribute("recordId")]
            public String RecordId;

            [XmlAttribute("var")]
            public String Variable;
        }

        public class Object
        {
            private List<XVar> _xvars = new List<XVar>();
            private List<Ref> _refs = new List<Ref>();

            /// <summary>
            /// Matched against record types ignoring case, and must be unique across objects.
            /// </summary>
            [XmlAttribute("type")]
            public String Type;

            [XmlElement("xVar")]
            public XVar[] XPathVariables
            {
                get { return this._xvars.ToArray(); }
                set { this._xvars.Clear(); if (value != null) { this._xvars.AddRange(value); } }
            }

            [XmlElement("ref")]
            public Ref[] References
            {
                get { return this._refs.ToArray(); }
                set { this._refs.Clear(); if (value != null) { this._refs.AddRange(value); } }
            }

            [XmlElement("autos")]
            public Default Autos;
        }
    }
}
