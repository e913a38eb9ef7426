/*
 * Connects callers to the IBelnoRenServices operations over protocol-buffer RPC, at both ends of a
 * call. On the client side, each interface method names its operation as a string and hands the
 * request, plus a fresh reply builder, to an IRpcDispatch. The default dispatch is a local Win32
 * RPC connection that is cached per thread, starts the service when needed and retries a failed
 * call once. On the server side, ServerStub parses the request bytes into the message type tied to
 * the operation name and passes the result to a Dispatch, which casts the request, calls the real
 * implementation and builds the reply. Both ends must use the same pairing of names and message
 * types for a call to decode.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using CSharpTest.Net.RpcLibrary;
using Google.ProtocolBuffers;
using Google.ProtocolBuffers.Rpc;
using Google.ProtocolBuffers.Rpc.Messages;
using Google.ProtocolBuffers.Rpc.Win32Rpc;
using BelnoRen;

namespace PelvaVio.Client.Communications.Proto
{
	/// <summary>
	/// Client proxy: each operation is one dispatch call. Its string name must match a case in
	/// Dispatch and ServerStub, and the builder passed in fixes the reply type.
	/// </summary>
	[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ProtoGen", "2.4.1.473")]
    public class BelnoRenServices : IBelnoRenServices, IRpcDispatch, IDisposable
	{
		/// <summary>
		/// True only when ownership was requested and the dispatch is IDisposable, so the cast in
		/// Dispose cannot fail.
		/// </summary>
		private readonly bool dispose;
		private readonly IRpcDispatch dispatch;
		/// <summary>
		/// Takes ownership by default, so disposing this proxy also disposes the dispatch.
		/// </summary>
		public BelnoRenServices(IRpcDispatch dispatch) : this(dispatch, true) { }
		public BelnoRenServices(IRpcDispatch dispatch, bool dispose)
		{
			// Assigns the field and throws within the same call when dispatch is null.
			ThrowHelper.ThrowIfNull(this.dispatch = dispatch, "dispatch");
			this.dispose = dispose && dispatch is IDisposable;
		}
		public void Dispose() { if(dispose) ((IDisposable)dispatch).Dispose(); }
		/// <summary>
		/// Forwards unchanged, so the proxy itself can be handed to ServerStub or to another proxy
		/// as a dispatch.
		/// </summary>
		TMessage IRpcDispatch.CallMethod<TMessage, TBuilder>(string method, IMessageLite request, IBuilderLite<TMessage, TBuilder> response)
		{
			return dispatch.CallMethod(method, request, response);
		}
		/// <summary>
		/// Each operation passes a new empty builder, and the dispatch fills it from the reply and
		/// returns the built message. Names are matched exactly, so changing one of these strings
		/// without changing the matching case gives a missing-method error on the other side.
		/// </summary>
		public NetworkStatusReply Connect( RegisterSdkClient registerSdkClient) {
			return dispatch.CallMethod<NetworkStatusReply, NetworkStatusReply.Builder>("Connect", registerSdkClient, NetworkStatusReply.CreateBuilder());
		}
		public NetworkStatusReply GetNetworkStatus( NetworkStatusRequest networkStatusRequest) {
			return dispatch.CallMethod<NetworkStatusReply, NetworkStatusReply.Builder>("GetNetworkStatus", networkStatusRequest, NetworkStatusReply.CreateBuilder());
		}
		public LogonToken GetLogonToken( LogonToken logonToken) {
			return dispatch.CallMethod<LogonToken, LogonToken.Builder>("GetLogonToken", logonToken, LogonToken.CreateBuilder());
		}
		public ServerInfoReply GetServerInfo( ServerInfoRequest serverInfoRequest) {
			return dispatch.CallMethod<ServerInfoReply, ServerInfoReply.Builder>("GetServerInfo", serverInfoRequest, ServerInfoReply.CreateBuilder());
		}
		/// <summary>
		/// The call still returns only after the dispatch completes, even though the reply is a
		/// Void message.
		/// </summary>
		public Void ResumeTransfer( ResumeTransferRequest resumeTransferRequest) {
			return dispatch.CallMethod<Void, Void.Builder>("ResumeTransfer", resumeTransferRequest, Void.CreateBuilder());
		}
		public BrowserInfoReply Browse( BrowserRequest browserRequest) {
			return dispatch.CallMethod<BrowserInfoReply, BrowserInfoReply.Builder>("Browse", browserRequest, BrowserInfoReply.CreateBuilder());
		}
		public AppContextReply CreateAppContext( CreateAppContextRequest createAppContextRequest) {
			return dispatch.CallMethod<AppContextReply, AppContextReply.Builder>("CreateAppContext", createAppContextRequest, AppContextReply.CreateBuilder());
		}
		public AppContextReply FetchAppContext( AppContextRequest appContextRequest) {
			return dispatch.CallMethod<AppContextReply, AppContextReply.Builder>("FetchAppContext", appContextRequest, AppContextReply.CreateBuilder());
		}
		public DocumentInfosReply CreateDocuments( CreateDocumentsRequest createDocumentsRequest) {
			return dispatch.CallMethod<DocumentInfosReply, DocumentInfosReply.Builder>("CreateDocuments", createDocumentsRequest, DocumentInfosReply.CreateBuilder());
		}
		public DocumentInfosReply UpdateDocuments( UpdateDocumentsRequest updateDocumentsRequest) {
			return dispatch.CallMethod<DocumentInfosReply, DocumentInfosReply.Builder>("UpdateDocuments", updateDocumentsRequest, DocumentInfosReply.CreateBuilder());
		}
		public Void DeleteDocuments( DeleteDocumentsRequest deleteDocumentsRequest) {
			return dispatch.CallMethod<Void, Void.Builder>("DeleteDocuments", deleteDocumentsRequest, Void.CreateBuilder());
		}
		public DocumentInfosReply ListDocuments( DocumentListRequest documentListRequest) {
			return dispatch.CallMethod<DocumentInfosReply, DocumentInfosReply.Builder>("ListDocuments", documentListRequest, DocumentInfosReply.CreateBuilder());
		}
		public TransferResponse BeginTransfer( TransferRequest transferRequest) {
			return dispatch.CallMethod<TransferResponse, TransferResponse.Builder>("BeginTransfer", transferRequest, TransferResponse.CreateBuilder());
		}
		public TransferResponse TransferBytes( TransferBytesRequest transferBytesRequest) {
			return dispatch.CallMethod<TransferResponse, TransferResponse.Builder>("TransferBytes", transferBytesRequest, TransferResponse.CreateBuilder());
		}
		public TransferResponse CompleteTransfer( CompleteTransferRequest completeTransferRequest) {
			return dispatch.CallMethod<TransferResponse, TransferResponse.Builder>("CompleteTransfer", completeTransferRequest, TransferResponse.CreateBuilder());
		}
		public Void CancelTransfer( CancelTransferRequest cancelTransferRequest) {
			return dispatch.CallMethod<Void, Void.Builder>("CancelTransfer", cancelTransferRequest, Void.CreateBuilder());
		}
		public DownloadResponse Download( DownloadRequest downloadRequest) {
			return dispatch.CallMethod<DownloadResponse, DownloadResponse.Builder>("Download", downloadRequest, DownloadResponse.CreateBuilder());
		}
		public LocationSummaryResponse QueryLocation( LocationRequest locationRequest) {
			return dispatch.CallMethod<LocationSummaryResponse, LocationSummaryResponse.Builder>("QueryLocation", locationRequest, LocationSummaryResponse.CreateBuilder());
		}
		public Void DeleteLocation( LocationRequest locationRequest) {
			return dispatch.CallMethod<Void, Void.Builder>("DeleteLocation", locationRequest, Void.CreateBuilder());
		}
		public LocationSummaryResponse ChangeLocation( ChangeLocationRequest changeLocationRequest) {
			return dispatch.CallMethod<LocationSummaryResponse, LocationSummaryResponse.Builder>("ChangeLocation", changeLocationRequest, LocationSummaryResponse.CreateBuilder());
		}
		public LocationSummaryResponse UpdateNotes( UpdateLocationNotesRequest updateLocationNotesRequest) {
			return dispatch.CallMethod<LocationSummaryResponse, LocationSummaryResponse.Builder>("UpdateNotes", updateLocationNotesRequest, LocationSummaryResponse.CreateBuilder());
		}

		#region various implementations
		/// <summary>
		/// Server-side adapter from name-based calls to a typed IBelnoRenServices implementation,
		/// the inverse of the proxy above.
		/// </summary>
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ProtoGen", "2.4.1.473")]
		public class Dispatch : IRpcDispatch, IDisposable {
			/// <summary>
			/// Same ownership rule as the proxy: set only when requested and the implementation is
			/// IDisposable.
			/// </summary>
			private readonly bool dispose;
			private readonly IBelnoRenServices implementation;
			public Dispatch(IBelnoRenServices implementation) : this(implementation, true) { }
			public Dispatch(IBelnoRenServices implementation, bool dispose)
			{
				ThrowHelper.ThrowIfNull(this.implementation = implementation, "implementation");
				this.dispose = dispose && implementation is IDisposable;
			}
			public void Dispose() { if(dispose) ((IDisposable)implementation).Dispose(); }
			/// <summary>
			/// The request must already be the message type tied to methodName; otherwise the cast
			/// throws InvalidCastException before the implementation runs. The implementation's
			/// reply is merged into the caller's builder rather than returned directly, so any
			/// fields already set on that builder are merged with the reply's fields.
			/// </summary>
			public TMessage CallMethod<TMessage, TBuilder>(string methodName, IMessageLite request, IBuilderLite<TMessage, TBuilder> response)
				where TMessage : IMessageLite<TMessage, TBuilder>
				where TBuilder : IBuilderLite<TMessage, TBuilder>
			{
				TBuilder builder;
				// The string switch compares ordinally and is case-sensitive, so "connect" falls
				// to the default case.
				switch(methodName) {
					case "Connect":
						builder = response.MergeFrom(implementation.Connect((RegisterSdkClient)request));
						return builder.Build();

						case "GetNetworkStatus":
						builder = response.MergeFrom(implementation.GetNetworkStatus((NetworkStatusRequest)request));
						return builder.Build();

						case "GetLogonToken":
						builder = response.MergeFrom(implementation.GetLogonToken((LogonToken)request));
						return builder.Build();

						case "GetServerInfo":
						builder = response.MergeFrom(implementation.GetServerInfo((ServerInfoRequest)request));
						return builder.Build();

						case "ResumeTransfer":
						builder = response.MergeFrom(implementation.ResumeTransfer((ResumeTransferRequest)request));
						return builder.Build();

						case "Browse":
						builder = response.MergeFrom(implementation.Browse((BrowserRequest)request));
						return builder.Build();

						case "CreateAppContext":
						builder = response.MergeFrom(implementation.CreateAppContext((CreateAppContextRequest)request));
						return builder.Build();

						case "FetchAppContext":
						builder = response.MergeFrom(implementation.FetchAppContext((AppContextRequest)request));
						return builder.Build();

						case "CreateDocuments":
						builder = response.MergeFrom(implementation.CreateDocuments((CreateDocumentsRequest)request));
						return builder.Build();

						case "UpdateDocuments":
						builder = response.MergeFrom(implementation.UpdateDocuments((UpdateDocumentsRequest)request));
						return builder.Build();

						case "DeleteDocuments":
						builder = response.MergeFrom(implementation.DeleteDocuments((DeleteDocumentsRequest)request));
						return builder.Build();

						case "ListDocuments":
						builder = response.MergeFrom(implementation.ListDocuments((DocumentListRequest)request));
						return builder.Build();

						case "BeginTransfer":
						builder = response.MergeFrom(implementation.BeginTransfer((TransferRequest)request));
						return builder.Build();

						case "TransferBytes":
						builder = response.MergeFrom(implementation.TransferBytes((TransferBytesRequest)request));
						return builder.Build();

						case "CompleteTransfer":
						builder = response.MergeFrom(implementation.CompleteTransfer((CompleteTransferRequest)request));
						return builder.Build();

						case "CancelTransfer":
						builder = response.MergeFrom(implementation.CancelTransfer((CancelTransferRequest)request));
						return builder.Build();

						case "Download":
						builder = response.MergeFrom(implementation.Download((DownloadRequest)request));
						return builder.Build();

						case "QueryLocation":
						builder = response.MergeFrom(implementation.QueryLocation((LocationRequest)request));
						return builder.Build();

						case "DeleteLocation":
						builder = response.MergeFrom(implementation.DeleteLocation((LocationRequest)request));
						return builder.Build();

						case "ChangeLocation":
						builder = response.MergeFrom(implementation.ChangeLocation((ChangeLocationRequest)request));
						return builder.Build();

						case "UpdateNotes":
						// Same steps as the other cases, written as one expression.
						return response.MergeFrom(implementation.UpdateNotes((UpdateLocationNotesRequest)request)).Build();
					// An unknown name raises the missing-method exception that ThrowHelper creates
					// for IBelnoRenServices; it never returns null.
					default: throw ThrowHelper.CreateMissingMethod(typeof(IBelnoRenServices), methodName);
				}
			}
		}
		#endregion

		#region various implementations
		/// <summary>
		/// Entry point for raw requests: it turns the incoming stream into the right request
		/// message, then goes through an IRpcDispatch.
		/// </summary>
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ProtoGen", "2.4.1.473")]
		public class ServerStub : IRpcServerStub, IDisposable
		{
			private readonly bool dispose;
			private readonly IRpcDispatch implementation;
			public ServerStub(IBelnoRenServices implementation) : this(implementation, true) { }
			/// <summary>
			/// Wraps the implementation in a Dispatch that gets the same flag. Because Dispatch is
			/// IDisposable, disposing the stub disposes the Dispatch, which in turn disposes the
			/// implementation only if it is IDisposable.
			/// </summary>
			public ServerStub(IBelnoRenServices implementation, bool dispose) : this(new BelnoRenServices.Dispatch(implementation, dispose), dispose) { }
			public ServerStub(IRpcDispatch implementation) : this(implementation, true) { }
			public ServerStub(IRpcDispatch implementation, bool dispose)
			{
				ThrowHelper.ThrowIfNull(this.implementation = implementation, "implementation");
				this.dispose = dispose && implementation is IDisposable;
			}
			public void Dispose() { if(dispose) ((IDisposable)implementation).Dispose(); }
			/// <summary>
			/// The message type read from input depends only on methodName. For example,
			/// "DeleteLocation" and "QueryLocation" both parse a LocationRequest but expect
			/// different replies. The registry is passed to ParseFrom so that extension fields in
			/// the request can be recognised, and bad input fails in ParseFrom before any
			/// implementation code runs.
			/// </summary>
			public IMessageLite CallMethod(string methodName, ICodedInputStream input, ExtensionRegistry registry)
			{
				switch(methodName) {
					case "Connect":
						return implementation.CallMethod<NetworkStatusReply, NetworkStatusReply.Builder>(methodName, RegisterSdkClient.ParseFrom(input, registry), NetworkStatusReply.CreateBuilder());
						case "GetNetworkStatus":
						return implementation.CallMethod<NetworkStatusReply, NetworkStatusReply.Builder>(methodName, NetworkStatusRequest.ParseFrom(input, registry), NetworkStatusReply.CreateBuilder());
						case "GetLogonToken":
						return implementation.CallMethod<LogonToken, LogonToken.Builder>(methodName, LogonToken.ParseFrom(input, registry), LogonToken.CreateBuilder());
						case "GetServerInfo":
						return implementation.CallMethod<ServerInfoReply, ServerInfoReply.Builder>(methodName, ServerInfoRequest.ParseFrom(input, registry), ServerInfoReply.CreateBuilder());
						case "ResumeTransfer":
						return implementation.CallMethod<Void, Void.Builder>(methodName, ResumeTransferRequest.ParseFrom(input, registry), Void.CreateBuilder());
						case "Browse":
						return implementation.CallMethod<BrowserInfoReply, BrowserInfoReply.Builder>(methodName, BrowserRequest.ParseFrom(input, registry), BrowserInfoReply.CreateBuilder());
						case "CreateAppContext":
						return implementation.CallMethod<AppContextReply, AppContextReply.Builder>(methodName, CreateAppContextRequest.ParseFrom(input, registry), AppContextReply.CreateBuilder());
						case "FetchAppContext":
						return implementation.CallMethod<AppContextReply, AppContextReply.Builder>(methodName, AppContextRequest.ParseFrom(input, registry), AppContextReply.CreateBuilder());
						case "CreateDocuments":
						return implementation.CallMethod<DocumentInfosReply, DocumentInfosReply.Builder>(methodName, CreateDocumentsRequest.ParseFrom(input, registry), DocumentInfosReply.CreateBuilder());
						case "UpdateDocuments":
						return implementation.CallMethod<DocumentInfosReply, DocumentInfosReply.Builder>(methodName, UpdateDocumentsRequest.ParseFrom(input, registry), DocumentInfosReply.CreateBuilder());
						case "DeleteDocuments":
						return implementation.CallMethod<Void, Void.Builder>(methodName, DeleteDocumentsRequest.ParseFrom(input, registry), Void.CreateBuilder());
						case "ListDocuments":
						return implementation.CallMethod<DocumentInfosReply, DocumentInfosReply.Builder>(methodName, DocumentListRequest.ParseFrom(input, registry), DocumentInfosReply.CreateBuilder());
						case "BeginTransfer":
						return implementation.CallMethod<TransferResponse, TransferResponse.Builder>(methodName, TransferRequest.ParseFrom(input, registry), TransferResponse.CreateBuilder());
						case "TransferBytes":
						return implementation.CallMethod<TransferResponse, TransferResponse.Builder>(methodName, TransferBytesRequest.ParseFrom(input, registry), TransferResponse.CreateBuilder());
						case "CompleteTransfer":
						return implementation.CallMethod<TransferResponse, TransferResponse.Builder>(methodName, CompleteTransferRequest.ParseFrom(input, registry), TransferResponse.CreateBuilder());
						case "CancelTransfer":
						return implementation.CallMethod<Void, Void.Builder>(methodName, CancelTransferRequest.ParseFrom(input, registry), Void.CreateBuilder());
						case "Download":
						return implementation.CallMethod<DownloadResponse, DownloadResponse.Builder>(methodName, DownloadRequest.ParseFrom(input, registry), DownloadResponse.CreateBuilder());
						case "QueryLocation":
						return implementation.CallMethod<LocationSummaryResponse, LocationSummaryResponse.Builder>(methodName, LocationRequest.ParseFrom(input, registry), LocationSummaryResponse.CreateBuilder());
						case "DeleteLocation":
						return implementation.CallMethod<Void, Void.Builder>(methodName, LocationRequest.ParseFrom(input, registry), Void.CreateBuilder());
						case "ChangeLocation":
						return implementation.CallMethod<LocationSummaryResponse, LocationSummaryResponse.Builder>(methodName, ChangeLocationRequest.ParseFrom(input, registry), LocationSummaryResponse.CreateBuilder());
						case "UpdateNotes":
						return implementation.CallMethod<LocationSummaryResponse, LocationSummaryResponse.Builder>(methodName, UpdateLocationNotesRequest.ParseFrom(input, registry), LocationSummaryResponse.CreateBuilder());
					// Names with no case here are rejected before anything is read from input.
					default: throw ThrowHelper.CreateMissingMethod(typeof(IBelnoRenServices), methodName);
				}
			}
		}
		#endregion
		#region RPC Client

		/// <summary>
		/// A null service name makes the next constructor use Resources.ServiceName.
		/// </summary>
		public BelnoRenServices() : this((string)null) { }
		public BelnoRenServices(string serviceName) : this(new RpcConnection(serviceName ?? Resources.ServiceName)) { }

		/// <summary>
		/// Set only by the RPC client constructors and null for instances built around another
		/// dispatch.
		/// </summary>
		private readonly RpcConnection _client;
		/// <summary>
		/// Chains with ownership true. The dispose flag ends up set because RpcConnection is
		/// IDisposable, but its Dispose has an empty body.
		/// </summary>
		private BelnoRenServices(RpcConnection client) : this(client, true)
		{
			_client = client;
		}

		/// <summary>
		/// Usable only on instances created through the RPC client constructors, since _client is
		/// null otherwise.
		/// </summary>
		public string Endpoint { get { return _client.Endpoint; } }
		public bool IsServerRunning { get { return _client.IsRunning; } }

		/// <summary>
		/// Subclass that records the endpoint it was bound to, so a cached client can be compared
		/// with a connection's current endpoint.
		/// </summary>
		private class Win32RpcClient : Google.ProtocolBuffers.Rpc.Win32Rpc.Win32RpcClient
		{
			public readonly string Endpoint;
			public Win32RpcClient(Guid iid, string protocol, string server, string endpoint) : base(iid, protocol, server, endpoint)
			{
				this.Endpoint = endpoint;
			}
		}

		/// <summary>
		/// Dispatch that sends calls over local RPC and starts the backing service on demand
		/// through an IServiceRunner.
		/// </summary>
		private class RpcConnection : IRpcDispatch, IDisposable
		{
			public readonly string Endpoint;
			public RpcConnection(string serviceName)
			{
				// The endpoint is derived from the service name, a new ServiceUserIdentity and
				// this process's session id.
				this.Endpoint = Resources.ServiceEndpointName(serviceName, new ServiceUserIdentity(), SessionId);
				// Here _client is the thread-static cache declared below, shared by every
				// connection on this thread. A cached client bound to a different endpoint is
				// dropped, so the next call on this thread binds again.
				if(_client != null && _client.Endpoint != Endpoint)
					_client = null;
			}

			/// <summary>
			/// Reading this creates the runner if it does not exist yet.
			/// </summary>
			public bool IsRunning
			{
				get { return Runner.IsRunning; }
			}

			private IServiceRunner Runner
			{
				get
				{
					// Created on first use and reused for the rest of this connection's life,
					// keyed by the endpoint and the process-wide InstanceKey.
					return _runner ?? (_runner = ServiceManager.Get<IServiceRunnerFactory>().Create(Endpoint, InstanceKey));
				}
			}
			private IServiceRunner _runner;

			/// <summary>
			/// Read once when the type is initialised, so every connection in the process uses the
			/// same session id.
			/// </summary>
			private static readonly int SessionId = Process.GetCurrentProcess().SessionId;
			/// <summary>
			/// The interface id is generated from the IBelnoRenServices type. Changing that type's
			/// identity changes the id the client binds with.
			/// </summary>
			private static readonly Guid Iid = Marshal.GenerateGuidForType(typeof(IBelnoRenServices));
			/// <summary>
			/// There is one client per thread rather than per connection. Each thread opens its own
			/// binding on its first call, and the cache is shared by all connections on that
			/// thread.
			/// </summary>
			[ThreadStatic] private static BelnoRenServices.Win32RpcClient _client;

			public TMessage CallMethod<TMessage, TBuilder>(string method, IMessageLite request, IBuilderLite<TMessage, TBuilder> response)
				where TMessage : IMessageLite<TMessage, TBuilder>
				where TBuilder : IBuilderLite<TMessage, TBuilder>
			{
				// retry is false on the first pass and true on every later pass, which limits the
				// loop to two attempts. The first RpcException disposes the client and loops
				// again, and a second one is rethrown.
				for(bool retry = false;; retry = true) {
					// Another connection on this thread may have left a client bound to its own
					// endpoint, so that client is disposed before binding here.
					if(_client != null && _client.Endpoint != Endpoint) {
						_client.Dispose();
						_client = null;
					}
					if(_client == null) {
						// Starts the service when it is not running, passing 120000 ms (two
						// minutes) to Start.
						if(!Runner.IsRunning)
							Runner.Start((int)TimeSpan.FromMinutes(2).TotalMilliseconds);

						// "ncalrpc" is the local-machine RPC protocol sequence, and a null server
						// means the local machine.
						_client = new BelnoRenServices.Win32RpcClient(Iid, "ncalrpc", null, Endpoint);
						_client.Authenticate(RpcAuthenticationType.Self);
						// Loads the assembly that holds ObjectNotFound, so its exception types
						// count as loaded once the next line limits error type lookup to loaded
						// assemblies.
						typeof(ObjectNotFound).Assembly.GetName();
						_client.ExceptionTypeResolution = RpcErrorTypeBehavior.OnlyUseLoadedAssemblies;
					}

					// Exceptions other than RpcException pass straight out and leave the cached
					// client in place.
					try { return _client.CallMethod<TMessage, TBuilder>(method, request, response); }
					catch(RpcException) {
						_client.Dispose();
						_client = null;
					    if(retry) throw; // don't retry more than once to keep us from getting stuck in an infinite loop
					}
				}
			}
			/// <summary>
			/// Empty body: per-thread clients are released only when CallMethod finds a different
			/// endpoint or a call fails.
			/// </summary>
			public void Dispose()
			{
			}
		}
		#endregion
		/// <summary>
		/// A new GUID is generated each time the type is initialised, so each process or AppDomain
		/// gives its runners a distinct key.
		/// </summary>
		public static readonly string InstanceKey = Guid.NewGuid().ToString();
	}
}
