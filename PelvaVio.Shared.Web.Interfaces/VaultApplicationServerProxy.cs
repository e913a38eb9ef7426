/*
 * Publishes the vault application's operations as an ASMX SOAP service and hands each one to a
 * back-end IVaultApplicationServer, which the constructor fetches from ServiceManager for every
 * new instance. Each web method writes a debug line and runs CheckMaintenance. It then checks the
 * SOAP Authentication header through Authenticate, except in Signup, GetUpdate, GetUpdateInfo and
 * GetUpdateUrl. Next it opens an ExceptionContext scope tagged with its own name and the caller's
 * token fields read through SafeToken, and returns the back end's reply unchanged. Any exception
 * on that path is logged as a warning and thrown again after WSHandler.GenerateOutboundException
 * converts it. The only per-request state is the Authentication field, which ASMX binds before the
 * method runs; the logger is the one static member.
 */
using System;

using System.Web.Services;
using System.Web.Services.Protocols;

using BelnoRen.WebServices;
using PelvaVio.Client.Web.Interfaces;

namespace PelvaVio.Shared.Web.Interfaces
{
    /// <summary>
    /// ASMX front that forwards every operation to the back-end IVaultApplicationServer. The
    /// Namespace value is part of the published SOAP contract (element names and SOAPAction), so
    /// changing it breaks existing clients even if no signature changes. C# method names are the
    /// operation names on the wire for the same reason.
    /// </summary>
    [WebService(Namespace = "http://www.pelvavio.com/2008/IVaultApplicationServer")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class VaultApplicationServerProxy : IVaultApplicationServer, IVaultApplication
    {
        /// <summary>
        /// Assigned only in the constructor and never reassigned. Every web method and Authenticate
        /// go through this single reference.
        /// </summary>
        private readonly IVaultApplicationServer Proxy;
        /// <summary>
        /// ASMX fills this field from the incoming SOAP header named by each method's
        /// SoapHeaderAttribute("Authentication", ...), matched by member name. Renaming it, making
        /// it non-public or changing its type detaches every header binding in this class. With
        /// Direction InOut the same field is also written back as the response header.
        /// </summary>
        public AuthenticationToken Authentication;

        /// <summary>
        /// One static logger shared by all requests and instances.
        /// </summary>
        private static PelvaVio.Core.Log.ILog Logger = PelvaVio.Core.Log.LogManager.GetLogger();

        /// <summary>
        /// Every authenticated operation follows this pattern: debug log, maintenance check,
        /// authentication, a context scope tagging method and caller, then the forwarded call, with
        /// any exception logged and converted. A new operation should keep the same order, because
        /// each step assumes the ones before it have passed.
        /// </summary>
        [SoapHeaderAttribute("Authentication", Direction = System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [WebMethod]
        public AppContextsReply GetAppContexts(AppContextsRequest request)
        {
            // One try surrounds everything from the debug line to the forwarded call. A failure in
            // the logger, in CheckMaintenance, in Authenticate, in building the context chain or
            // in the back end therefore takes the same path: logged as a warning, converted,
            // thrown to ASMX. Moving any of these steps outside the try would let its exceptions
            // reach the client unconverted and unlogged.
            try
            {
                // Logged before any check, so calls later rejected by maintenance or
                // authentication still appear at debug level. The request's own string form is
                // what gets written.
                Logger.DebugFormat(@"WebService.GetAppContexts({0})", request);

                // Runs before authentication in every method, including the unauthenticated ones,
                // so a rejection here needs no valid credentials and makes no back-end
                // authentication call.
                CheckMaintenance();

                // This must stay ahead of the forwarded call. An exception here skips Proxy
                // entirely and goes straight to the catch, which is the only thing keeping
                // unauthenticated callers from reaching the back end through this method.
                Authenticate(this.Authentication);

                // The context scope opens only after maintenance and authentication have passed.
                // Exceptions from those steps are therefore raised outside it and carry no Method,
                // Username or client fields. The using block disposes the scope before control
                // reaches the catch below, whether the forwarded call returns or throws.
                using (
                    BelnoRen.ExceptionContext.Add(BelnoRen.ExceptionField.Method, "GetAppContexts")
                    .Add(BelnoRen.ExceptionField.Username, SafeToken.Username)
                    .Add(BelnoRen.ExceptionField.ClientId, SafeToken.ClientId)
                    .Add(BelnoRen.ExceptionField.ClientVersion, SafeToken.ClientVersion)
                    )
                {
                    // Returning from inside the using block still disposes the context before the
                    // reply is serialized.
                    return Proxy.GetAppContexts(request);
                }
            }
            catch (Exception ex)
            {
                // The unconverted exception is logged, so the log holds the back-end detail even
                // when the converted one sent to the client does not.
                Logger.Warn(ex);
                // The client receives whatever GenerateOutboundException returns, not ex itself.
                // Code that catches around these methods should expect the converted type.
                throw PelvaVio.Core.ErrorHandling.WSHandler.GenerateOutboundException(ex);
            }
        }
        /// <summary>
        /// Forwards to Proxy.CreateAppContexts with the same steps as GetAppContexts; only the
        /// request and reply types and three strings differ. Those strings are the debug text, the
        /// Method tag and the name of the forwarded call. Renaming the operation means editing all
        /// three by hand, because nothing ties them to the method name.
        /// </summary>
        [SoapHeaderAttribute("Authentication", Direction = System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [WebMethod]
        public CreateAppContextsReply CreateAppContexts(CreateAppContextsRequest request)
        {
            try
            {
                // For a request whose string form is R1, this writes
                // WebService.CreateAppContexts(R1). The line is only as useful as the request
                // type's string conversion, and anything that conversion includes is written to
                // the debug log.
                Logger.DebugFormat(@"WebService.CreateAppContexts({0})", request);

                // CheckMaintenance is public but has no WebMethod attribute, so ASMX does not
                // publish it as an operation. Here it runs as an ordinary call on the same
                // per-request instance, before any use of the header.
                CheckMaintenance();

                Authenticate(this.Authentication);

                // Each Add in the chain reads SafeToken again, and the value returned by the last
                // Add is what the using statement disposes. The chain must therefore end in a
                // disposable object, and a new field added to it has to go before the closing
                // parenthesis.
                using (
                    BelnoRen.ExceptionContext.Add(BelnoRen.ExceptionField.Method, "CreateAppContexts")
                    .Add(BelnoRen.ExceptionField.Username, SafeToken.Username)
                    .Add(BelnoRen.ExceptionField.ClientId, SafeToken.ClientId)
                    .Add(BelnoRen.ExceptionField.ClientVersion, SafeToken.ClientVersion)
                    )
                {
                    // The back end's reply object goes to ASMX for serialization exactly as
                    // returned. This wrapper neither filters nor copies it, so every field the
                    // back end fills is sent to the client.
                    return Proxy.CreateAppContexts(request);
                }
            }
            catch (Exception ex)
            {
                // Warn receives the exception object itself. Every failure in this method is
                // therefore logged at warning level, whether it is a maintenance refusal, a
                // rejected token or a back-end error.
                Logger.Warn(ex);
                throw PelvaVio.Core.ErrorHandling.WSHandler.GenerateOutboundException(ex);
            }
        }
        /// <summary>
        /// The order of the two attributes has no effect, so WebMethod coming first here and second
        /// elsewhere changes nothing.
        /// </summary>
        [WebMethod]
        [SoapHeaderAttribute("Authentication", Direction = System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        public BrowserInfoReply GetBrowserInfo()
        {
            try
            {
                // This operation takes no request, so it uses Logger.Debug with a fixed message
                // instead of a format call.
                Logger.Debug(@"WebService.GetBrowserInfo()");

                // With no request argument, nothing the client sends is checked or logged before
                // this point except the Authentication header, which Authenticate examines next.
                CheckMaintenance();

                Authenticate(this.Authentication);

                using (
                    BelnoRen.ExceptionContext.Add(BelnoRen.ExceptionField.Method, "GetBrowserInfo")
                    .Add(BelnoRen.ExceptionField.Username, SafeToken.Username)
                    .Add(BelnoRen.ExceptionField.ClientId, SafeToken.ClientId)
                    .Add(BelnoRen.ExceptionField.ClientVersion, SafeToken.ClientVersion)
                    )
                {
                    // Proxy.GetBrowserInfo gets no argument from this wrapper. The header only
                    // decides, through the Authenticate call above, whether control gets this far.
                    return Proxy.GetBrowserInfo();
                }
            }
            catch (Exception ex)
            {
                Logger.Warn(ex);
                // ASMX turns the exception thrown here into a SOAP fault for the client. The fault
                // is built from the converted object, so the client sees only what
                // GenerateOutboundException puts into it.
                throw PelvaVio.Core.ErrorHandling.WSHandler.GenerateOutboundException(ex);
            }
        }
        /// <summary>
        /// A separate SOAP operation from GetBrowserInfo with its own reply type. Both must stay,
        /// because clients bind to each name independently.
        /// </summary>
        [SoapHeaderAttribute("Authentication", Direction = System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [WebMethod]
        public BrowserInfo2Reply GetBrowserInfo2()
        {
            try
            {
                // The fixed text names GetBrowserInfo2 explicitly, so the debug lines of the two
                // parameterless browser-info operations can be told apart.
                Logger.Debug(@"WebService.GetBrowserInfo2()");

                CheckMaintenance();

                Authenticate(this.Authentication);

                using (
                    BelnoRen.ExceptionContext.Add(BelnoRen.ExceptionField.Method, "GetBrowserInfo2")
                    .Add(BelnoRen.ExceptionField.Username, SafeToken.Username)
                    .Add(BelnoRen.ExceptionField.ClientId, SafeToken.ClientId)
                    .Add(BelnoRen.ExceptionField.ClientVersion, SafeToken.ClientVersion)
                    )
                {
                    return Proxy.GetBrowserInfo2();
                }
            }
            catch (Exception ex)
            {
                Logger.Warn(ex);
                throw PelvaVio.Core.ErrorHandling.WSHandler.GenerateOutboundException(ex);
            }
        }
        /// <summary>
        /// The operation is GetRelatedInbox, while its request and reply types are named
        /// RelatedInboxInfo. The Method tag and the debug text follow the method name, not the type
        /// name, so a search of the logs should use GetRelatedInbox.
        /// </summary>
        [SoapHeaderAttribute("Authentication", Direction = System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [WebMethod]
        public RelatedInboxInfoReply GetRelatedInbox(RelatedInboxInfoRequest request)
        {
            try
            {
                Logger.DebugFormat(@"WebService.GetRelatedInbox({0})", request);

                CheckMaintenance();

                Authenticate(this.Authentication);

                using (
                    BelnoRen.ExceptionContext.Add(BelnoRen.ExceptionField.Method, "GetRelatedInbox")
                    .Add(BelnoRen.ExceptionField.Username, SafeToken.Username)
                    .Add(BelnoRen.ExceptionField.ClientId, SafeToken.ClientId)
                    .Add(BelnoRen.ExceptionField.ClientVersion, SafeToken.ClientVersion)
                    )
                {
                    return Proxy.GetRelatedInbox(request);
                }
            }
            catch (Exception ex)
            {
                // This catch also receives the already converted exception from Authenticate. A
                // rejected GetRelatedInbox call is therefore logged once here, in converted form,
                // and passed through the converter a second time.
                Logger.Warn(ex);
                throw PelvaVio.Core.ErrorHandling.WSHandler.GenerateOutboundException(ex);
            }
        }
        /// <summary>
        /// GetBrowserInfo3 is the only browser-info variant that takes a request, so its debug line
        /// includes request data.
        /// </summary>
        [WebMethod]
        [SoapHeaderAttribute("Authentication", Direction = System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        public BrowserInfo3Reply GetBrowserInfo3(BrowserInfo3Request request)
        {
            try
            {
                Logger.DebugFormat(@"WebService.GetBrowserInfo3({0})", request);

                CheckMaintenance();

                Authenticate(this.Authentication);

                using (
                    BelnoRen.ExceptionContext.Add(BelnoRen.ExceptionField.Method, "GetBrowserInfo3")
                    .Add(BelnoRen.ExceptionField.Username, SafeToken.Username)
                    .Add(BelnoRen.ExceptionField.ClientId, SafeToken.ClientId)
                    .Add(BelnoRen.ExceptionField.ClientVersion, SafeToken.ClientVersion)
                    )
                {
                    // Each of the three browser-info operations calls its own Proxy method and has
                    // its own reply type. A change to one of them here does not reach the others.
                    return Proxy.GetBrowserInfo3(request);
                }
            }
            catch (Exception ex)
            {
                Logger.Warn(ex);
                throw PelvaVio.Core.ErrorHandling.WSHandler.GenerateOutboundException(ex);
            }
        }
        /// <summary>
        /// The method name is singular, CreateChildFolder, while its types are plural,
        /// CreateChildFoldersRequest and CreateChildFoldersReply. Clients bind to the method name,
        /// so keep it singular and match the Method tag and the debug text to it, not to the type.
        /// </summary>
        [SoapHeaderAttribute("Authentication", Direction = System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [WebMethod]
        public CreateChildFoldersReply CreateChildFolder(CreateChildFoldersRequest request)
        {
            try
            {
                Logger.DebugFormat(@"WebService.CreateChildFolder({0})", request);

                CheckMaintenance();

                Authenticate(this.Authentication);

                using (
                    BelnoRen.ExceptionContext.Add(BelnoRen.ExceptionField.Method, "CreateChildFolder")
                    .Add(BelnoRen.ExceptionField.Username, SafeToken.Username)
                    .Add(BelnoRen.ExceptionField.ClientId, SafeToken.ClientId)
                    .Add(BelnoRen.ExceptionField.ClientVersion, SafeToken.ClientVersion)
                    )
                {
                    return Proxy.CreateChildFolder(request);
                }
            }
            catch (Exception ex)
            {
                Logger.Warn(ex);
                throw PelvaVio.Core.ErrorHandling.WSHandler.GenerateOutboundException(ex);
            }
        }
        /// <summary>
        /// DeleteFolder, RenameFolder, MoveFolder and CopyFolder share one shape: singular method
        /// name, plural request and reply types, header required, request forwarded unchanged. None
        /// of them reads the request, so every decision about what the request may do is left to
        /// the back end.
        /// </summary>
        [WebMethod]
        [SoapHeaderAttribute("Authentication", Direction = System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        public DeleteFoldersReply DeleteFolder(DeleteFoldersRequest request)
        {
            try
            {
                Logger.DebugFormat(@"WebService.DeleteFolder({0})", request);

                CheckMaintenance();

                // Case with no header: Authentication is null, and Authenticate passes null to
                // Proxy.Authenticate. If that throws, control jumps to the catch,
                // Proxy.DeleteFolder never runs, and the scope below is never opened.
                Authenticate(this.Authentication);

                using (
                    BelnoRen.ExceptionContext.Add(BelnoRen.ExceptionField.Method, "DeleteFolder")
                    .Add(BelnoRen.ExceptionField.Username, SafeToken.Username)
                    .Add(BelnoRen.ExceptionField.ClientId, SafeToken.ClientId)
                    .Add(BelnoRen.ExceptionField.ClientVersion, SafeToken.ClientVersion)
                    )
                {
                    return Proxy.DeleteFolder(request);
                }
            }
            catch (Exception ex)
            {
                Logger.Warn(ex);
                throw PelvaVio.Core.ErrorHandling.WSHandler.GenerateOutboundException(ex);
            }
        }
        /// <summary>
        /// Forwards RenameFoldersRequest to Proxy.RenameFolder. Of the context fields, only the
        /// Method tag names the operation, so it must read RenameFolder for back-end errors to be
        /// traced to this call.
        /// </summary>
        [SoapHeaderAttribute("Authentication", Direction = System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [WebMethod]
        public RenameFoldersReply RenameFolder(RenameFoldersRequest request)
        {
            try
            {
                Logger.DebugFormat(@"WebService.RenameFolder({0})", request);

                CheckMaintenance();

                Authenticate(this.Authentication);

                using (
                    BelnoRen.ExceptionContext.Add(BelnoRen.ExceptionField.Method, "RenameFolder")
                    .Add(BelnoRen.ExceptionField.Username, SafeToken.Username)
                    .Add(BelnoRen.ExceptionField.ClientId, SafeToken.ClientId)
                    .Add(BelnoRen.ExceptionField.ClientVersion, SafeToken.ClientVersion)
                    )
                {
                    return Proxy.RenameFolder(request);
                }
            }
            catch (Exception ex)
            {
                Logger.Warn(ex);
                throw PelvaVio.Core.ErrorHandling.WSHandler.GenerateOutboundException(ex);
            }
        }
        /// <summary>
        /// Forwards MoveFoldersRequest to Proxy.MoveFolder. The caller's Username, ClientId and
        /// ClientVersion are attached through the scope below to any exception Proxy.MoveFolder
        /// throws, but not to one thrown by the maintenance check or authentication.
        /// </summary>
        [SoapHeaderAttribute("Authentication", Direction = System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [WebMethod]
        public MoveFoldersReply MoveFolder(MoveFoldersRequest request)
        {
            try
            {
                Logger.DebugFormat(@"WebService.MoveFolder({0})", request);

                CheckMaintenance();

                Authenticate(this.Authentication);

                using (
                    BelnoRen.ExceptionContext.Add(BelnoRen.ExceptionField.Method, "MoveFolder")
                    .Add(BelnoRen.ExceptionField.Username, SafeToken.Username)
                    .Add(BelnoRen.ExceptionField.ClientId, SafeToken.ClientId)
                    .Add(BelnoRen.ExceptionField.ClientVersion, SafeToken.ClientVersion)
                    )
                {
                    return Proxy.MoveFolder(request);
                }
            }
            catch (Exception ex)
            {
                Logger.Warn(ex);
                throw PelvaVio.Core.ErrorHandling.WSHandler.GenerateOutboundException(ex);
            }
        }
        /// <summary>
        /// Forwards CopyFoldersRequest to Proxy.CopyFolder. Like every header-bound operation, it
        /// uses the Authentication field that ASMX fills for this request; the constructor never
        /// sets that field.
        /// </summary>
        [SoapHeaderAttribute("Authentication", Direction = System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [WebMethod]
        public CopyFoldersReply CopyFolder(CopyFoldersRequest request)
        {
            try
            {
                Logger.DebugFormat(@"WebService.CopyFolder({0})", request);

                CheckMaintenance();

                Authenticate(this.Authentication);

                using (
                    BelnoRen.ExceptionContext.Add(BelnoRen.ExceptionField.Method, "CopyFolder")
                    .Add(BelnoRen.ExceptionField.Username, SafeToken.Username)
                    .Add(BelnoRen.ExceptionField.ClientId, SafeToken.ClientId)
                    .Add(BelnoRen.ExceptionField.ClientVersion, SafeToken.ClientVersion)
                    )
                {
                    return Proxy.CopyFolder(request);
                }
            }
            catch (Exception ex)
            {
                Logger.Warn(ex);
                throw PelvaVio.Core.ErrorHandling.WSHandler.GenerateOutboundException(ex);
            }
        }
        /// <summary>
        /// This method has no SoapHeader attribute and no Authenticate call, so it can run without
        /// credentials. Authentication is never bound here, and the context fields below come from
        /// SafeToken's empty token. Adding Authenticate here would make it fail for callers that
        /// send no header.
        /// </summary>
        [WebMethod]
        public SingupReply Signup(SingupRequest request)
        {
            try
            {
                // Nothing ahead of this line needs credentials, so every Signup call, including
                // one sent with no header at all, writes this debug line with its request.
                Logger.DebugFormat(@"WebService.Signup({0})", request);

                CheckMaintenance();

                // SafeToken is always the empty token in this method, so Username, ClientId and
                // ClientVersion are tagged with whatever the default AuthenticationToken holds.
                using (
                    BelnoRen.ExceptionContext.Add(BelnoRen.ExceptionField.Method, "Signup")
                    .Add(BelnoRen.ExceptionField.Username, SafeToken.Username)
                    .Add(BelnoRen.ExceptionField.ClientId, SafeToken.ClientId)
                    .Add(BelnoRen.ExceptionField.ClientVersion, SafeToken.ClientVersion)
                    )
                {
                    // No Authenticate runs before this call. This class applies no credential or
                    // request check to Proxy.Signup, so the request reaches the back end as the
                    // client sent it.
                    return Proxy.Signup(request);
                }
            }
            catch (Exception ex)
            {
                Logger.Warn(ex);
                throw PelvaVio.Core.ErrorHandling.WSHandler.GenerateOutboundException(ex);
            }
        }
        /// <summary>
        /// Each chunk arrives as its own SOAP call, so maintenance and authentication run again for
        /// every chunk, not once per download.
        /// </summary>
        [WebMethod]
        [SoapHeaderAttribute("Authentication", Direction = System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        public DocDownloadChunkReply DocDownloadChunk(DocDownloadChunkRequest request)
        {
            try
            {
                // Each chunk call writes its own debug line. A download fetched in 50 chunks logs
                // 50 DocDownloadChunk lines, one per request.
                Logger.DebugFormat(@"WebService.DocDownloadChunk({0})", request);

                CheckMaintenance();

                Authenticate(this.Authentication);

                using (
                    BelnoRen.ExceptionContext.Add(BelnoRen.ExceptionField.Method, "DocDownloadChunk")
                    .Add(BelnoRen.ExceptionField.Username, SafeToken.Username)
                    .Add(BelnoRen.ExceptionField.ClientId, SafeToken.ClientId)
                    .Add(BelnoRen.ExceptionField.ClientVersion, SafeToken.ClientVersion)
                    )
                {
                    return Proxy.DocDownloadChunk(request);
                }
            }
            catch (Exception ex)
            {
                Logger.Warn(ex);
                throw PelvaVio.Core.ErrorHandling.WSHandler.GenerateOutboundException(ex);
            }
        }
        /// <summary>
        /// GetDocInfos, GetPagedDocInfos and GetDocInfosCount are three independent operations,
        /// each with its own request and reply types. This wrapper keeps no state between them, so
        /// a count and the pages read after it come from separate back-end calls, each
        /// authenticated on its own.
        /// </summary>
        [WebMethod]
        [SoapHeaderAttribute("Authentication", Direction = System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        public DocInfosReply GetDocInfos(DocInfosRequest request)
        {
            try
            {
                Logger.DebugFormat(@"WebService.GetDocInfos({0})", request);

                CheckMaintenance();

                Authenticate(this.Authentication);

                using (
                    BelnoRen.ExceptionContext.Add(BelnoRen.ExceptionField.Method, "GetDocInfos")
                    .Add(BelnoRen.ExceptionField.Username, SafeToken.Username)
                    .Add(BelnoRen.ExceptionField.ClientId, SafeToken.ClientId)
                    .Add(BelnoRen.ExceptionField.ClientVersion, SafeToken.ClientVersion)
                    )
                {
                    return Proxy.GetDocInfos(request);
                }
            }
            catch (Exception ex)
            {
                Logger.Warn(ex);
                throw PelvaVio.Core.ErrorHandling.WSHandler.GenerateOutboundException(ex);
            }
        }
        /// <summary>
        /// A client reading 5 pages makes 5 GetPagedDocInfos calls. Each one repeats the
        /// maintenance check, the back-end Authenticate call and the context scope, because the
        /// per-request instance remembers nothing from the previous page.
        /// </summary>
        [SoapHeaderAttribute("Authentication", Direction = System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [WebMethod]
        public PagedDocInfoReply GetPagedDocInfos(PagedDocInfoRequest request)
        {
            try
            {
                Logger.DebugFormat(@"WebService.GetPagedDocInfos({0})", request);

                CheckMaintenance();

                Authenticate(this.Authentication);

                using (
                    BelnoRen.ExceptionContext.Add(BelnoRen.ExceptionField.Method, "GetPagedDocInfos")
                    .Add(BelnoRen.ExceptionField.Username, SafeToken.Username)
                    .Add(BelnoRen.ExceptionField.ClientId, SafeToken.ClientId)
                    .Add(BelnoRen.ExceptionField.ClientVersion, SafeToken.ClientVersion)
                    )
                {
                    return Proxy.GetPagedDocInfos(request);
                }
            }
            catch (Exception ex)
            {
                Logger.Warn(ex);
                throw PelvaVio.Core.ErrorHandling.WSHandler.GenerateOutboundException(ex);
            }
        }
        /// <summary>
        /// The method name says Infos while the request and reply types say Info, as in
        /// DocInfoCountRequest. The Method tag and the debug text follow the method name,
        /// GetDocInfosCount.
        /// </summary>
        [SoapHeaderAttribute("Authentication", Direction = System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [WebMethod]
        public DocInfoCountReply GetDocInfosCount(DocInfoCountRequest request)
        {
            try
            {
                Logger.DebugFormat(@"WebService.GetDocInfosCount({0})", request);

                CheckMaintenance();

                Authenticate(this.Authentication);

                using (
                    BelnoRen.ExceptionContext.Add(BelnoRen.ExceptionField.Method, "GetDocInfosCount")
                    .Add(BelnoRen.ExceptionField.Username, SafeToken.Username)
                    .Add(BelnoRen.ExceptionField.ClientId, SafeToken.ClientId)
                    .Add(BelnoRen.ExceptionField.ClientVersion, SafeToken.ClientVersion)
                    )
                {
                    return Proxy.GetDocInfosCount(request);
                }
            }
            catch (Exception ex)
            {
                Logger.Warn(ex);
                throw PelvaVio.Core.ErrorHandling.WSHandler.GenerateOutboundException(ex);
            }
        }
        /// <summary>
        /// Forwards UpdateDocInfosRequest to Proxy.UpdateDocInfos without reading it. Its reply
        /// type, UpdateDocInfosReply, differs from UpdateDocInfos2's UpdateDocInfo2sReply, so the
        /// two operations cannot be merged without changing what clients receive.
        /// </summary>
        [WebMethod]
        [SoapHeaderAttribute("Authentication", Direction = System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        public UpdateDocInfosReply UpdateDocInfos(UpdateDocInfosRequest request)
        {
            try
            {
                Logger.DebugFormat(@"WebService.UpdateDocInfos({0})", request);

                CheckMaintenance();

                Authenticate(this.Authentication);

                using (
                    BelnoRen.ExceptionContext.Add(BelnoRen.ExceptionField.Method, "UpdateDocInfos")
                    .Add(BelnoRen.ExceptionField.Username, SafeToken.Username)
                    .Add(BelnoRen.ExceptionField.ClientId, SafeToken.ClientId)
                    .Add(BelnoRen.ExceptionField.ClientVersion, SafeToken.ClientVersion)
                    )
                {
                    return Proxy.UpdateDocInfos(request);
                }
            }
            catch (Exception ex)
            {
                Logger.Warn(ex);
                throw PelvaVio.Core.ErrorHandling.WSHandler.GenerateOutboundException(ex);
            }
        }
        /// <summary>
        /// UpdateDocInfos2 is a separate operation from UpdateDocInfos with its own request and
        /// reply types. Each one's method literal must keep matching its own name.
        /// </summary>
        [SoapHeaderAttribute("Authentication", Direction = System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [WebMethod]
        public UpdateDocInfo2sReply UpdateDocInfos2(UpdateDocInfo2sRequest request)
        {
            try
            {
                Logger.DebugFormat(@"WebService.UpdateDocInfos2({0})", request);

                CheckMaintenance();

                Authenticate(this.Authentication);

                using (
                    BelnoRen.ExceptionContext.Add(BelnoRen.ExceptionField.Method, "UpdateDocInfos2")
                    .Add(BelnoRen.ExceptionField.Username, SafeToken.Username)
                    .Add(BelnoRen.ExceptionField.ClientId, SafeToken.ClientId)
                    .Add(BelnoRen.ExceptionField.ClientVersion, SafeToken.ClientVersion)
                    )
                {
                    return Proxy.UpdateDocInfos2(request);
                }
            }
            catch (Exception ex)
            {
                Logger.Warn(ex);
                throw PelvaVio.Core.ErrorHandling.WSHandler.GenerateOutboundException(ex);
            }
        }
        /// <summary>
        /// Forwards DeleteDocInfosRequest to Proxy.DeleteDocInfos. As in the folder operations, the
        /// request passes through untouched and every decision about it is left to the back end.
        /// </summary>
        [WebMethod]
        [SoapHeaderAttribute("Authentication", Direction = System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        public DeleteDocInfosReply DeleteDocInfos(DeleteDocInfosRequest request)
        {
            try
            {
                Logger.DebugFormat(@"WebService.DeleteDocInfos({0})", request);

                CheckMaintenance();

                Authenticate(this.Authentication);

                using (
                    BelnoRen.ExceptionContext.Add(BelnoRen.ExceptionField.Method, "DeleteDocInfos")
                    .Add(BelnoRen.ExceptionField.Username, SafeToken.Username)
                    .Add(BelnoRen.ExceptionField.ClientId, SafeToken.ClientId)
                    .Add(BelnoRen.ExceptionField.ClientVersion, SafeToken.ClientVersion)
                    )
                {
                    return Proxy.DeleteDocInfos(request);
                }
            }
            catch (Exception ex)
            {
                Logger.Warn(ex);
                throw PelvaVio.Core.ErrorHandling.WSHandler.GenerateOutboundException(ex);
            }
        }
        /// <summary>
        /// Forwards MoveDocumentsRequest to Proxy.MoveDocuments. Here the method, the request type
        /// and the reply type share the MoveDocuments stem, so the tag, the debug text and the type
        /// names all line up.
        /// </summary>
        [WebMethod]
        [SoapHeaderAttribute("Authentication", Direction = System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        public MoveDocumentsReply MoveDocuments(MoveDocumentsRequest request)
        {
            try
            {
                Logger.DebugFormat(@"WebService.MoveDocuments({0})", request);

                CheckMaintenance();

                Authenticate(this.Authentication);

                using (
                    BelnoRen.ExceptionContext.Add(BelnoRen.ExceptionField.Method, "MoveDocuments")
                    .Add(BelnoRen.ExceptionField.Username, SafeToken.Username)
                    .Add(BelnoRen.ExceptionField.ClientId, SafeToken.ClientId)
                    .Add(BelnoRen.ExceptionField.ClientVersion, SafeToken.ClientVersion)
                )
                {
                    return Proxy.MoveDocuments(request);
                }
            }
            catch (Exception ex)
            {
                Logger.Warn(ex);
                throw PelvaVio.Core.ErrorHandling.WSHandler.GenerateOutboundException(ex);
            }
        }
        /// <summary>
        /// Forwards CopyDocumentToRequest to Proxy.CopyDocumentTo. The method name carries the
        /// trailing To, and the Method tag and the debug text repeat it, so a search for
        /// CopyDocument alone also matches this operation.
        /// </summary>
        [SoapHeaderAttribute("Authentication", Direction = System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [WebMethod]
        public CopyDocumentToReply CopyDocumentTo(CopyDocumentToRequest request)
        {
            try
            {
                Logger.DebugFormat(@"WebService.CopyDocumentTo({0})", request);

                CheckMaintenance();

                Authenticate(this.Authentication);

                using (
                    BelnoRen.ExceptionContext.Add(BelnoRen.ExceptionField.Method, "CopyDocumentTo")
                    .Add(BelnoRen.ExceptionField.Username, SafeToken.Username)
                    .Add(BelnoRen.ExceptionField.ClientId, SafeToken.ClientId)
                    .Add(BelnoRen.ExceptionField.ClientVersion, SafeToken.ClientVersion)
                    )
                {
                    return Proxy.CopyDocumentTo(request);
                }
            }
            catch (Exception ex)
            {
                Logger.Warn(ex);
                throw PelvaVio.Core.ErrorHandling.WSHandler.GenerateOutboundException(ex);
            }
        }
        /// <summary>
        /// Forwards GetDocumentLinkRequest to Proxy.GetDocumentLink and returns the back end's
        /// GetDocumentLinkReply unchanged. This wrapper does not build or check anything in the
        /// reply.
        /// </summary>
        [SoapHeaderAttribute("Authentication", Direction = System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [WebMethod]
        public GetDocumentLinkReply GetDocumentLink(GetDocumentLinkRequest request)
        {
            try
            {
                Logger.DebugFormat(@"WebService.GetDocumentLink({0})", request);

                CheckMaintenance();

                Authenticate(this.Authentication);

                using (
                    BelnoRen.ExceptionContext.Add(BelnoRen.ExceptionField.Method, "GetDocumentLink")
                    .Add(BelnoRen.ExceptionField.Username, SafeToken.Username)
                    .Add(BelnoRen.ExceptionField.ClientId, SafeToken.ClientId)
                    .Add(BelnoRen.ExceptionField.ClientVersion, SafeToken.ClientVersion)
                    )
                {
                    return Proxy.GetDocumentLink(request);
                }
            }
            catch (Exception ex)
            {
                Logger.Warn(ex);
                throw PelvaVio.Core.ErrorHandling.WSHandler.GenerateOutboundException(ex);
            }
        }
        /// <summary>
        /// The operation name on the wire and the context literal both use this exact spelling.
        /// Changing either one alone makes them differ, and changing the method name also breaks
        /// existing clients.
        /// </summary>
        [SoapHeaderAttribute("Authentication", Direction = System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [WebMethod]
        public AccessUsersReply GetUsersWithAcess(AccessUsersRequest request)
        {
            try
            {
                Logger.DebugFormat(@"WebService.GetUsersWithAcess({0})", request);

                CheckMaintenance();

                Authenticate(this.Authentication);

                using (
                    BelnoRen.ExceptionContext.Add(BelnoRen.ExceptionField.Method, "GetUsersWithAcess")
                    .Add(BelnoRen.ExceptionField.Username, SafeToken.Username)
                    .Add(BelnoRen.ExceptionField.ClientId, SafeToken.ClientId)
                    .Add(BelnoRen.ExceptionField.ClientVersion, SafeToken.ClientVersion)
                    )
                {
                    return Proxy.GetUsersWithAcess(request);
                }
            }
            catch (Exception ex)
            {
                Logger.Warn(ex);
                throw PelvaVio.Core.ErrorHandling.WSHandler.GenerateOutboundException(ex);
            }
        }
        /// <summary>
        /// Forwards SendLinkRequest to Proxy.SendLink. The header and the request are not combined
        /// here, so any link between the sender's identity and the request is made by the back end
        /// after Authenticate has passed.
        /// </summary>
        [SoapHeaderAttribute("Authentication", Direction = System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [WebMethod]
        public SendLinkReply SendLink(SendLinkRequest request)
        {
            try
            {
                Logger.DebugFormat(@"WebService.SendLink({0})", request);

                CheckMaintenance();

                Authenticate(this.Authentication);

                using (
                    BelnoRen.ExceptionContext.Add(BelnoRen.ExceptionField.Method, "SendLink")
                    .Add(BelnoRen.ExceptionField.Username, SafeToken.Username)
                    .Add(BelnoRen.ExceptionField.ClientId, SafeToken.ClientId)
                    .Add(BelnoRen.ExceptionField.ClientVersion, SafeToken.ClientVersion)
                    )
                {
                    return Proxy.SendLink(request);
                }
            }
            catch (Exception ex)
            {
                Logger.Warn(ex);
                throw PelvaVio.Core.ErrorHandling.WSHandler.GenerateOutboundException(ex);
            }
        }
        /// <summary>
        /// The method name is singular, GetPrincipalInfo, while its types are plural,
        /// PrincipalInfosRequest and PrincipalInfosReply. The wire operation, the Method tag and
        /// the debug text use the singular form.
        /// </summary>
        [SoapHeaderAttribute("Authentication", Direction = System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [WebMethod]
        public PrincipalInfosReply GetPrincipalInfo(PrincipalInfosRequest request)
        {
            try
            {
                Logger.DebugFormat(@"WebService.GetPrincipalInfo({0})", request);

                CheckMaintenance();

                Authenticate(this.Authentication);

                using (
                    BelnoRen.ExceptionContext.Add(BelnoRen.ExceptionField.Method, "GetPrincipalInfo")
                    .Add(BelnoRen.ExceptionField.Username, SafeToken.Username)
                    .Add(BelnoRen.ExceptionField.ClientId, SafeToken.ClientId)
                    .Add(BelnoRen.ExceptionField.ClientVersion, SafeToken.ClientVersion)
                    )
                {
                    return Proxy.GetPrincipalInfo(request);
                }
            }
            catch (Exception ex)
            {
                Logger.Warn(ex);
                throw PelvaVio.Core.ErrorHandling.WSHandler.GenerateOutboundException(ex);
            }
        }
        /// <summary>
        /// The lower-case u in GetPlanSupportusers is part of the operation name, the Method tag
        /// and the debug text. XML names are case-sensitive, so GetPlanSupportUsers would be a
        /// different operation to clients.
        /// </summary>
        [WebMethod]
        [SoapHeaderAttribute("Authentication", Direction = System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        public PlanSupportusersReply GetPlanSupportusers(PlanSupportusersRequest request)
        {
            try
            {
                Logger.DebugFormat(@"WebService.GetPlanSupportusers({0})", request);

                CheckMaintenance();

                Authenticate(this.Authentication);

                using (
                    BelnoRen.ExceptionContext.Add(BelnoRen.ExceptionField.Method, "GetPlanSupportusers")
                    .Add(BelnoRen.ExceptionField.Username, SafeToken.Username)
                    .Add(BelnoRen.ExceptionField.ClientId, SafeToken.ClientId)
                    .Add(BelnoRen.ExceptionField.ClientVersion, SafeToken.ClientVersion)
                    )
                {
                    return Proxy.GetPlanSupportusers(request);
                }
            }
            catch (Exception ex)
            {
                Logger.Warn(ex);
                throw PelvaVio.Core.ErrorHandling.WSHandler.GenerateOutboundException(ex);
            }
        }
        /// <summary>
        /// Forwards DocUploadsRequest to Proxy.GetDocUploads. Like the other read operations, it
        /// goes through the full maintenance, authentication and context sequence before the back
        /// end is called.
        /// </summary>
        [WebMethod]
        [SoapHeaderAttribute("Authentication", Direction = System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        public DocUploadsReply GetDocUploads(DocUploadsRequest request)
        {
            try
            {
                Logger.DebugFormat(@"WebService.GetDocUploads({0})", request);

                CheckMaintenance();

                Authenticate(this.Authentication);

                using (
                    BelnoRen.ExceptionContext.Add(BelnoRen.ExceptionField.Method, "GetDocUploads")
                    .Add(BelnoRen.ExceptionField.Username, SafeToken.Username)
                    .Add(BelnoRen.ExceptionField.ClientId, SafeToken.ClientId)
                    .Add(BelnoRen.ExceptionField.ClientVersion, SafeToken.ClientVersion)
                    )
                {
                    return Proxy.GetDocUploads(request);
                }
            }
            catch (Exception ex)
            {
                Logger.Warn(ex);
                throw PelvaVio.Core.ErrorHandling.WSHandler.GenerateOutboundException(ex);
            }
        }
        /// <summary>
        /// Each upload chunk is a separate call and is authenticated on its own. A token that stops
        /// passing partway through stops the upload at that chunk.
        /// </summary>
        [SoapHeaderAttribute("Authentication", Direction = System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [WebMethod]
        public DocUploadChunkReply DocUploadChunk(DocUploadChunkRequest request)
        {
            try
            {
                // With the token rejected at chunk 7, that call and every later retry each write
                // one debug line here and one warning in the catch below. The log then shows the
                // failing chunks one by one.
                Logger.DebugFormat(@"WebService.DocUploadChunk({0})", request);

                CheckMaintenance();

                Authenticate(this.Authentication);

                using (
                    BelnoRen.ExceptionContext.Add(BelnoRen.ExceptionField.Method, "DocUploadChunk")
                    .Add(BelnoRen.ExceptionField.Username, SafeToken.Username)
                    .Add(BelnoRen.ExceptionField.ClientId, SafeToken.ClientId)
                    .Add(BelnoRen.ExceptionField.ClientVersion, SafeToken.ClientVersion)
                    )
                {
                    return Proxy.DocUploadChunk(request);
                }

            }
            catch (Exception ex)
            {
                Logger.Warn(ex);
                // The converted exception becomes the SOAP fault for this chunk. The client sees a
                // failure for this one call only, because no earlier chunk's reply is withdrawn by
                // this wrapper.
                throw PelvaVio.Core.ErrorHandling.WSHandler.GenerateOutboundException(ex);
            }
        }
        /// <summary>
        /// CreateDocUploads and CreateOnlineDocUploads are separate operations with separate
        /// request and reply types. Each one forwards to its own Proxy method, so a client picks
        /// the variant by the operation it calls.
        /// </summary>
        [WebMethod]
        [SoapHeaderAttribute("Authentication", Direction = System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        public CreateDocUploadsReply CreateDocUploads(CreateDocUploadsRequest request)
        {
            try
            {
                Logger.DebugFormat(@"WebService.CreateDocUploads({0})", request);

                CheckMaintenance();

                Authenticate(this.Authentication);

                using (
                    BelnoRen.ExceptionContext.Add(BelnoRen.ExceptionField.Method, "CreateDocUploads")
                    .Add(BelnoRen.ExceptionField.Username, SafeToken.Username)
                    .Add(BelnoRen.ExceptionField.ClientId, SafeToken.ClientId)
                    .Add(BelnoRen.ExceptionField.ClientVersion, SafeToken.ClientVersion)
                    )
                {
                    return Proxy.CreateDocUploads(request);
                }
            }
            catch (Exception ex)
            {
                Logger.Warn(ex);
                throw PelvaVio.Core.ErrorHandling.WSHandler.GenerateOutboundException(ex);
            }
        }
        /// <summary>
        /// Forwards CreateOnlineDocUploadsRequest to Proxy.CreateOnlineDocUploads. Apart from the
        /// names, it follows CreateDocUploads step for step, so a change to the shared sequence has
        /// to be made in both.
        /// </summary>
        [SoapHeaderAttribute("Authentication", Direction = System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [WebMethod]
        public CreateOnlineDocUploadsReply CreateOnlineDocUploads(CreateOnlineDocUploadsRequest request)
        {
            try
            {
                Logger.DebugFormat(@"WebService.CreateOnlineDocUploads({0})", request);

                CheckMaintenance();

                Authenticate(this.Authentication);

                using (
                    BelnoRen.ExceptionContext.Add(BelnoRen.ExceptionField.Method, "CreateOnlineDocUploads")
                    .Add(BelnoRen.ExceptionField.Username, SafeToken.Username)
                    .Add(BelnoRen.ExceptionField.ClientId, SafeToken.ClientId)
                    .Add(BelnoRen.ExceptionField.ClientVersion, SafeToken.ClientVersion)
                    )
                {
                    return Proxy.CreateOnlineDocUploads(request);
                }
            }
            catch (Exception ex)
            {
                Logger.Warn(ex);
                throw PelvaVio.Core.ErrorHandling.WSHandler.GenerateOutboundException(ex);
            }
        }
        /// <summary>
        /// GetFolders and GetFolderStructure are independent operations with different request and
        /// reply types. This wrapper never builds one result from the other; each goes to its own
        /// Proxy method.
        /// </summary>
        [SoapHeaderAttribute("Authentication", Direction = System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [WebMethod]
        public FoldersReply GetFolders(FoldersRequest request)
        {
            try
            {
                Logger.DebugFormat(@"WebService.GetFolders({0})", request);

                CheckMaintenance();

                Authenticate(this.Authentication);

                using (
                    BelnoRen.ExceptionContext.Add(BelnoRen.ExceptionField.Method, "GetFolders")
                    .Add(BelnoRen.ExceptionField.Username, SafeToken.Username)
                    .Add(BelnoRen.ExceptionField.ClientId, SafeToken.ClientId)
                    .Add(BelnoRen.ExceptionField.ClientVersion, SafeToken.ClientVersion)
                    )
                {
                    return Proxy.GetFolders(request);
                }
            }
            catch (Exception ex)
            {
                Logger.Warn(ex);
                throw PelvaVio.Core.ErrorHandling.WSHandler.GenerateOutboundException(ex);
            }
        }
        /// <summary>
        /// The method name is singular, GetFolderStructure, while its types are plural,
        /// FolderStructuresRequest and FolderStructuresReply. The Method tag and the debug text
        /// follow the method.
        /// </summary>
        [WebMethod]
        [SoapHeaderAttribute("Authentication", Direction = System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        public FolderStructuresReply GetFolderStructure(FolderStructuresRequest request)
        {
            try
            {
                Logger.DebugFormat(@"WebService.GetFolderStructure({0})", request);

                CheckMaintenance();

                Authenticate(this.Authentication);

                using (
                    BelnoRen.ExceptionContext.Add(BelnoRen.ExceptionField.Method, "GetFolderStructure")
                    .Add(BelnoRen.ExceptionField.Username, SafeToken.Username)
                    .Add(BelnoRen.ExceptionField.ClientId, SafeToken.ClientId)
                    .Add(BelnoRen.ExceptionField.ClientVersion, SafeToken.ClientVersion)
                    )
                {
                    return Proxy.GetFolderStructure(request);
                }
            }
            catch (Exception ex)
            {
                Logger.Warn(ex);
                throw PelvaVio.Core.ErrorHandling.WSHandler.GenerateOutboundException(ex);
            }
        }
        /// <summary>
        /// GetItemDetailInfo, ChangeItemDetail and DeleteItemDetail form a group whose names differ
        /// in their stems. The read operation ends in Info and the other two do not, so a log
        /// search on ItemDetail covers all three, while ItemDetailInfo finds only the read.
        /// </summary>
        [SoapHeaderAttribute("Authentication", Direction = System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [WebMethod]
        public ItemDetailReply GetItemDetailInfo(ItemDetailRequest request)
        {
            try
            {
                Logger.DebugFormat(@"WebService.GetItemDetailInfo({0})", request);

                CheckMaintenance();

                Authenticate(this.Authentication);

                using (
                    BelnoRen.ExceptionContext.Add(BelnoRen.ExceptionField.Method, "GetItemDetailInfo")
                    .Add(BelnoRen.ExceptionField.Username, SafeToken.Username)
                    .Add(BelnoRen.ExceptionField.ClientId, SafeToken.ClientId)
                    .Add(BelnoRen.ExceptionField.ClientVersion, SafeToken.ClientVersion)
                    )
                {
                    return Proxy.GetItemDetailInfo(request);
                }
            }
            catch (Exception ex)
            {
                Logger.Warn(ex);
                throw PelvaVio.Core.ErrorHandling.WSHandler.GenerateOutboundException(ex);
            }
        }
        /// <summary>
        /// Forwards ChangeItemDetailRequest to Proxy.ChangeItemDetail unchanged. The request is
        /// written to the debug log in full before authentication, as in every request-taking
        /// operation here.
        /// </summary>
        [WebMethod]
        [SoapHeaderAttribute("Authentication", Direction = System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        public ChangeItemDetailReply ChangeItemDetail(ChangeItemDetailRequest request)
        {
            try
            {
                Logger.DebugFormat(@"WebService.ChangeItemDetail({0})", request);

                CheckMaintenance();

                Authenticate(this.Authentication);

                using (
                    BelnoRen.ExceptionContext.Add(BelnoRen.ExceptionField.Method, "ChangeItemDetail")
                    .Add(BelnoRen.ExceptionField.Username, SafeToken.Username)
                    .Add(BelnoRen.ExceptionField.ClientId, SafeToken.ClientId)
                    .Add(BelnoRen.ExceptionField.ClientVersion, SafeToken.ClientVersion)
                    )
                {
                    return Proxy.ChangeItemDetail(request);
                }
            }
            catch (Exception ex)
            {
                Logger.Warn(ex);
                throw PelvaVio.Core.ErrorHandling.WSHandler.GenerateOutboundException(ex);
            }
        }
        /// <summary>
        /// Forwards DeleteItemDetailRequest to Proxy.DeleteItemDetail. The token fields are
        /// attached only to exceptions from this call, so a failed authentication for it shows only
        /// in the warning log, not in the context fields.
        /// </summary>
        [WebMethod]
        [SoapHeaderAttribute("Authentication", Direction = System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        public DeleteItemDetailReply DeleteItemDetail(DeleteItemDetailRequest request)
        {
            try
            {
                Logger.DebugFormat(@"WebService.DeleteItemDetail({0})", request);

                CheckMaintenance();

                Authenticate(this.Authentication);

                using (
                    BelnoRen.ExceptionContext.Add(BelnoRen.ExceptionField.Method, "DeleteItemDetail")
                    .Add(BelnoRen.ExceptionField.Username, SafeToken.Username)
                    .Add(BelnoRen.ExceptionField.ClientId, SafeToken.ClientId)
                    .Add(BelnoRen.ExceptionField.ClientVersion, SafeToken.ClientVersion)
                    )
                {
                    return Proxy.DeleteItemDetail(request);
                }
            }
            catch (Exception ex)
            {
                Logger.Warn(ex);
                throw PelvaVio.Core.ErrorHandling.WSHandler.GenerateOutboundException(ex);
            }
        }
        /// <summary>
        /// Every web method calls this first and treats a thrown exception as rejection of the
        /// request. It takes no arguments, so any decision it makes cannot depend on the caller or
        /// the operation.
        /// </summary>
        public void CheckMaintenance()
        {
        }

        /// <summary>
        /// ASMX creates a new instance of this class for each request, so this constructor and the
        /// lookup below run once per call. The Authentication field therefore never carries over
        /// from one request to the next.
        /// </summary>
        public VaultApplicationServerProxy()
        {
            // The back-end proxy comes from the shared ServiceManager registry. If nothing is
            // registered for IVaultApplicationServer, the constructor fails before any web method
            // body, and no try block here converts that failure.
            Proxy = BelnoRen.WebServices.ServiceManager.Instance.Get<IVaultApplicationServer>();
        }

        /// <summary>
        /// Returns the caller's header token, or a new empty AuthenticationToken when no header was
        /// bound. The ExceptionContext chains read Username, ClientId and ClientVersion from it, so
        /// a missing header still gives a token to read from instead of a NullReferenceException.
        /// Each get builds a fresh empty token when Authentication is null, so the three reads in
        /// one chain may touch three different instances. Only the field values matter, so that is
        /// harmless.
        /// </summary>
        protected AuthenticationToken SafeToken
        {
            get
            {
                // Authentication is always null in Signup, GetUpdate, GetUpdateInfo and
                // GetUpdateUrl, because they carry no SoapHeader attribute. In the other methods
                // it is null when the client sent no header.
                if (this.Authentication == null)
                    return new AuthenticationToken();
                else
                    return this.Authentication;
            }
        }

        /// <summary>
        /// Delegates credential checking to the back end. It returns normally only when
        /// Proxy.Authenticate does not throw, and every web method relies on that to stop before
        /// forwarding. It is not a WebMethod, so SOAP clients cannot call it directly.
        /// </summary>
        public void Authenticate(IAuthenticationToken token)
        {
            // Because the conversion happens inside this catch, the Warn in the calling web method
            // logs the converted exception. The back end's original authentication exception is
            // never written to the log by this class, unlike a failure of the forwarded call,
            // whose original is logged.
            try
            {
                // The token is passed as bound, which may be null. This method does not substitute
                // SafeToken.
                this.Proxy.Authenticate(token);
            }
            catch (Exception ex)
            {
                // The caller's own catch then logs this already converted exception and passes it
                // through GenerateOutboundException a second time. Any change to the converter has
                // to accept its own output as input.
                throw PelvaVio.Core.ErrorHandling.WSHandler.GenerateOutboundException(ex);
            }
        }
        /// <summary>
        /// GetNoteInfos and UpdateNoteInfos form a read and update pair with separate types. Each
        /// one is authenticated independently, so a token that passes for one call is checked again
        /// for the next.
        /// </summary>
        [SoapHeaderAttribute("Authentication", Direction = System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [WebMethod]
        public NoteInfosReply GetNoteInfos(NoteInfosRequest request)
        {
            try
            {
                Logger.DebugFormat(@"WebService.GetNoteInfos({0})", request);

                CheckMaintenance();

                Authenticate(this.Authentication);

                using (
                    BelnoRen.ExceptionContext.Add(BelnoRen.ExceptionField.Method, "GetNoteInfos")
                    .Add(BelnoRen.ExceptionField.Username, SafeToken.Username)
                    .Add(BelnoRen.ExceptionField.ClientId, SafeToken.ClientId)
                    .Add(BelnoRen.ExceptionField.ClientVersion, SafeToken.ClientVersion)
                    )
                {
                    return Proxy.GetNoteInfos(request);
                }
            }
            catch (Exception ex)
            {
                Logger.Warn(ex);
                throw PelvaVio.Core.ErrorHandling.WSHandler.GenerateOutboundException(ex);
            }
        }
        /// <summary>
        /// Forwards UpdateNoteInfosRequest to Proxy.UpdateNoteInfos. The request is not inspected
        /// here, so every check on what it may change belongs to the back end.
        /// </summary>
        [WebMethod]
        [SoapHeaderAttribute("Authentication", Direction = System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        public UpdateNoteInfosReply UpdateNoteInfos(UpdateNoteInfosRequest request)
        {
            try
            {
                Logger.DebugFormat(@"WebService.UpdateNoteInfos({0})", request);

                CheckMaintenance();

                Authenticate(this.Authentication);

                using (
                    BelnoRen.ExceptionContext.Add(BelnoRen.ExceptionField.Method, "UpdateNoteInfos")
                    .Add(BelnoRen.ExceptionField.Username, SafeToken.Username)
                    .Add(BelnoRen.ExceptionField.ClientId, SafeToken.ClientId)
                    .Add(BelnoRen.ExceptionField.ClientVersion, SafeToken.ClientVersion)
                    )
                {
                    return Proxy.UpdateNoteInfos(request);
                }
            }
            catch (Exception ex)
            {
                Logger.Warn(ex);
                throw PelvaVio.Core.ErrorHandling.WSHandler.GenerateOutboundException(ex);
            }
        }
        /// <summary>
        /// The method name is singular, GetRoleInfo, while its types are plural, RoleInfosRequest
        /// and RoleInfosReply. The wire operation and the tags use the singular form.
        /// </summary>
        [SoapHeaderAttribute("Authentication", Direction = System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [WebMethod]
        public RoleInfosReply GetRoleInfo(RoleInfosRequest request)
        {
            try
            {
                Logger.DebugFormat(@"WebService.GetRoleInfo({0})", request);

                CheckMaintenance();

                Authenticate(this.Authentication);

                using (
                    BelnoRen.ExceptionContext.Add(BelnoRen.ExceptionField.Method, "GetRoleInfo")
                    .Add(BelnoRen.ExceptionField.Username, SafeToken.Username)
                    .Add(BelnoRen.ExceptionField.ClientId, SafeToken.ClientId)
                    .Add(BelnoRen.ExceptionField.ClientVersion, SafeToken.ClientVersion)
                    )
                {
                    return Proxy.GetRoleInfo(request);
                }
            }
            catch (Exception ex)
            {
                Logger.Warn(ex);
                throw PelvaVio.Core.ErrorHandling.WSHandler.GenerateOutboundException(ex);
            }
        }
        /// <summary>
        /// The token is handed out only after Authenticate has accepted the incoming header, so a
        /// caller without a header that the back end accepts cannot obtain one here.
        /// </summary>
        [SoapHeaderAttribute("Authentication", Direction = System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [WebMethod]
        public TokenInfoReply GetToken()
        {
            try
            {
                Logger.Debug(@"WebService.GetToken()");

                CheckMaintenance();

                Authenticate(this.Authentication);

                using (
                    BelnoRen.ExceptionContext.Add(BelnoRen.ExceptionField.Method, "GetToken")
                    .Add(BelnoRen.ExceptionField.Username, SafeToken.Username)
                    .Add(BelnoRen.ExceptionField.ClientId, SafeToken.ClientId)
                    .Add(BelnoRen.ExceptionField.ClientVersion, SafeToken.ClientVersion)
                    )
                {
                    // Proxy.GetToken receives no argument. The only part the incoming header plays
                    // in producing the reply is the earlier Authenticate call, which this method
                    // passes the header to.
                    return Proxy.GetToken();
                }
            }
            catch (Exception ex)
            {
                Logger.Warn(ex);
                throw PelvaVio.Core.ErrorHandling.WSHandler.GenerateOutboundException(ex);
            }
        }
        /// <summary>
        /// GetServerInfo, GetClientMessages and GetMarketplaces take no request. Each logs a fixed
        /// debug text and passes nothing to its Proxy method, so the header's only role is to gate
        /// the call through Authenticate.
        /// </summary>
        [WebMethod]
        [SoapHeaderAttribute("Authentication", Direction = System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        public ServerInfoReply GetServerInfo()
        {
            try
            {
                Logger.Debug(@"WebService.GetServerInfo()");

                CheckMaintenance();

                Authenticate(this.Authentication);

                using (
                    BelnoRen.ExceptionContext.Add(BelnoRen.ExceptionField.Method, "GetServerInfo")
                    .Add(BelnoRen.ExceptionField.Username, SafeToken.Username)
                    .Add(BelnoRen.ExceptionField.ClientId, SafeToken.ClientId)
                    .Add(BelnoRen.ExceptionField.ClientVersion, SafeToken.ClientVersion)
                    )
                {
                    return Proxy.GetServerInfo();
                }
            }
            catch (Exception ex)
            {
                Logger.Warn(ex);
                throw PelvaVio.Core.ErrorHandling.WSHandler.GenerateOutboundException(ex);
            }
        }
        /// <summary>
        /// Forwards to Proxy.GetClientMessages with no argument. Two callers with different tokens
        /// reach the back end through the same call; the token is used only to authenticate.
        /// </summary>
        [WebMethod]
        [SoapHeaderAttribute("Authentication", Direction = System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        public ClientMessagesReply GetClientMessages()
        {
            try
            {
                Logger.Debug(@"WebService.GetClientMessages()");

                CheckMaintenance();

                Authenticate(this.Authentication);

                using (
                    BelnoRen.ExceptionContext.Add(BelnoRen.ExceptionField.Method, "GetClientMessages")
                    .Add(BelnoRen.ExceptionField.Username, SafeToken.Username)
                    .Add(BelnoRen.ExceptionField.ClientId, SafeToken.ClientId)
                    .Add(BelnoRen.ExceptionField.ClientVersion, SafeToken.ClientVersion)
                    )
                {
                    return Proxy.GetClientMessages();
                }
            }
            catch (Exception ex)
            {
                Logger.Warn(ex);
                throw PelvaVio.Core.ErrorHandling.WSHandler.GenerateOutboundException(ex);
            }
        }
        /// <summary>
        /// Forwards to Proxy.GetMarketplaces with no argument and returns the MarketplacesReply
        /// unchanged. For one item, GetMarketplaceImage below takes a request instead.
        /// </summary>
        [WebMethod]
        [SoapHeaderAttribute("Authentication", Direction = System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        public MarketplacesReply GetMarketplaces()
        {
            try
            {
                Logger.Debug(@"WebService.GetMarketplaces()");

                CheckMaintenance();

                Authenticate(this.Authentication);

                using (
                    BelnoRen.ExceptionContext.Add(BelnoRen.ExceptionField.Method, "GetMarketplaces")
                    .Add(BelnoRen.ExceptionField.Username, SafeToken.Username)
                    .Add(BelnoRen.ExceptionField.ClientId, SafeToken.ClientId)
                    .Add(BelnoRen.ExceptionField.ClientVersion, SafeToken.ClientVersion)
                    )
                {
                    return Proxy.GetMarketplaces();
                }
            }
            catch (Exception ex)
            {
                Logger.Warn(ex);
                throw PelvaVio.Core.ErrorHandling.WSHandler.GenerateOutboundException(ex);
            }
        }
        /// <summary>
        /// Forwards MarketplaceImageRequest to Proxy.GetMarketplaceImage. Whatever the reply holds
        /// is serialized into the SOAP response as returned, without any size check in this
        /// wrapper.
        /// </summary>
        [SoapHeaderAttribute("Authentication", Direction = System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [WebMethod]
        public MarketplaceImageReply GetMarketplaceImage(MarketplaceImageRequest request)
        {
            try
            {
                Logger.DebugFormat(@"WebService.GetMarketplaceImage({0})", request);

                CheckMaintenance();

                Authenticate(this.Authentication);

                using (
                    BelnoRen.ExceptionContext.Add(BelnoRen.ExceptionField.Method, "GetMarketplaceImage")
                    .Add(BelnoRen.ExceptionField.Username, SafeToken.Username)
                    .Add(BelnoRen.ExceptionField.ClientId, SafeToken.ClientId)
                    .Add(BelnoRen.ExceptionField.ClientVersion, SafeToken.ClientVersion)
                    )
                {
                    return Proxy.GetMarketplaceImage(request);
                }
            }
            catch (Exception ex)
            {
                Logger.Warn(ex);
                throw PelvaVio.Core.ErrorHandling.WSHandler.GenerateOutboundException(ex);
            }
        }
        /// <summary>
        /// Like Signup, this has no SoapHeader attribute and no Authenticate call, so it is
        /// reachable without credentials. Its context fields always come from SafeToken's empty
        /// token.
        /// </summary>
        [WebMethod]
        public UpdateReply GetUpdate(UpdateRequest request)
        {
            try
            {
                Logger.DebugFormat(@"WebService.GetUpdate({0})", request);

                CheckMaintenance();

                using (
                    BelnoRen.ExceptionContext.Add(BelnoRen.ExceptionField.Method, "GetUpdate")
                    .Add(BelnoRen.ExceptionField.Username, SafeToken.Username)
                    .Add(BelnoRen.ExceptionField.ClientId, SafeToken.ClientId)
                    .Add(BelnoRen.ExceptionField.ClientVersion, SafeToken.ClientVersion)
                    )
                {
                    // Proxy.GetUpdate is reached without any credential check in this class. The
                    // request goes to the back end as the client sent it, and the context fields
                    // hold only the empty token's values.
                    return Proxy.GetUpdate(request);
                }
            }
            catch (Exception ex)
            {
                Logger.Warn(ex);
                throw PelvaVio.Core.ErrorHandling.WSHandler.GenerateOutboundException(ex);
            }
        }
        /// <summary>
        /// Unauthenticated, like GetUpdate. Any Authentication header a client sends is not bound
        /// here, and the empty token is tagged instead.
        /// </summary>
        [WebMethod]
        public UpdateInfoReply GetUpdateInfo()
        {
            try
            {
                // The fixed text is written for every GetUpdateInfo call, whether or not the
                // client sent a header. ASMX does not bind the header for this method.
                Logger.Debug(@"WebService.GetUpdateInfo()");

                CheckMaintenance();

                using (
                    BelnoRen.ExceptionContext.Add(BelnoRen.ExceptionField.Method, "GetUpdateInfo")
                    .Add(BelnoRen.ExceptionField.Username, SafeToken.Username)
                    .Add(BelnoRen.ExceptionField.ClientId, SafeToken.ClientId)
                    .Add(BelnoRen.ExceptionField.ClientVersion, SafeToken.ClientVersion)
                    )
                {
                    return Proxy.GetUpdateInfo();
                }
            }
            catch (Exception ex)
            {
                Logger.Warn(ex);
                throw PelvaVio.Core.ErrorHandling.WSHandler.GenerateOutboundException(ex);
            }
        }
        /// <summary>
        /// Unauthenticated, like GetUpdate. Authentication stays null, and the context fields
        /// always come from the empty token.
        /// </summary>
        [WebMethod]
        public UpdateUrlReply GetUpdateUrl()
        {
            try
            {
                Logger.Debug(@"WebService.GetUpdateUrl()");

                CheckMaintenance();

                using (
                    BelnoRen.ExceptionContext.Add(BelnoRen.ExceptionField.Method, "GetUpdateUrl")
                    .Add(BelnoRen.ExceptionField.Username, SafeToken.Username)
                    .Add(BelnoRen.ExceptionField.ClientId, SafeToken.ClientId)
                    .Add(BelnoRen.ExceptionField.ClientVersion, SafeToken.ClientVersion)
                    )
                {
                    // Like GetUpdate and GetUpdateInfo, this forward runs after the maintenance
                    // check but with no Authenticate call. A maintenance rejection still blocks
                    // it, while a missing or invalid token does not.
                    return Proxy.GetUpdateUrl();
                }
            }
            catch (Exception ex)
            {
                Logger.Warn(ex);
                throw PelvaVio.Core.ErrorHandling.WSHandler.GenerateOutboundException(ex);
            }
        }
        /// <summary>
        /// Takes no request, so the back end can tell whose information to return only from the
        /// authenticated header token.
        /// </summary>
        [WebMethod]
        [SoapHeaderAttribute("Authentication", Direction = System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        public UserReply GetMyInfo()
        {
            try
            {
                Logger.Debug(@"WebService.GetMyInfo()");

                CheckMaintenance();

                Authenticate(this.Authentication);

                using (
                    BelnoRen.ExceptionContext.Add(BelnoRen.ExceptionField.Method, "GetMyInfo")
                    .Add(BelnoRen.ExceptionField.Username, SafeToken.Username)
                    .Add(BelnoRen.ExceptionField.ClientId, SafeToken.ClientId)
                    .Add(BelnoRen.ExceptionField.ClientVersion, SafeToken.ClientVersion)
                    )
                {
                    // Proxy.GetMyInfo gets no argument from this wrapper. Only the earlier
                    // Authenticate call receives the header, so this method itself forwards no
                    // caller information.
                    return Proxy.GetMyInfo();
                }
            }
            catch (Exception ex)
            {
                Logger.Warn(ex);
                throw PelvaVio.Core.ErrorHandling.WSHandler.GenerateOutboundException(ex);
            }
        }
        /// <summary>
        /// Authenticated like the other operations. The request is forwarded as received, so this
        /// wrapper applies no per-vault filtering.
        /// </summary>
        [WebMethod]
        [SoapHeaderAttribute("Authentication", Direction = System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        public VaultsReply GetVaults(VaultsRequest request)
        {
            try
            {
                // For a request whose string form is V, this writes WebService.GetVaults(V). As
                // everywhere in this class, the text appears even if the call is then rejected.
                Logger.DebugFormat(@"WebService.GetVaults({0})", request);

                CheckMaintenance();

                Authenticate(this.Authentication);

                using (
                    BelnoRen.ExceptionContext.Add(BelnoRen.ExceptionField.Method, "GetVaults")
                    .Add(BelnoRen.ExceptionField.Username, SafeToken.Username)
                    .Add(BelnoRen.ExceptionField.ClientId, SafeToken.ClientId)
                    .Add(BelnoRen.ExceptionField.ClientVersion, SafeToken.ClientVersion)
                    )
                {
                    return Proxy.GetVaults(request);
                }
            }
            catch (Exception ex)
            {
                // This is the last of the identical catch blocks. A change to how failures are
                // logged or converted has to be repeated in every web method and in Authenticate,
                // because no shared helper holds this step.
                Logger.Warn(ex);
                throw PelvaVio.Core.ErrorHandling.WSHandler.GenerateOutboundException(ex);
            }
        }
    }
}
