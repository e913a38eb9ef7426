/*
 * Exposes a remote SOAP service as typed methods. Each operation puts its request, if any, into an
 * argument array and passes it to WebInvoke under the operation's name. WebInvoke calls Invoke,
 * which copies the TimeSpan timeout into the base class's millisecond timeout and then runs the
 * base SOAP call. WebInvoke returns the first result or null, and it turns SOAP faults into the
 * exception that WSHandler builds; each operation then casts that result to its reply type. The
 * endpoint is set when the object is built: a built-in address, replaced by the WebServicesUrl app
 * property when that property has a value. Most operations send AuthenticationTokenValue as an
 * in-out SOAP header, but Signup, GetUpdate, GetUpdateInfo and GetUpdateUrl send no header.
 */
namespace PelvaVio.Client.Web.Interfaces
{
    using System;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    using PelvaVio.Core.Configuration;
    using PelvaVio.Core.ErrorHandling;
    using PelvaVio.Core.Log;

    /// <summary>
    /// Registers this type through the project's ServiceImplementation attribute against
    /// IVaultApplicationClientProxy, with in-process location and Singleton configuration.
    /// WebServiceBinding gives the binding name and the XML namespace that every operation
    /// attribute below repeats. DebuggerStepThrough makes the debugger step over these members
    /// rather than into them.
    /// </summary>
    [ServiceImplementation(ServiceLocation.InProc, ServiceConfiguration.Singleton, typeof(IVaultApplicationClientProxy))]
    [WebServiceBinding(Name="VaultApplicationClient", Namespace="http://www.pelvavio.com/2008/IVaultApplicationServer")]
    [DebuggerStepThroughAttribute()]
    public class VaultApplicationClient : SoapHttpClientProtocol, IVaultApplicationClientProxy, IVaultApplicationClient {
        /// <summary>
        /// Token sent as the SOAP header of every operation whose attribute names
        /// AuthenticationTokenValue. It starts as a freshly built AuthenticationToken rather than
        /// null. After such calls the SOAP layer writes any returned header back through the
        /// property, so a token the server returns is the one the next call sends.
        /// </summary>
        private AuthenticationToken _authToken = new AuthenticationToken();
        private object _object = new object();
        /// <summary>
        /// Per-call timeout, two minutes by default. Invoke turns it into the 120000 milliseconds
        /// the base class expects just before each request, so a change takes effect on the next
        /// call.
        /// </summary>
        private TimeSpan _timeout = new TimeSpan(0, 2, 0);

        /// <summary>
        /// Sets the endpoint. The built-in address is assigned first so that it stays in force when
        /// the WebServicesUrl app property is null or empty, and any non-empty value replaces it.
        /// The property is read once, here, so later configuration edits do not move an existing
        /// instance; Url can still be assigned directly afterwards.
        /// </summary>
        public VaultApplicationClient() {
            this.Url = "https://my.belnoren.com/WebService.asmx";
            // Every HTTP request made by this instance carries this fixed User-Agent string.
            this.UserAgent = "Mozilla/4.0 (compatible; MSIE 6.0; MS Web Services Client Protocol; BelnoRen Client)";

            string webServicesUrl = ServiceManager.Instance.Get<IConfigurationManager>().GetAppProperty("WebServicesUrl");

            if (!string.IsNullOrEmpty(webServicesUrl)) {
                this.Url = webServicesUrl;
            }
        }

        /// <summary>
        /// Hides the base class's integer Timeout with a TimeSpan version. Setting it only stores
        /// the value; Invoke pushes it into base.Timeout on each call, so a value assigned straight
        /// to base.Timeout is overwritten by the next request.
        /// </summary>
        public TimeSpan Timeout
        {
            get
            {
	            return _timeout;
            }
            set
            {
	            _timeout = value;
            }
        }

        /// <summary>
        /// The SoapHeader attributes name this member with a string, and the SOAP layer looks it up
        /// by that string. If it is renamed, every attribute string has to change with it.
        /// </summary>
        public AuthenticationToken AuthenticationTokenValue
        {
            get
            {
                return this._authToken;
            }
            set
            {
                // Replacing the token changes what the next header-bearing call sends. The SOAP
                // layer also writes through this setter when a response carries the InOut header.
                this._authToken = value;
            }
        }

        //New to base addition of adding a timeout:
        protected virtual object[] Invoke(string method, object[] args)
        {
            // Copies the TimeSpan into the base's millisecond timeout before every call. Example:
            // the default 2 minutes gives TotalMilliseconds 120000. The value is cast to int, so
            // keep Timeout below int.MaxValue milliseconds, about 24.8 days.
            base.Timeout = (int)Timeout.TotalMilliseconds;
            // base.Invoke finds the method whose C# name equals this string and serializes args
            // under that method's SOAP attributes and headers. It posts the message to Url and
            // returns the deserialized results, with the return value first.
            return base.Invoke(method, args);
        }

