/*
 * Covers the protocol-buffer messages and the local RPC path between the SDK and the running
 * client. The first two tests write and parse messages through coded streams and check that a
 * required field is enforced. The third loads the Client test services, starts a Win32 RPC server
 * on the SDK's endpoint with a server stub around ClientSide, and calls it through a
 * BelnoRenServices instance, checking that replies and a thrown ObjectNotFound arrive intact; it
 * then stops the server and expects the next call to fail with an RpcException. The class joins
 * the "Services" collection because it loads and unloads the process-wide loader.
 */
using System;
using System.IO;
using System.Linq;
using Google.ProtocolBuffers;
using Google.ProtocolBuffers.Rpc;
using Google.ProtocolBuffers.Rpc.Win32Rpc;
using PelvaVio.Client.Communications.Proto;
using PelvaVio.Core;
using Xunit;

namespace PelvaVio.Shared.Tests
{
    /// <summary>
    /// 024's local RPC between the SDK and the running client: its messages on the wire, and a
    /// call from 024's client (BelnoRenServices, as 052 makes it) through the RPC transport to
    /// 024's server stub and dispatch (as 062's RpcServiceHost serves them).
    /// </summary>
    [Collection("Services")]
    public class RpcMessagesTests
    {
        [Fact]
        public void TransferAndAppContextMessagesSurviveTheCodedStreams()
        {
            // "dóc-2" holds a non-ASCII character, so the round trip covers UTF-8 strings; 5L <<
            // 32 is 21474836480, which needs more than 32 bits, so the length must travel as a
            // 64-bit value.
            var request = TransferRequest.CreateBuilder()
                .AddDocumentId("doc-1").AddDocumentId("dóc-2")
                .SetFlags(TransferFlags.COMPRESSED)
                .SetOriginalLength(5L << 32).SetCompressedLength(1234)
                .SetMd5CheckSum("d41d8cd98f00b204e9800998ecf8427e")
                .Build();
            // ContentLocation.DefaultInstance nests a message with no fields set, which must still
            // read back equal.
            var reply = AppContextReply.CreateBuilder()
                .SetId("ctx").SetApplicationType("QuickBooks").SetLookupId("company-7").SetParentName("Clients")
                .AddAssociations(ContentAssociation.CreateBuilder().SetFromTypeId("invoice").SetToLocation(ContentLocation.DefaultInstance))
                .Build();

            // The request is written through an explicit CodedOutputStream and the reply through
            // ToByteArray, so both write paths are exercised.
            var stream = new MemoryStream();
            var output = CodedOutputStream.CreateInstance(stream);
            request.WriteTo(output);
            // Flush moves buffered bytes into the MemoryStream; without it ToArray could return a
            // truncated message.
            output.Flush();
            var requestBack = TransferRequest.ParseFrom(CodedInputStream.CreateInstance(stream.ToArray()));
            var replyBack = AppContextReply.ParseFrom(reply.ToByteArray());

            Assert.Equal(request, requestBack);
            Assert.Equal(new[] { "doc-1", "dóc-2" }, requestBack.DocumentIdList.ToArray());
            Assert.Equal(TransferFlags.COMPRESSED, requestBack.Flags);
            Assert.Equal(5L << 32, requestBack.OriginalLength);
            // Modified was never set, and after parsing it still reports as absent rather than as
            // present with a default value.
            Assert.False(requestBack.HasModified);
            Assert.Equal(reply, replyBack);
            Assert.Equal("invoice", replyBack.AssociationsList.Single().FromTypeId);
            Assert.False(replyBack.HasParentId);
            // The holders read the field numbers from the descriptors embedded in 024.
            Assert.Equal("SVault.Client.ProtoBuffers.AppContextReply", AppContextReply.Descriptor.FullName);
            // The field number decides how associations is encoded, so pinning it catches a change
            // that would make existing encoded messages parse differently.
            Assert.Equal(8, AppContextReply.Descriptor.Fields.Single(f => f.Name == "associations").FieldNumber);
        }

        [Fact]
        public void TransferResponseWithoutItsRequiredIdIsNotBuiltOrParsed()
        {
            // Build checks required fields and throws because the id is unset; BuildPartial skips
            // that check, producing bytes that ParseFrom then rejects.
            Assert.Throws<UninitializedMessageException>(() => TransferResponse.CreateBuilder().SetTransferOffset(10).Build());
            byte[] withoutId = TransferResponse.CreateBuilder().SetTransferOffset(10).BuildPartial().ToByteArray();
            Assert.Throws<InvalidProtocolBufferException>(() => TransferResponse.ParseFrom(withoutId));
        }

