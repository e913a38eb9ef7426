/*
 * Runs the client proxy against the server facade over real HTTP without IIS: an HttpListener on a
 * free loopback port stands in for the web server, and Answer turns each request into a call on a
 * new facade and writes the SOAP reply. The facade's own back-end calls land on the Backend
 * singleton, and each test replaces its Handler to record what arrived and to choose a result or
 * an exception. The constructor must start the listener and set WebServicesUrl before any client
 * is built. Dispose closes the listener, which ends the Serve loop, and unloads the service
 * manager. Because Backend is one static instance, these tests rely on their shared collection to
 * keep them from running at once.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Text;
using System.Threading;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml;
using System.Xml.Serialization;
using BelnoRen;
using PelvaVio.Client.Web.Interfaces;
using PelvaVio.Core.Configuration;
using PelvaVio.Core.Services;
using PelvaVio.Shared.DataLayer.Criteria.Interfaces;
using PelvaVio.Shared.DataLayer.Criteria.Interfaces.CommonTypes;
using PelvaVio.Shared.Web.Interfaces;
using Xunit;

namespace PelvaVio.Shared.Tests
{
    /// <summary>
    /// The vault's SOAP contract: the client's proxy (063) calls the server's facade (075) over one
    /// set of messages. A small host on 127.0.0.1 does with the facade what ASMX does: it routes a
    /// request by its SOAPAction under the facade's own [WebService] namespace, reads the header
    /// and the parameters through XmlSerializer mappings of the facade's [WebMethod] signature,
    /// calls the facade, and writes its reply, header or fault back.
    /// </summary>
    [Collection("Services")]
    public class SoapContractTests : IDisposable
    {
        /// <summary>
        /// SOAP 1.1 envelope namespace: requests are matched against it, and replies are written in
        /// it.
        /// </summary>
        private const string SoapNs = "http://schemas.xmlsoap.org/soap/envelope/";
        /// <summary>
        /// Read from the facade's [WebService] attribute, so routing and the XmlSerializer mappings
        /// follow whatever namespace the facade declares; a SOAPAction is this value, a slash and
        /// the method name.
        /// </summary>
        private static readonly string ServerNs = typeof(VaultApplicationServerProxy).GetCustomAttribute<WebServiceAttribute>().Namespace;

        /// <summary>The back end behind the facade: each call goes to Handler.</summary>
        internal sealed class Backend : RealProxy
        {
            /// <summary>
            /// One shared instance: the factory at the end of this file hands out its transparent
            /// proxy, so the service manager and every test see the same Handler.
            /// </summary>
            public static readonly Backend Current = new Backend();
            /// <summary>
            /// Each test replaces this; by default every call is answered with null.
            /// </summary>
            public Func<string, object[], object> Handler = (name, args) => null;
            /// <summary>
            /// Proxies IVaultApplicationServer, so any interface method called on the transparent
            /// proxy arrives in Invoke.
            /// </summary>
            private Backend() : base(typeof(IVaultApplicationServer)) { }
            public override IMessage Invoke(IMessage msg)
            {
                var call = (IMethodCallMessage)msg;
                // Handler gets the method name and the arguments as passed, and its return value
                // becomes the call's result, with no out-arguments. Anything it throws is wrapped
                // in a ReturnMessage, so the proxy rethrows it to the facade.
                try { return new ReturnMessage(Handler(call.MethodName, call.Args), null, 0, call.LogicalCallContext, call); }
                catch (Exception ex) { return new ReturnMessage(ex, call); }
            }
        }

        /// <summary>
        /// The same static instance as Backend.Current, kept as a field so that tests can set its
        /// Handler.
        /// </summary>
        private readonly Backend _backend = Backend.Current;
        private readonly HttpListener _listener = new HttpListener();

        public SoapContractTests()
        {
            // Binding to port 0 lets the system pick a free loopback port. The probe is stopped at
            // once so that the HttpListener can take that port.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            _listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            _listener.Start();
            // Serve blocks on GetContext, so it runs on its own thread, and as a background thread
            // it cannot keep the test process alive.
            new Thread(Serve) { IsBackground = true }.Start();

            // Load.Profile.Server.Test registers the configuration and, as the host's
            // IVaultApplicationServer, the back end above.
            ServiceManager.LoadProfile(ServiceLocation.Server, ServiceConfiguration.Test);
            // The client reads its endpoint from this setting when it is built.
            ServiceManager.Get<IConfigurationManager>().SetTransientAppProperty("WebServicesUrl", "http://127.0.0.1:" + port + "/WebService.asmx");
        }

        public void Dispose()
        {
            // Closing the listener makes the pending GetContext throw, which is how Serve's loop
            // ends. Unloading the service manager lets the next test load its profile afresh.
            _listener.Close();
            ServiceManager.Unload();
        }

        private void Serve()
        {
            // Handles one request at a time until the listener is closed.
            while (true)
            {
                HttpListenerContext context;
                // Any failure to receive, including the one that Close causes, ends the thread.
                try { context = _listener.GetContext(); }
                catch (Exception) { return; }
                // Disposing the response sends it, whether Answer wrote a SOAP reply or the catch
                // below wrote text.
                using (context.Response)
                {
                    try { Answer(context); }
                    catch (Exception ex)
                    {
                        // Reaches the test as the client's error about an unexpected response.
                        context.Response.StatusCode = 500;
                        context.Response.ContentType = "text/plain";
                        byte[] text = Encoding.UTF8.GetBytes(ex.ToString());
                        context.Response.OutputStream.Write(text, 0, text.Length);
                    }
                }
            }
        }

        /// <summary>
        /// One ASMX-style round trip: route by SOAPAction, bind the header and the parameters,
        /// invoke the facade, then write the result and the token that may have been renewed, or a
        /// fault. An exception thrown here goes up to Serve, which answers with a plain-text 500.
        /// </summary>
        private static void Answer(HttpListenerContext context)
        {
            var request = new XmlDocument();
            request.Load(context.Request.InputStream);
            var names = new XmlNamespaceManager(request.NameTable);
            names.AddNamespace("s", SoapNs);
            // Only the first element child of Header and of Body is read. The body holds one
            // wrapper element named after the method, and only the token header is mapped.
            var header = (XmlElement)request.SelectSingleNode("/s:Envelope/s:Header/*", names);
            var body = (XmlElement)request.SelectSingleNode("/s:Envelope/s:Body/*", names);

            // The client sends the action in quotes. For ServerNs + "/GetMyInfo", the part after
            // the slash, GetMyInfo, is looked up as a public method of the facade type.
            string action = context.Request.Headers["SOAPAction"].Trim('"');
            MethodInfo method = action.StartsWith(ServerNs + "/") ? typeof(VaultApplicationServerProxy).GetMethod(action.Substring(ServerNs.Length + 1)) : null;
            // An unknown name, a foreign namespace or a public method without [WebMethod] all
            // refuse the request.
            if (method == null || !method.IsDefined(typeof(WebMethodAttribute)))
                throw new InvalidOperationException("No web method for SOAPAction " + action);
            // Methods without [SoapHeader] neither read nor write the token header.
            bool hasHeader = method.IsDefined(typeof(SoapHeaderAttribute));

            // FromMappings returns serializers in mapping order. Index 0 reads the request wrapper
            // named after the method, with one member per parameter in declaration order. Index 1
            // writes the <Method>Response wrapper that holds <Method>Result. Index 2 reads and
            // writes the AuthenticationToken header element, which has no wrapper.
            var importer = new XmlReflectionImporter(ServerNs);
            XmlSerializer[] serializers = XmlSerializer.FromMappings(new XmlMapping[] {
                importer.ImportMembersMapping(method.Name, ServerNs, method.GetParameters().Select(p => new XmlReflectionMember { MemberName = p.Name, MemberType = p.ParameterType }).ToArray(), true),
                importer.ImportMembersMapping(method.Name + "Response", ServerNs, new[] { new XmlReflectionMember { MemberName = method.Name + "Result", MemberType = method.ReturnType } }, true),
                importer.ImportMembersMapping("Header", ServerNs, new[] { new XmlReflectionMember { MemberName = "AuthenticationToken", MemberType = typeof(AuthenticationToken) } }, false),
            });

            // A new facade per request, so a token set on one call never carries into the next.
            var facade = new VaultApplicationServerProxy();
            // The header is read only when the method declares one and the client sent one.
            // Deserializing a members mapping yields an object[] with one entry per member, and
            // the token is entry 0.
            if (hasHeader && header != null)
                facade.Authentication = (AuthenticationToken)((object[])serializers[2].Deserialize(new XmlNodeReader(header)))[0];
            // The array follows the order of GetParameters, so it can go straight to Invoke.
            var args = (object[])serializers[0].Deserialize(new XmlNodeReader(body));
            object result = null;
            SoapException fault = null;
            // Reflection wraps whatever the facade throws in TargetInvocationException. The inner
            // exception is cast to SoapException; any other type makes the cast throw, which ends
            // as Serve's plain-text 500.
            try { result = method.Invoke(facade, args); }
            catch (TargetInvocationException ex) { fault = (SoapException)ex.InnerException; }

            var output = new MemoryStream();
            // UTF8Encoding(false) writes no byte-order mark. The writer is disposed before output
            // is read, so everything is flushed.
            using (XmlWriter writer = XmlWriter.Create(output, new XmlWriterSettings { Encoding = new UTF8Encoding(false) }))
            {
                writer.WriteStartElement("soap", "Envelope", SoapNs);
                // The token goes back only on success, only for a header method and only when the
                // facade holds one. This is how a renewed token reaches the client, and why a
                // fault leaves the client's token as it was.
                if (fault == null && hasHeader && facade.Authentication != null)
                {
                    writer.WriteStartElement("soap", "Header", SoapNs);
                    serializers[2].Serialize(writer, new object[] { facade.Authentication });
                    writer.WriteEndElement();
                }
                writer.WriteStartElement("soap", "Body", SoapNs);
                if (fault == null)
                    serializers[1].Serialize(writer, new object[] { result });
                else
                {
                    writer.WriteStartElement("soap", "Fault", SoapNs);
                    // A code named Client becomes soap:Client, using the envelope prefix declared
                    // above.
                    writer.WriteElementString("faultcode", "soap:" + fault.Code.Name);
                    writer.WriteElementString("faultstring", fault.Message);
                    // The detail element, when present, is copied unchanged into the fault.
                    if (fault.Detail != null)
                        fault.Detail.WriteTo(writer);
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();
                writer.WriteEndElement();
            }
            // SOAP 1.1 sends faults with HTTP 500, which the client proxy reads as a SOAP fault
            // rather than as a transport error.
            context.Response.StatusCode = fault == null ? 200 : 500;
            context.Response.ContentType = "text/xml; charset=utf-8";
            context.Response.OutputStream.Write(output.ToArray(), 0, (int)output.Length);
        }

        /// <summary>
        /// A fresh token on each call, with Token left unset, so a test can tell whether the server
        /// sent a renewed one back.
        /// </summary>
        private static AuthenticationToken Token()
        {
            return new AuthenticationToken { Username = "ann@firm.example", Password = "secret", ClientId = "client-1", ClientVersion = "4.2" };
        }

        [Fact]
        public void ClientCallReachesTheBackEndAndTheReplyAndRenewedTokenComeBack()
        {
            IAuthenticationToken seen = null;
            AppContextsRequest received = null;
            _backend.Handler = (name, args) =>
            {
                // Authenticate receives the header token; any other call must be GetAppContexts.
                if (name == "Authenticate")
                {
                    // Copied before the changes below, so seen keeps what the client sent. Setting
                    // Token and MaintenanceMode on the argument stands for the server renewing the
                    // token in place.
                    seen = ((AuthenticationToken)args[0]).Duplicate();
                    ((IAuthenticationToken)args[0]).Token = "issued-token";
                    ((IAuthenticationToken)args[0]).MaintenanceMode = 2;
                    return null;
                }
                Assert.Equal("GetAppContexts", name);
                received = (AppContextsRequest)args[0];
                return new AppContextsReply { Items = new[] { new AppContextReply {
                    Id = "f-9", Name = "Smith, Ann", Type = "Lacerte", LookupId = "C-42", ParentId = "f-1", ParentName = "Clients",
                    Associations = new[] { new FolderAssociation("Inbox", "f-10") } } } };
            };

            var client = new VaultApplicationClient { AuthenticationTokenValue = Token() };
            AppContextsReply reply = client.GetAppContexts(new AppContextsRequest(new AppContextRequestCriteria { Type = "Lacerte", LookupId = "C-42" }));

            Assert.Equal("ann@firm.example", seen.Username);
            Assert.Equal("secret", seen.Password);
            Assert.Equal("4.2", seen.ClientVersion);
            Assert.Equal("Lacerte", received.Criteria.Type);
            Assert.Equal("C-42", received.Criteria.LookupId);
            Assert.Null(received.Criteria.Name);

            // Each field of the one item, including the nested association, must survive
            // serialization both ways.
            AppContextReply item = Assert.Single(reply.Items);
            Assert.Equal(new[] { "f-9", "Smith, Ann", "Lacerte", "C-42", "f-1", "Clients" },
                new[] { item.Id, item.Name, item.Type, item.LookupId, item.ParentId, item.ParentName });
            Assert.Equal("Inbox", item.Associations.Single().Type);
            Assert.Equal("f-10", item.Associations.Single().Id);

            // The header is InOut: the token the server renewed replaces the client's.
            Assert.Equal("issued-token", client.AuthenticationTokenValue.Token);
            Assert.Equal(2, client.AuthenticationTokenValue.MaintenanceMode);
            Assert.Equal("ann@firm.example", client.AuthenticationTokenValue.Username);
        }

        [Fact]
        public void BackEndErrorsReachTheClientAsTheirOwnExceptions()
        {
            bool forwarded = false;
            _backend.Handler = (name, args) =>
            {
                // Authentication fails here, so forwarded staying false shows the facade stopped
                // before the operation.
                if (name == "Authenticate")
                    throw new InvalidUsernameOrPassword("Unknown user ann@firm.example.");
                forwarded = true;
                return null;
            };
            var client = new VaultApplicationClient { AuthenticationTokenValue = Token() };

            var refused = Assert.Throws<InvalidUsernameOrPassword>(() => client.GetMyInfo());
            // The error arrives as its own exception type, with its message and HResult intact,
            // not as a general SoapException.
            Assert.Equal("Unknown user ann@firm.example.", refused.Message);
            Assert.Equal(unchecked((int)0xA1000007), refused.HResult);
            Assert.False(forwarded);

            var down = new MaintenanceException();
            // Authenticate now falls through to null and succeeds, so the errors come from the
            // operations themselves.
            _backend.Handler = (name, args) =>
            {
                if (name == "GetServerInfo")
                    throw down;
                if (name == "GetMyInfo")
                    throw new InvalidOperationException("disk full");
                return null;
            };
            Assert.Equal(down.Message, Assert.Throws<MaintenanceException>(() => client.GetServerInfo()).Message);
            // An error the catalogue does not know stays a SOAP fault carrying its text.
            Assert.Contains("disk full", Assert.Throws<SoapException>(() => client.GetMyInfo()).Message);
        }

        [Fact]
        public void SignupAndUpdateCallsTravelWithoutTheToken()
        {
            _backend.Handler = (name, args) =>
            {
                // Every name but the two expected, Authenticate included, throws. A successful
                // call therefore shows the facade did not authenticate first.
                switch (name)
                {
                    case "Signup":
                        var request = (SingupRequest)args[0];
                        Assert.Equal(new[] { "Ann", "Lee", "Lee CPA", "ann@firm.example", "Pa55word", "REF7", "555-0100" },
                            new[] { request.FirstName, request.LastName, request.Company, request.Email, request.Password, request.ReferralCode, request.PhoneNumber });
                        return new SingupReply { Success = false, ErrorCode = 17, Error = "exists" };
                    case "GetUpdateInfo":
                        return new UpdateInfoReply { MajorVersion = 4, MinorVersion = 3, Chunks = 2, MD5CheckSumForChunks = new[] { "a1", "b2" },
                            ReleaseDateUtc = new DateTime(2024, 5, 1, 0, 0, 0, DateTimeKind.Utc) };
                    default:
                        throw new InvalidOperationException(name + " reached the back end");
                }
            };
            var client = new VaultApplicationClient { AuthenticationTokenValue = Token() };

            SingupReply signup = client.Signup(new SingupRequest { FirstName = "Ann", LastName = "Lee", Company = "Lee CPA",
                Email = "ann@firm.example", Password = "Pa55word", ReferralCode = "REF7", PhoneNumber = "555-0100" });
            Assert.False(signup.Success);
            Assert.Equal(17, signup.ErrorCode);
            Assert.Equal("exists", signup.Error);

            UpdateInfoReply update = client.GetUpdateInfo();
            Assert.Equal(new[] { 4, 3, 2 }, new[] { update.MajorVersion, update.MinorVersion, update.Chunks });
            Assert.Equal(new[] { "a1", "b2" }, update.MD5CheckSumForChunks);
            // Compared after ToUniversalTime, so the check holds whichever DateTimeKind the
            // deserialized value carries.
            Assert.Equal(new DateTime(2024, 5, 1), update.ReleaseDateUtc.ToUniversalTime());

            // Neither call sent a header, so the client's token is untouched.
            Assert.Null(client.AuthenticationTokenValue.Token);
        }
    }

    /// <summary>Hands the service manager the test's back end.</summary>
    public class SoapContractBackendFactory : IServiceFactory
    {
        /// <summary>
        /// Ignores the requested type and always returns the shared back end's transparent proxy.
        /// </summary>
        public object Make(Type t)
        {
            return SoapContractTests.Backend.Current.GetTransparentProxy();
        }
    }
}
