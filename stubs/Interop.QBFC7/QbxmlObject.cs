// Stand-in for QuickBooks' SDK (QBFC 7) objects, written for this project: each answered by its qbXML element.
using System;
using System.Globalization;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Xml;

namespace Interop.QBFC7
{
    /// <summary>
    /// One QBFC object over its qbXML element: every interface of this stand-in is answered by the
    /// element, the way QBFC's objects read and write their qbXML. Properties name child elements
    /// (a value type: its text; a "...List": the repeated child without "List"; an "OR..." choice: the
    /// same element, as qbXML has no element for it; any other object: the child element); "Attributes"
    /// are the element's attributes; Append&lt;X&gt;Rq adds an &lt;X&gt;Rq child. A request's objects create the
    /// children they write; a response's objects answer null for an absent child.
    /// </summary>
    internal sealed class QbxmlObject : RealProxy, System.Runtime.Remoting.IRemotingTypeInfo
    {
        private readonly XmlElement _element;
        private readonly Type _type;
        private readonly bool _writable;
        private readonly string _itemName;

        private QbxmlObject(Type type, XmlElement element, bool writable, string itemName)
            : base(type)
        {
            _type = type;
            _element = element;
            _writable = writable;
            _itemName = itemName;
        }

        internal static T Create<T>(XmlElement element, bool writable)
        {
            return (T)Create(typeof(T), element, writable, null);
        }

        internal static object Create(Type type, XmlElement element, bool writable, string itemName)
        {
            return new QbxmlObject(type, element, writable, itemName).GetTransparentProxy();
        }

        internal XmlElement Element
        {
            get { return _element; }
        }

        public string TypeName
        {
            get { return _type.FullName; }
            set { }
        }

        public bool CanCastTo(Type fromType, object o)
        {
            return fromType.IsAssignableFrom(_type);
        }

        public override IMessage Invoke(IMessage msg)
        {
            IMethodCallMessage call = (IMethodCallMessage)msg;
            try
            {
                object result = Call((MethodInfo)call.MethodBase, call.Args);
                return new ReturnMessage(result, null, 0, call.LogicalCallContext, call);
            }
            catch (Exception e)
            {
                return new ReturnMessage(e, call);
            }
        }

        private object Call(MethodInfo method, object[] args)
        {
            string name = method.Name;
            Type returns = method.ReturnType;

            // ToXMLString here gives only this element's own XML, so for a request set it is the
            // bare QBXMLMsgsRq element without the QBXML envelope and the xml and qbxml processing
            // instructions that QBFC writes.
            if (name == "ToXMLString")
                return _element.OuterXml;
            if (name.StartsWith("Append", StringComparison.Ordinal))
                return Create(returns, Add(_element, name.Substring("Append".Length)), true, null);

            // Lists: the repeated child elements named _itemName.
            if (_itemName != null)
            {
                XmlNodeList items = _element.SelectNodes(_itemName);
                switch (name)
                {
                    case "get_Count":
                        return items.Count;
                    case "GetAt":
                        XmlElement item = (XmlElement)items[(int)args[0]];
                        return returns == typeof(string) ? (object)item.InnerText : Create(returns, item, _writable, null);
                    case "Add":
                    case "AddAsString":
                        Add(_element, _itemName).InnerText = (string)args[0];
                        return null;
                }
            }

            // Values: the element's text.
            switch (name)
            {
                case "GetValue":
                    return Parse(returns, _element.InnerText);
                case "SetValue":
                    _element.InnerText = Format(args[0]);
                    return null;
                case "IsEmpty":
                    return _element.InnerText.Length == 0;
                case "get_OnError":
                    return _element.HasAttribute("onError") ? Enum.Parse(returns, "roe" + _element.GetAttribute("onError"), true) : (object)ENRqOnError.roeStop;
                case "set_OnError":
                    _element.SetAttribute("onError", args[0].ToString().Substring(3).ToLowerInvariant());
                    return null;
            }

            if (name.StartsWith("get_", StringComparison.Ordinal))
            {
                string property = name.Substring(4);
                if (property == "Attributes" || (property.StartsWith("OR", StringComparison.Ordinal) && !returns.Name.EndsWith("Type", StringComparison.Ordinal)))
                    return Create(returns, _element, _writable, null);
                if (returns.Name.EndsWith("List", StringComparison.Ordinal) && property.EndsWith("List", StringComparison.Ordinal))
                {
                    string item = property.Substring(0, property.Length - "List".Length);
                    if (!_writable && _element.SelectSingleNode(item) == null)
                        return null;
                    return Create(returns, _element, _writable, item);
                }
                XmlElement child = (XmlElement)_element.SelectSingleNode(property);
                if (child == null)
                {
                    if (!_writable)
                        return null;
                    child = Add(_element, property);
                }
                return Create(returns, child, _writable, null);
            }
            // A member this stub does not map onto the element throws NotSupportedException,
            // whereas QBFC's objects implement every member of their interfaces.
            throw new NotSupportedException(_type.Name + "." + name);
        }

        private static XmlElement Add(XmlElement parent, string name)
        {
            return (XmlElement)parent.AppendChild(parent.OwnerDocument.CreateElement(name));
        }

        private static object Parse(Type type, string text)
        {
            if (type == typeof(string))
                return text;
            if (type == typeof(DateTime))
                return DateTime.Parse(text, CultureInfo.InvariantCulture);
            if (type == typeof(double))
                return double.Parse(text, CultureInfo.InvariantCulture);
            if (type == typeof(int))
                return int.Parse(text, CultureInfo.InvariantCulture);
            if (type == typeof(bool))
                return bool.Parse(text);
            if (type.IsEnum)
                return Enum.Parse(type, text);
            throw new NotSupportedException(type.Name);
        }

        private static string Format(object value)
        {
            if (value is DateTime)
                return ((DateTime)value).ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
            if (value is bool)
                return (bool)value ? "true" : "false";
            return Convert.ToString(value, CultureInfo.InvariantCulture);
        }
    }
}