        /// <summary>
        /// Single entry point for every operation. Only SoapException is caught: it goes through
        /// WSHandler.GenerateInboundException, and the exception that comes back is thrown.
        /// Transport errors, including timeouts, and all other exceptions reach the caller
        /// unchanged.
        /// </summary>
        public object WebInvoke(string method, params object[] args) {
            try {
                object[] results = Invoke(method, args);
                // Every operation here declares a reply type, so the first element is the
                // deserialized reply. The null branch covers an empty array, and the callers'
                // casts then pass null through.
                return results.Length > 0 ? results[0] : null;
            } catch (SoapException ex) {
                throw WSHandler.GenerateInboundException(ex);
            }
        }

        private static ILog Logger = LogManager.GetLogger();

        #region IVaultApplicationClient Members

        /// <summary>
        /// Pattern for every operation below. The SoapDocumentMethod action and namespaces must
        /// match the server contract. Literal use with Wrapped style places the parameters inside
        /// an element named after the operation, and the InOut header sends the token and refreshes
        /// it. The string given to WebInvoke must equal the C# method name, because base.Invoke
        /// finds the method metadata by that name.
        /// </summary>
        [SoapDocumentMethod("http://www.pelvavio.com/2008/IVaultApplicationServer/GetAppContexts", RequestNamespace="http://www.pelvavio.com/2008/IVaultApplicationServer", ResponseNamespace="http://www.pelvavio.com/2008/IVaultApplicationServer", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [SoapHeader("AuthenticationTokenValue", Direction=SoapHeaderDirection.InOut)]
        public AppContextsReply GetAppContexts(AppContextsRequest request) {
            // The cast holds because the SOAP layer deserializes the response into this method's
            // declared return type; a null from WebInvoke stays null.
            return ((AppContextsReply)(WebInvoke("GetAppContexts", new object[] {
                        request})));
        }

        /// <summary>
        /// Renaming this method means changing the string passed to WebInvoke to the same new name,
        /// or base.Invoke will not find it.
        /// </summary>
        [SoapDocumentMethod("http://www.pelvavio.com/2008/IVaultApplicationServer/CreateAppContexts", RequestNamespace="http://www.pelvavio.com/2008/IVaultApplicationServer", ResponseNamespace="http://www.pelvavio.com/2008/IVaultApplicationServer", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [SoapHeader("AuthenticationTokenValue", Direction=SoapHeaderDirection.InOut)]
        public CreateAppContextsReply CreateAppContexts(CreateAppContextsRequest request) {
            return ((CreateAppContextsReply)(WebInvoke("CreateAppContexts", new object[] {
                        request})));
        }

        /// <summary>
        /// Takes no argument, so an empty array is passed and the wrapped request element has no
        /// children; the auth header is still sent.
        /// </summary>
        [SoapDocumentMethod("http://www.pelvavio.com/2008/IVaultApplicationServer/GetBrowserInfo", RequestNamespace="http://www.pelvavio.com/2008/IVaultApplicationServer", ResponseNamespace="http://www.pelvavio.com/2008/IVaultApplicationServer", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [SoapHeader("AuthenticationTokenValue", Direction=SoapHeaderDirection.InOut)]
        public BrowserInfoReply GetBrowserInfo() {
            return ((BrowserInfoReply)(WebInvoke("GetBrowserInfo", new object[0])));
        }

        /// <summary>
        /// Parameterless like GetBrowserInfo, but bound to its own action, operation name and reply
        /// type.
        /// </summary>
        [SoapDocumentMethod("http://www.pelvavio.com/2008/IVaultApplicationServer/GetBrowserInfo2", RequestNamespace="http://www.pelvavio.com/2008/IVaultApplicationServer", ResponseNamespace="http://www.pelvavio.com/2008/IVaultApplicationServer", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [SoapHeader("AuthenticationTokenValue", Direction=SoapHeaderDirection.InOut)]
        public BrowserInfo2Reply GetBrowserInfo2() {
            return ((BrowserInfo2Reply)(WebInvoke("GetBrowserInfo2", new object[0])));
        }

        /// <summary>
        /// The request is the only element of the argument array, lining up with the one parameter
        /// base.Invoke expects for this method.
        /// </summary>
        [SoapDocumentMethod("http://www.pelvavio.com/2008/IVaultApplicationServer/GetRelatedInbox", RequestNamespace="http://www.pelvavio.com/2008/IVaultApplicationServer", ResponseNamespace="http://www.pelvavio.com/2008/IVaultApplicationServer", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [SoapHeader("AuthenticationTokenValue", Direction=SoapHeaderDirection.InOut)]
        public RelatedInboxInfoReply GetRelatedInbox(RelatedInboxInfoRequest request) {
            return ((RelatedInboxInfoReply)(WebInvoke("GetRelatedInbox", new object[] {
                        request})));
        }

        /// <summary>
        /// Unlike the two browser-info operations above, this one sends a request object, so its
        /// signature is not interchangeable with theirs.
        /// </summary>
        [SoapDocumentMethod("http://www.pelvavio.com/2008/IVaultApplicationServer/GetBrowserInfo3", RequestNamespace="http://www.pelvavio.com/2008/IVaultApplicationServer", ResponseNamespace="http://www.pelvavio.com/2008/IVaultApplicationServer", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [SoapHeader("AuthenticationTokenValue", Direction=SoapHeaderDirection.InOut)]
        public BrowserInfo3Reply GetBrowserInfo3(BrowserInfo3Request request) {
            return ((BrowserInfo3Reply)(WebInvoke("GetBrowserInfo3", new object[] {
                        request})));
        }

        /// <summary>
        /// The string passed to WebInvoke follows the method name, not the request or reply type
        /// names, and must keep matching the method name.
        /// </summary>
        [SoapDocumentMethod("http://www.pelvavio.com/2008/IVaultApplicationServer/CreateChildFolder", RequestNamespace="http://www.pelvavio.com/2008/IVaultApplicationServer", ResponseNamespace="http://www.pelvavio.com/2008/IVaultApplicationServer", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [SoapHeader("AuthenticationTokenValue", Direction=SoapHeaderDirection.InOut)]
        public CreateChildFoldersReply CreateChildFolder(CreateChildFoldersRequest request) {
            return ((CreateChildFoldersReply)(WebInvoke("CreateChildFolder", new object[] {
                        request})));
        }

        /// <summary>
        /// The current AuthenticationTokenValue is serialized into the request, and any token in
        /// the response is stored back before the reply is returned.
        /// </summary>
        [SoapDocumentMethod("http://www.pelvavio.com/2008/IVaultApplicationServer/DeleteFolder", RequestNamespace="http://www.pelvavio.com/2008/IVaultApplicationServer", ResponseNamespace="http://www.pelvavio.com/2008/IVaultApplicationServer", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [SoapHeader("AuthenticationTokenValue", Direction=SoapHeaderDirection.InOut)]
        public DeleteFoldersReply DeleteFolder(DeleteFoldersRequest request) {
            return ((DeleteFoldersReply)(WebInvoke("DeleteFolder", new object[] {
                        request})));
        }

        /// <summary>
        /// A null request is still placed in the single array slot and sent, so any rejection comes
        /// from the serializer or the server.
        /// </summary>
        [SoapDocumentMethod("http://www.pelvavio.com/2008/IVaultApplicationServer/RenameFolder", RequestNamespace="http://www.pelvavio.com/2008/IVaultApplicationServer", ResponseNamespace="http://www.pelvavio.com/2008/IVaultApplicationServer", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [SoapHeader("AuthenticationTokenValue", Direction=SoapHeaderDirection.InOut)]
        public RenameFoldersReply RenameFolder(RenameFoldersRequest request) {
            return ((RenameFoldersReply)(WebInvoke("RenameFolder", new object[] {
                        request})));
        }

        /// <summary>
        /// The action URI is the service namespace followed by the operation name, the shape any
        /// new operation should keep.
        /// </summary>
        [SoapDocumentMethod("http://www.pelvavio.com/2008/IVaultApplicationServer/MoveFolder", RequestNamespace="http://www.pelvavio.com/2008/IVaultApplicationServer", ResponseNamespace="http://www.pelvavio.com/2008/IVaultApplicationServer", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [SoapHeader("AuthenticationTokenValue", Direction=SoapHeaderDirection.InOut)]
        public MoveFoldersReply MoveFolder(MoveFoldersRequest request) {
            return ((MoveFoldersReply)(WebInvoke("MoveFolder", new object[] {
                        request})));
        }

        /// <summary>
        /// The reply type comes only from this cast; WebInvoke stays untyped so that all operations
        /// can share its fault handling.
        /// </summary>
        [SoapDocumentMethod("http://www.pelvavio.com/2008/IVaultApplicationServer/CopyFolder", RequestNamespace="http://www.pelvavio.com/2008/IVaultApplicationServer", ResponseNamespace="http://www.pelvavio.com/2008/IVaultApplicationServer", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [SoapHeader("AuthenticationTokenValue", Direction=SoapHeaderDirection.InOut)]
        public CopyFoldersReply CopyFolder(CopyFoldersRequest request) {
            return ((CopyFoldersReply)(WebInvoke("CopyFolder", new object[] {
                        request})));
        }

        /// <summary>
        /// A transfer that runs past Timeout fails with the base class's timeout exception, which
        /// WebInvoke passes through untranslated.
        /// </summary>
        [SoapDocumentMethod("http://www.pelvavio.com/2008/IVaultApplicationServer/DocDownloadChunk", RequestNamespace="http://www.pelvavio.com/2008/IVaultApplicationServer", ResponseNamespace="http://www.pelvavio.com/2008/IVaultApplicationServer", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [SoapHeader("AuthenticationTokenValue", Direction=SoapHeaderDirection.InOut)]
        public DocDownloadChunkReply DocDownloadChunk(DocDownloadChunkRequest request) {
            return ((DocDownloadChunkReply)(WebInvoke("DocDownloadChunk", new object[] {
                        request})));
        }

        /// <summary>
        /// ResponseNamespace must match what the server writes, or the wrapped response element
        /// will not deserialize into DocInfosReply.
        /// </summary>
        [SoapDocumentMethod("http://www.pelvavio.com/2008/IVaultApplicationServer/GetDocInfos", RequestNamespace="http://www.pelvavio.com/2008/IVaultApplicationServer", ResponseNamespace="http://www.pelvavio.com/2008/IVaultApplicationServer", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [SoapHeader("AuthenticationTokenValue", Direction=SoapHeaderDirection.InOut)]
        public DocInfosReply GetDocInfos(DocInfosRequest request) {
            return ((DocInfosReply)(WebInvoke("GetDocInfos", new object[] {
                        request})));
        }

        /// <summary>
        /// Literal use means the request body follows the XmlSerializer mapping of
        /// PagedDocInfoRequest rather than SOAP encoding rules.
        /// </summary>
        [SoapDocumentMethod("http://www.pelvavio.com/2008/IVaultApplicationServer/GetPagedDocInfos", RequestNamespace="http://www.pelvavio.com/2008/IVaultApplicationServer", ResponseNamespace="http://www.pelvavio.com/2008/IVaultApplicationServer", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [SoapHeader("AuthenticationTokenValue", Direction=SoapHeaderDirection.InOut)]
        public PagedDocInfoReply GetPagedDocInfos(PagedDocInfoRequest request) {
            return ((PagedDocInfoReply)(WebInvoke("GetPagedDocInfos", new object[] {
                        request})));
        }

        /// <summary>
        /// In wrapped style the child element takes the parameter's name, request, so renaming the
        /// C# parameter changes the XML the server receives.
        /// </summary>
        [SoapDocumentMethod("http://www.pelvavio.com/2008/IVaultApplicationServer/GetDocInfosCount", RequestNamespace="http://www.pelvavio.com/2008/IVaultApplicationServer", ResponseNamespace="http://www.pelvavio.com/2008/IVaultApplicationServer", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [SoapHeader("AuthenticationTokenValue", Direction=SoapHeaderDirection.InOut)]
        public DocInfoCountReply GetDocInfosCount(DocInfoCountRequest request) {
            return ((DocInfoCountReply)(WebInvoke("GetDocInfosCount", new object[] {
                        request})));
        }

        /// <summary>
        /// Callers get null only when WebInvoke finds an empty result array; otherwise they get the
        /// deserialized UpdateDocInfosReply.
        /// </summary>
        [SoapDocumentMethod("http://www.pelvavio.com/2008/IVaultApplicationServer/UpdateDocInfos", RequestNamespace="http://www.pelvavio.com/2008/IVaultApplicationServer", ResponseNamespace="http://www.pelvavio.com/2008/IVaultApplicationServer", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [SoapHeader("AuthenticationTokenValue", Direction=SoapHeaderDirection.InOut)]
        public UpdateDocInfosReply UpdateDocInfos(UpdateDocInfosRequest request) {
            return ((UpdateDocInfosReply)(WebInvoke("UpdateDocInfos", new object[] {
                        request})));
        }

        /// <summary>
        /// A separate operation from UpdateDocInfos, with its own action, name and types. The
        /// trailing 2 is part of the name string and must stay in step with the method name.
        /// </summary>
        [SoapDocumentMethod("http://www.pelvavio.com/2008/IVaultApplicationServer/UpdateDocInfos2", RequestNamespace="http://www.pelvavio.com/2008/IVaultApplicationServer", ResponseNamespace="http://www.pelvavio.com/2008/IVaultApplicationServer", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [SoapHeader("AuthenticationTokenValue", Direction=SoapHeaderDirection.InOut)]
        public UpdateDocInfo2sReply UpdateDocInfos2(UpdateDocInfo2sRequest request) {
            return ((UpdateDocInfo2sReply)(WebInvoke("UpdateDocInfos2", new object[] {
                        request})));
        }

        /// <summary>
        /// Sends whatever AuthenticationTokenValue holds at call time; until something assigns it,
        /// that is the token created with the instance.
        /// </summary>
        [SoapDocumentMethod("http://www.pelvavio.com/2008/IVaultApplicationServer/DeleteDocInfos", RequestNamespace="http://www.pelvavio.com/2008/IVaultApplicationServer", ResponseNamespace="http://www.pelvavio.com/2008/IVaultApplicationServer", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [SoapHeader("AuthenticationTokenValue", Direction=SoapHeaderDirection.InOut)]
        public DeleteDocInfosReply DeleteDocInfos(DeleteDocInfosRequest request) {
            return ((DeleteDocInfosReply)(WebInvoke("DeleteDocInfos", new object[] {
                        request})));
        }

        /// <summary>
        /// Invoke sets base.Timeout before delegating, so this call uses the Timeout value in force
        /// when it starts.
        /// </summary>
        [SoapDocumentMethod("http://www.pelvavio.com/2008/IVaultApplicationServer/MoveDocuments", RequestNamespace="http://www.pelvavio.com/2008/IVaultApplicationServer", ResponseNamespace="http://www.pelvavio.com/2008/IVaultApplicationServer", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [SoapHeader("AuthenticationTokenValue", Direction=SoapHeaderDirection.InOut)]
        public MoveDocumentsReply MoveDocuments(MoveDocumentsRequest request) {
            return ((MoveDocumentsReply)(WebInvoke("MoveDocuments", new object[] {
                        request})));
        }

        /// <summary>
        /// The argument array is built fresh on each call. Besides the request, only the header,
        /// Url and Timeout shape what is sent.
        /// </summary>
        [SoapDocumentMethod("http://www.pelvavio.com/2008/IVaultApplicationServer/CopyDocumentTo", RequestNamespace="http://www.pelvavio.com/2008/IVaultApplicationServer", ResponseNamespace="http://www.pelvavio.com/2008/IVaultApplicationServer", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [SoapHeader("AuthenticationTokenValue", Direction=SoapHeaderDirection.InOut)]
        public CopyDocumentToReply CopyDocumentTo(CopyDocumentToRequest request) {
            return ((CopyDocumentToReply)(WebInvoke("CopyDocumentTo", new object[] {
                        request})));
        }

        /// <summary>
        /// By the time the reply is returned, any token header in the response has already been
        /// written into AuthenticationTokenValue.
        /// </summary>
        [SoapDocumentMethod("http://www.pelvavio.com/2008/IVaultApplicationServer/GetDocumentLink", RequestNamespace="http://www.pelvavio.com/2008/IVaultApplicationServer", ResponseNamespace="http://www.pelvavio.com/2008/IVaultApplicationServer", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [SoapHeader("AuthenticationTokenValue", Direction=SoapHeaderDirection.InOut)]
        public GetDocumentLinkReply GetDocumentLink(GetDocumentLinkRequest request) {
            return ((GetDocumentLinkReply)(WebInvoke("GetDocumentLink", new object[] {
                        request})));
        }

        /// <summary>
        /// The string matches the method name exactly as spelled, which is what base.Invoke needs
        /// to bind the call.
        /// </summary>
        [SoapDocumentMethod("http://www.pelvavio.com/2008/IVaultApplicationServer/GetUsersWithAcess", RequestNamespace="http://www.pelvavio.com/2008/IVaultApplicationServer", ResponseNamespace="http://www.pelvavio.com/2008/IVaultApplicationServer", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [SoapHeader("AuthenticationTokenValue", Direction=SoapHeaderDirection.InOut)]
        public AccessUsersReply GetUsersWithAcess(AccessUsersRequest request) {
            return ((AccessUsersReply)(WebInvoke("GetUsersWithAcess", new object[] {
                        request})));
        }

        /// <summary>
        /// The base class reads Url at call time, so the request goes to the endpoint chosen at
        /// construction or any later assignment.
        /// </summary>
        [SoapDocumentMethod("http://www.pelvavio.com/2008/IVaultApplicationServer/SendLink", RequestNamespace="http://www.pelvavio.com/2008/IVaultApplicationServer", ResponseNamespace="http://www.pelvavio.com/2008/IVaultApplicationServer", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [SoapHeader("AuthenticationTokenValue", Direction=SoapHeaderDirection.InOut)]
        public SendLinkReply SendLink(SendLinkRequest request) {
            return ((SendLinkReply)(WebInvoke("SendLink", new object[] {
                        request})));
        }

        /// <summary>
        /// The service namespace string recurs in the action, the request and response namespaces
        /// of every operation, and WebServiceBinding; changing it means changing it everywhere.
        /// </summary>
        [SoapDocumentMethod("http://www.pelvavio.com/2008/IVaultApplicationServer/GetPrincipalInfo", RequestNamespace="http://www.pelvavio.com/2008/IVaultApplicationServer", ResponseNamespace="http://www.pelvavio.com/2008/IVaultApplicationServer", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [SoapHeader("AuthenticationTokenValue", Direction=SoapHeaderDirection.InOut)]
        public PrincipalInfosReply GetPrincipalInfo(PrincipalInfosRequest request) {
            return ((PrincipalInfosReply)(WebInvoke("GetPrincipalInfo", new object[] {
                        request})));
        }

        /// <summary>
        /// Synchronous: the calling thread blocks until the reply arrives, a fault is translated
        /// and thrown, or Timeout expires.
        /// </summary>
        [SoapDocumentMethod("http://www.pelvavio.com/2008/IVaultApplicationServer/GetPlanSupportusers", RequestNamespace="http://www.pelvavio.com/2008/IVaultApplicationServer", ResponseNamespace="http://www.pelvavio.com/2008/IVaultApplicationServer", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [SoapHeader("AuthenticationTokenValue", Direction=SoapHeaderDirection.InOut)]
        public PlanSupportusersReply GetPlanSupportusers(PlanSupportusersRequest request) {
            return ((PlanSupportusersReply)(WebInvoke("GetPlanSupportusers", new object[] {
                        request})));
        }

        /// <summary>
        /// The result is cast, not copied, so the caller gets the very object the serializer built.
        /// </summary>
        [SoapDocumentMethod("http://www.pelvavio.com/2008/IVaultApplicationServer/GetDocUploads", RequestNamespace="http://www.pelvavio.com/2008/IVaultApplicationServer", ResponseNamespace="http://www.pelvavio.com/2008/IVaultApplicationServer", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [SoapHeader("AuthenticationTokenValue", Direction=SoapHeaderDirection.InOut)]
        public DocUploadsReply GetDocUploads(DocUploadsRequest request) {
            return ((DocUploadsReply)(WebInvoke("GetDocUploads", new object[] {
                        request})));
        }

        /// <summary>
        /// WebInvoke keeps no state between calls; only the header write-back into
        /// AuthenticationTokenValue carries over to the next operation.
        /// </summary>
        [SoapDocumentMethod("http://www.pelvavio.com/2008/IVaultApplicationServer/DocUploadChunk", RequestNamespace="http://www.pelvavio.com/2008/IVaultApplicationServer", ResponseNamespace="http://www.pelvavio.com/2008/IVaultApplicationServer", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [SoapHeader("AuthenticationTokenValue", Direction=SoapHeaderDirection.InOut)]
        public DocUploadChunkReply DocUploadChunk(DocUploadChunkRequest request) {
            return ((DocUploadChunkReply)(WebInvoke("DocUploadChunk", new object[] {
                        request})));
        }

        /// <summary>
        /// The request sits in slot zero, matching the method's only parameter. Adding a parameter
        /// would mean adding an array element in the same order.
        /// </summary>
        [SoapDocumentMethod("http://www.pelvavio.com/2008/IVaultApplicationServer/CreateDocUploads", RequestNamespace="http://www.pelvavio.com/2008/IVaultApplicationServer", ResponseNamespace="http://www.pelvavio.com/2008/IVaultApplicationServer", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [SoapHeader("AuthenticationTokenValue", Direction=SoapHeaderDirection.InOut)]
        public CreateDocUploadsReply CreateDocUploads(CreateDocUploadsRequest request) {
            return ((CreateDocUploadsReply)(WebInvoke("CreateDocUploads", new object[] {
                        request})));
        }

        /// <summary>
        /// Same contract shape as CreateDocUploads but a separate operation, so its action string
        /// and WebInvoke name differ.
        /// </summary>
        [SoapDocumentMethod("http://www.pelvavio.com/2008/IVaultApplicationServer/CreateOnlineDocUploads", RequestNamespace="http://www.pelvavio.com/2008/IVaultApplicationServer", ResponseNamespace="http://www.pelvavio.com/2008/IVaultApplicationServer", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [SoapHeader("AuthenticationTokenValue", Direction=SoapHeaderDirection.InOut)]
        public CreateOnlineDocUploadsReply CreateOnlineDocUploads(CreateOnlineDocUploadsRequest request) {
            return ((CreateOnlineDocUploadsReply)(WebInvoke("CreateOnlineDocUploads", new object[] {
                        request})));
        }

        /// <summary>
        /// A server-side SoapException reaches the caller as whatever
        /// WSHandler.GenerateInboundException returns, not as the raw fault.
        /// </summary>
        [SoapDocumentMethod("http://www.pelvavio.com/2008/IVaultApplicationServer/GetFolders", RequestNamespace="http://www.pelvavio.com/2008/IVaultApplicationServer", ResponseNamespace="http://www.pelvavio.com/2008/IVaultApplicationServer", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [SoapHeader("AuthenticationTokenValue", Direction=SoapHeaderDirection.InOut)]
        public FoldersReply GetFolders(FoldersRequest request) {
            return ((FoldersReply)(WebInvoke("GetFolders", new object[] {
                        request})));
        }

        /// <summary>
        /// No client-side processing happens after the cast; the reply is exactly what the server
        /// sent, deserialized.
        /// </summary>
        [SoapDocumentMethod("http://www.pelvavio.com/2008/IVaultApplicationServer/GetFolderStructure", RequestNamespace="http://www.pelvavio.com/2008/IVaultApplicationServer", ResponseNamespace="http://www.pelvavio.com/2008/IVaultApplicationServer", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [SoapHeader("AuthenticationTokenValue", Direction=SoapHeaderDirection.InOut)]
        public FolderStructuresReply GetFolderStructure(FolderStructuresRequest request) {
            return ((FolderStructuresReply)(WebInvoke("GetFolderStructure", new object[] {
                        request})));
        }

        /// <summary>
        /// This and the two item-detail operations that follow are independent requests; the client
        /// enforces no order between them.
        /// </summary>
        [SoapDocumentMethod("http://www.pelvavio.com/2008/IVaultApplicationServer/GetItemDetailInfo", RequestNamespace="http://www.pelvavio.com/2008/IVaultApplicationServer", ResponseNamespace="http://www.pelvavio.com/2008/IVaultApplicationServer", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [SoapHeader("AuthenticationTokenValue", Direction=SoapHeaderDirection.InOut)]
        public ItemDetailReply GetItemDetailInfo(ItemDetailRequest request) {
            return ((ItemDetailReply)(WebInvoke("GetItemDetailInfo", new object[] {
                        request})));
        }

        /// <summary>
        /// The InOut direction sends the token header and reads it back from the response on this
        /// call too.
        /// </summary>
        [SoapDocumentMethod("http://www.pelvavio.com/2008/IVaultApplicationServer/ChangeItemDetail", RequestNamespace="http://www.pelvavio.com/2008/IVaultApplicationServer", ResponseNamespace="http://www.pelvavio.com/2008/IVaultApplicationServer", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [SoapHeader("AuthenticationTokenValue", Direction=SoapHeaderDirection.InOut)]
        public ChangeItemDetailReply ChangeItemDetail(ChangeItemDetailRequest request) {
            return ((ChangeItemDetailReply)(WebInvoke("ChangeItemDetail", new object[] {
                        request})));
        }

        /// <summary>
        /// The action string in the attribute is sent as the SOAPAction HTTP header, so it must
        /// match the server contract exactly.
        /// </summary>
        [SoapDocumentMethod("http://www.pelvavio.com/2008/IVaultApplicationServer/DeleteItemDetail", RequestNamespace="http://www.pelvavio.com/2008/IVaultApplicationServer", ResponseNamespace="http://www.pelvavio.com/2008/IVaultApplicationServer", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [SoapHeader("AuthenticationTokenValue", Direction=SoapHeaderDirection.InOut)]
        public DeleteItemDetailReply DeleteItemDetail(DeleteItemDetailRequest request) {
            return ((DeleteItemDetailReply)(WebInvoke("DeleteItemDetail", new object[] {
                        request})));
        }

        /// <summary>
        /// The request namespace set here is the namespace of the wrapper element and its child, so
        /// the request type must serialize into it.
        /// </summary>
        [SoapDocumentMethod("http://www.pelvavio.com/2008/IVaultApplicationServer/GetNoteInfos", RequestNamespace="http://www.pelvavio.com/2008/IVaultApplicationServer", ResponseNamespace="http://www.pelvavio.com/2008/IVaultApplicationServer", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [SoapHeader("AuthenticationTokenValue", Direction=SoapHeaderDirection.InOut)]
        public NoteInfosReply GetNoteInfos(NoteInfosRequest request) {
            return ((NoteInfosReply)(WebInvoke("GetNoteInfos", new object[] {
                        request})));
        }

        /// <summary>
        /// Same shape as GetNoteInfos, with its own action and types; the header is sent and
        /// refreshed here as well.
        /// </summary>
        [SoapDocumentMethod("http://www.pelvavio.com/2008/IVaultApplicationServer/UpdateNoteInfos", RequestNamespace="http://www.pelvavio.com/2008/IVaultApplicationServer", ResponseNamespace="http://www.pelvavio.com/2008/IVaultApplicationServer", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [SoapHeader("AuthenticationTokenValue", Direction=SoapHeaderDirection.InOut)]
        public UpdateNoteInfosReply UpdateNoteInfos(UpdateNoteInfosRequest request) {
            return ((UpdateNoteInfosReply)(WebInvoke("UpdateNoteInfos", new object[] {
                        request})));
        }

        /// <summary>
        /// A SoapException never reaches this cast, because WebInvoke throws the translated
        /// exception first.
        /// </summary>
        [SoapDocumentMethod("http://www.pelvavio.com/2008/IVaultApplicationServer/GetRoleInfo", RequestNamespace="http://www.pelvavio.com/2008/IVaultApplicationServer", ResponseNamespace="http://www.pelvavio.com/2008/IVaultApplicationServer", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [SoapHeader("AuthenticationTokenValue", Direction=SoapHeaderDirection.InOut)]
        public RoleInfosReply GetRoleInfo(RoleInfosRequest request) {
            return ((RoleInfosReply)(WebInvoke("GetRoleInfo", new object[] {
                        request})));
        }

        /// <summary>
        /// Parameterless and header-bearing: the current token is sent, and a token header in the
        /// response replaces AuthenticationTokenValue before this returns.
        /// </summary>
        [SoapDocumentMethod("http://www.pelvavio.com/2008/IVaultApplicationServer/GetToken", RequestNamespace="http://www.pelvavio.com/2008/IVaultApplicationServer", ResponseNamespace="http://www.pelvavio.com/2008/IVaultApplicationServer", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [SoapHeader("AuthenticationTokenValue", Direction=SoapHeaderDirection.InOut)]
        public TokenInfoReply GetToken() {
            return ((TokenInfoReply)(WebInvoke("GetToken", new object[0])));
        }

        /// <summary>
        /// Passes a zero-length array, which base.Invoke matches against this method's empty
        /// parameter list.
        /// </summary>
        [SoapDocumentMethod("http://www.pelvavio.com/2008/IVaultApplicationServer/GetServerInfo", RequestNamespace="http://www.pelvavio.com/2008/IVaultApplicationServer", ResponseNamespace="http://www.pelvavio.com/2008/IVaultApplicationServer", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [SoapHeader("AuthenticationTokenValue", Direction=SoapHeaderDirection.InOut)]
        public ServerInfoReply GetServerInfo() {
            return ((ServerInfoReply)(WebInvoke("GetServerInfo", new object[0])));
        }

        /// <summary>
        /// Parameterless; the empty wrapper element is still sent together with the auth header.
        /// </summary>
        [SoapDocumentMethod("http://www.pelvavio.com/2008/IVaultApplicationServer/GetClientMessages", RequestNamespace="http://www.pelvavio.com/2008/IVaultApplicationServer", ResponseNamespace="http://www.pelvavio.com/2008/IVaultApplicationServer", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [SoapHeader("AuthenticationTokenValue", Direction=SoapHeaderDirection.InOut)]
        public ClientMessagesReply GetClientMessages() {
            return ((ClientMessagesReply)(WebInvoke("GetClientMessages", new object[0])));
        }

        /// <summary>
        /// With no parameters, the only inputs the client supplies are the token header, Url and
        /// Timeout.
        /// </summary>
        [SoapDocumentMethod("http://www.pelvavio.com/2008/IVaultApplicationServer/GetMarketplaces", RequestNamespace="http://www.pelvavio.com/2008/IVaultApplicationServer", ResponseNamespace="http://www.pelvavio.com/2008/IVaultApplicationServer", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [SoapHeader("AuthenticationTokenValue", Direction=SoapHeaderDirection.InOut)]
        public MarketplacesReply GetMarketplaces() {
            return ((MarketplacesReply)(WebInvoke("GetMarketplaces", new object[0])));
        }

        /// <summary>
        /// Takes a request object, unlike GetMarketplaces just above.
        /// </summary>
        [SoapDocumentMethod("http://www.pelvavio.com/2008/IVaultApplicationServer/GetMarketplaceImage", RequestNamespace="http://www.pelvavio.com/2008/IVaultApplicationServer", ResponseNamespace="http://www.pelvavio.com/2008/IVaultApplicationServer", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [SoapHeader("AuthenticationTokenValue", Direction=SoapHeaderDirection.InOut)]
        public MarketplaceImageReply GetMarketplaceImage(MarketplaceImageRequest request) {
            return ((MarketplaceImageReply)(WebInvoke("GetMarketplaceImage", new object[] {
                        request})));
        }

        /// <summary>
        /// No SoapHeader attribute, so no token is sent or read back, and AuthenticationTokenValue
        /// is left as it was.
        /// </summary>
        [SoapDocumentMethod("http://www.pelvavio.com/2008/IVaultApplicationServer/Signup", RequestNamespace="http://www.pelvavio.com/2008/IVaultApplicationServer", ResponseNamespace="http://www.pelvavio.com/2008/IVaultApplicationServer", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public SingupReply Signup(SingupRequest request) {
            return ((SingupReply)(WebInvoke("Signup", new object[] {
                        request})));
        }

        /// <summary>
        /// Headerless like Signup: the call goes out without the token and leaves the stored token
        /// untouched.
        /// </summary>
        [SoapDocumentMethod("http://www.pelvavio.com/2008/IVaultApplicationServer/GetUpdate", RequestNamespace="http://www.pelvavio.com/2008/IVaultApplicationServer", ResponseNamespace="http://www.pelvavio.com/2008/IVaultApplicationServer", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public UpdateReply GetUpdate(UpdateRequest request) {
            return ((UpdateReply)(WebInvoke("GetUpdate", new object[] {
                        request})));
        }

        /// <summary>
        /// Headerless and parameterless, so the request body is just the empty wrapper element.
        /// </summary>
        [SoapDocumentMethod("http://www.pelvavio.com/2008/IVaultApplicationServer/GetUpdateInfo", RequestNamespace="http://www.pelvavio.com/2008/IVaultApplicationServer", ResponseNamespace="http://www.pelvavio.com/2008/IVaultApplicationServer", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public UpdateInfoReply GetUpdateInfo() {
            return ((UpdateInfoReply)(WebInvoke("GetUpdateInfo", new object[0])));
        }

        /// <summary>
        /// Headerless and parameterless like GetUpdateInfo, with its own action and reply type.
        /// </summary>
        [SoapDocumentMethod("http://www.pelvavio.com/2008/IVaultApplicationServer/GetUpdateUrl", RequestNamespace="http://www.pelvavio.com/2008/IVaultApplicationServer", ResponseNamespace="http://www.pelvavio.com/2008/IVaultApplicationServer", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public UpdateUrlReply GetUpdateUrl() {
            return ((UpdateUrlReply)(WebInvoke("GetUpdateUrl", new object[0])));
        }

        /// <summary>
        /// Carries the token header again, unlike the three update operations before it.
        /// </summary>
        [SoapDocumentMethod("http://www.pelvavio.com/2008/IVaultApplicationServer/GetMyInfo", RequestNamespace="http://www.pelvavio.com/2008/IVaultApplicationServer", ResponseNamespace="http://www.pelvavio.com/2008/IVaultApplicationServer", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [SoapHeader("AuthenticationTokenValue", Direction=SoapHeaderDirection.InOut)]
        public UserReply GetMyInfo() {
            return ((UserReply)(WebInvoke("GetMyInfo", new object[0])));
        }

        /// <summary>
        /// Follows the header-bearing, single-request pattern. A new operation needs the
        /// SoapDocumentMethod attribute, a SoapHeader attribute if it should send the token, and a
        /// WebInvoke string equal to its method name.
        /// </summary>
        [SoapDocumentMethod("http://www.pelvavio.com/2008/IVaultApplicationServer/GetVaults", RequestNamespace="http://www.pelvavio.com/2008/IVaultApplicationServer", ResponseNamespace="http://www.pelvavio.com/2008/IVaultApplicationServer", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [SoapHeader("AuthenticationTokenValue", Direction=SoapHeaderDirection.InOut)]
        public VaultsReply GetVaults(VaultsRequest request) {
            return ((VaultsReply)(WebInvoke("GetVaults", new object[] {
                        request})));
        }
        #endregion
    }
}