        [Fact]
        public void SdkCallReachesTheClientsServiceAndItsFaultsComeBack()
        {
            var service = new ClientSide();
            // Unloads first because the loader is not reentrant: a load left by another test would
            // make this Load throw.
            Loader.Instance.Unload();
            Loader.Instance.Load(ServiceLocation.Client, ServiceConfiguration.Test);
            try
            {
                using (var sdk = new BelnoRenServices("RpcMessagesTests" + Guid.NewGuid().ToString("N")))
                {
                    // The interface id is the Guid of the IBelnoRenServices type, so server and
                    // client agree on it without any shared configuration.
                    var server = new Win32RpcServer(System.Runtime.InteropServices.Marshal.GenerateGuidForType(typeof(IBelnoRenServices)),
                                                    new BelnoRenServices.ServerStub(service));
                    server.AddAuthNegotiate();
                    // ncalrpc is the local, same-machine protocol sequence; listening on the SDK's
                    // own endpoint is what lets its calls reach this stub.
                    server.AddProtocol("ncalrpc", sdk.Endpoint);
                    server.StartListening();
                    try
                    {
                        Assert.True(sdk.IsServerRunning);
                        // ClientSide.Connect records the id it receives, so the later assertion
                        // shows the request arrived with its content.
                        var status = sdk.Connect(RegisterSdkClient.CreateBuilder().SetClientId(BelnoRenServices.InstanceKey).Build());
                        var token = sdk.GetLogonToken(LogonToken.DefaultInstance);

                        Assert.Equal(BelnoRenServices.InstanceKey, service.RegisteredClient);
                        Assert.True(status.IsNetworkAvailable);
                        Assert.Equal("user@example.com", token.Email);
                        Assert.True(token.HasDomainPrefix);
                        // A fault of the client's service reaches the SDK as the same exception.
                        Assert.Throws<BelnoRen.ObjectNotFound>(() => sdk.FetchAppContext(AppContextRequest.CreateBuilder().SetLookupId("none").Build()));
                    }
                    finally
                    {
                        // Disposed in finally so the listener stops even if an assertion fails;
                        // the next SDK call then finds no server.
                        server.Dispose();
                    }

                    // With the client gone the SDK reconnects once, then gives up.
                    Assert.Throws<RpcException>(() => sdk.GetLogonToken(LogonToken.DefaultInstance));
                    Assert.True(service.Disposed);
                }
            }
            finally
            {
                Loader.Instance.Unload();
            }
        }

        /// <summary>The running client's side of the RPC (062's ServiceEntryPoint in the program).</summary>
        private sealed class ClientSide : IBelnoRenServices, IDisposable
        {
            /// <summary>
            /// Set by Connect so the test can see what the SDK sent.
            /// </summary>
            public string RegisteredClient;
            public bool Disposed;

            public NetworkStatusReply Connect(RegisterSdkClient registerSdkClient)
            {
                RegisteredClient = registerSdkClient.ClientId;
                return NetworkStatusReply.CreateBuilder().SetIsNetworkAvailable(true).Build();
            }

            public LogonToken GetLogonToken(LogonToken logonToken)
            {
                // DomainPrefix is set explicitly, so HasDomainPrefix reads true on the SDK side
                // after the reply crosses the RPC boundary.
                return LogonToken.CreateBuilder().SetEmail("user@example.com").SetToken("t0k3n").SetDomainPrefix("").Build();
            }

            public AppContextReply FetchAppContext(AppContextRequest appContextRequest)
            {
                // Thrown inside the service; the test expects the SDK to raise the same exception
                // type on its side of the call.
                throw new BelnoRen.ObjectNotFound();
            }

            public void Dispose() { Disposed = true; }

            /// <summary>
            /// Calls the tests never make throw NotSupportedException, so any unexpected call fails
            /// visibly.
            /// </summary>
            public NetworkStatusReply GetNetworkStatus(NetworkStatusRequest networkStatusRequest) { throw new NotSupportedException(); }
            public ServerInfoReply GetServerInfo(ServerInfoRequest serverInfoRequest) { throw new NotSupportedException(); }
            public Client.Communications.Proto.Void ResumeTransfer(ResumeTransferRequest resumeTransferRequest) { throw new NotSupportedException(); }
            public BrowserInfoReply Browse(BrowserRequest browserRequest) { throw new NotSupportedException(); }
            public AppContextReply CreateAppContext(CreateAppContextRequest createAppContextRequest) { throw new NotSupportedException(); }
            public DocumentInfosReply CreateDocuments(CreateDocumentsRequest createDocumentsRequest) { throw new NotSupportedException(); }
            public DocumentInfosReply UpdateDocuments(UpdateDocumentsRequest updateDocumentsRequest) { throw new NotSupportedException(); }
            public Client.Communications.Proto.Void DeleteDocuments(DeleteDocumentsRequest deleteDocumentsRequest) { throw new NotSupportedException(); }
            public DocumentInfosReply ListDocuments(DocumentListRequest documentListRequest) { throw new NotSupportedException(); }
            public TransferResponse BeginTransfer(TransferRequest transferRequest) { throw new NotSupportedException(); }
            public TransferResponse TransferBytes(TransferBytesRequest transferBytesRequest) { throw new NotSupportedException(); }
            public TransferResponse CompleteTransfer(CompleteTransferRequest completeTransferRequest) { throw new NotSupportedException(); }
            public Client.Communications.Proto.Void CancelTransfer(CancelTransferRequest cancelTransferRequest) { throw new NotSupportedException(); }
            public DownloadResponse Download(DownloadRequest downloadRequest) { throw new NotSupportedException(); }
            public LocationSummaryResponse QueryLocation(LocationRequest locationRequest) { throw new NotSupportedException(); }
            public Client.Communications.Proto.Void DeleteLocation(LocationRequest locationRequest) { throw new NotSupportedException(); }
            public LocationSummaryResponse ChangeLocation(ChangeLocationRequest changeLocationRequest) { throw new NotSupportedException(); }
            public LocationSummaryResponse UpdateNotes(UpdateLocationNotesRequest updateLocationNotesRequest) { throw new NotSupportedException(); }
        }
    }
}
