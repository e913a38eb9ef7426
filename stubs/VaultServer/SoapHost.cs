// The stand-in vault server written for this project: hosts 075's own ASMX facade,
// VaultApplicationServerProxy, the way ASMX does. A request is routed by its SOAPAction under the
// facade's [WebService] namespace; the header and parameters are read through XmlSerializer
// mappings of the facade's [WebMethod] signature, the facade is called, and its reply, renewed
// header (InOut) or fault is written back as SOAP 1.1.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml;
using System.Xml.Serialization;
using PelvaVio.Client.Web.Interfaces;
using PelvaVio.Shared.Web.Interfaces;

namespace StandIn.Vault
{
    internal static class SoapHost
    {
        private const string SoapNs = "http://schemas.xmlsoap.org/soap/envelope/";
        private static readonly string ServerNs = typeof(VaultApplicationServerProxy).GetCustomAttribute<WebServiceAttribute>().Namespace;

        private sealed class Operation
        {
            public MethodInfo Method;
            public bool HasHeader;
            public XmlSerializer Request, Response, Header;
        }

        private static readonly Dictionary<string, Operation> Operations = new Dictionary<string, Operation>();

        private static Operation Find(string action)
        {
            lock (Operations)
            {
                Operation op;
                if (Operations.TryGetValue(action, out op))
                    return op;
                MethodInfo method = action.StartsWith(ServerNs + "/") ? typeof(VaultApplicationServerProxy).GetMethod(action.Substring(ServerNs.Length + 1)) : null;
                if (method == null || !method.IsDefined(typeof(WebMethodAttribute)))
                    return null;
                var importer = new XmlReflectionImporter(ServerNs);
                XmlSerializer[] serializers = XmlSerializer.FromMappings(new XmlMapping[] {
                    importer.ImportMembersMapping(method.Name, ServerNs, method.GetParameters().Select(p => new XmlReflectionMember { MemberName = p.Name, MemberType = p.ParameterType }).ToArray(), true),
                    importer.ImportMembersMapping(method.Name + "Response", ServerNs, new[] { new XmlReflectionMember { MemberName = method.Name + "Result", MemberType = method.ReturnType } }, true),
                    importer.ImportMembersMapping("Header", ServerNs, new[] { new XmlReflectionMember { MemberName = "AuthenticationToken", MemberType = typeof(AuthenticationToken) } }, false),
                });
                op = new Operation { Method = method, HasHeader = method.IsDefined(typeof(SoapHeaderAttribute)), Request = serializers[0], Response = serializers[1], Header = serializers[2] };
                Operations[action] = op;
                return op;
            }
        }

        public static void Answer(HttpListenerContext context, VaultServer server)
        {
            // Any request other than POST gets one plain-text line with status 200, while ASMX
            // answers a GET on the service with its HTML help page, or with the WSDL when asked
            // for it.
            if (context.Request.HttpMethod != "POST")
            {
                VaultServer.WriteText(context, 200, "text/plain", "Stand-in vault server: SOAP 1.1 operations of " + ServerNs);
                return;
            }
            var request = new XmlDocument();
            request.Load(context.Request.InputStream);
            var names = new XmlNamespaceManager(request.NameTable);
            // Only the SOAP 1.1 envelope namespace is looked up, so a SOAP 1.2 envelope finds no
            // header or body here, while ASMX accepts both versions.
            names.AddNamespace("s", SoapNs);
            var header = (XmlElement)request.SelectSingleNode("/s:Envelope/s:Header/*", names);
            var body = (XmlElement)request.SelectSingleNode("/s:Envelope/s:Body/*", names);

            string action = (context.Request.Headers["SOAPAction"] ?? "").Trim('"');
            Operation op = Find(action);
            // An unknown SOAPAction throws here and nothing is written back, while ASMX replies
            // with a SOAP fault saying it does not recognize the action.
            if (op == null)
                throw new InvalidOperationException("No web method for SOAPAction " + action);

            var facade = new VaultApplicationServerProxy();
            if (op.HasHeader && header != null)
                facade.Authentication = (AuthenticationToken)((object[])op.Header.Deserialize(new XmlNodeReader(header)))[0];
            var args = (object[])op.Request.Deserialize(new XmlNodeReader(body));
            object result = null;
            SoapException fault = null;
            try { result = op.Method.Invoke(facade, args); }
            catch (TargetInvocationException ex)
            {
                fault = ex.InnerException as SoapException;
                // Any exception other than a SoapException is rethrown rather than answered, while
                // ASMX wraps it in a SOAP fault sent with status 500.
                if (fault == null)
                    throw ex.InnerException;
            }

            var output = new MemoryStream();
            using (XmlWriter writer = XmlWriter.Create(output, new XmlWriterSettings { Encoding = new UTF8Encoding(false) }))
            {
                writer.WriteStartElement("soap", "Envelope", SoapNs);
                if (fault == null && op.HasHeader && facade.Authentication != null)
                {
                    writer.WriteStartElement("soap", "Header", SoapNs);
                    op.Header.Serialize(writer, new object[] { facade.Authentication });
                    writer.WriteEndElement();
                }
                writer.WriteStartElement("soap", "Body", SoapNs);
                if (fault == null)
                    op.Response.Serialize(writer, new object[] { result });
                else
                {
                    writer.WriteStartElement("soap", "Fault", SoapNs);
                    writer.WriteElementString("faultcode", "soap:" + fault.Code.Name);
                    writer.WriteElementString("faultstring", fault.Message);
                    if (fault.Detail != null)
                        fault.Detail.WriteTo(writer);
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();
                writer.WriteEndElement();
            }
            VaultServer.WriteBytes(context, fault == null ? 200 : 500, "text/xml; charset=utf-8", output.ToArray());
        }
    }
}
