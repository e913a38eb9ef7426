using System;
using PelvaVio.Client.Communications.Proto;
using Void = PelvaVio.Client.Communications.Proto.Void;

namespace PelvaVio.Client.Web.Implementation.RpcService
{
    /// <summary>
    /// The operations of IBelnoRenServices that no SDK caller makes (the SDK's connection manager
    /// uses Connect, GetNetworkStatus, GetLogonToken and ResumeTransfer only). They are refused,
    /// as the SDK's own connection manager refuses InvokeWebMethod.
    /// </summary>
    partial class ServiceEntryPoint
    {
        public BrowserInfoReply Browse(BrowserRequest browserRequest) { throw new NotSupportedException(); }
        public DocumentInfosReply CreateDocuments(CreateDocumentsRequest createDocumentsRequest) { throw new NotSupportedException(); }
        public DocumentInfosReply UpdateDocuments(UpdateDocumentsRequest updateDocumentsRequest) { throw new NotSupportedException(); }
        public Void DeleteDocuments(DeleteDocumentsRequest deleteDocumentsRequest) { throw new NotSupportedException(); }
        public DocumentInfosReply ListDocuments(DocumentListRequest documentListRequest) { throw new NotSupportedException(); }
        public TransferResponse BeginTransfer(TransferRequest transferRequest) { throw new NotSupportedException(); }
        public TransferResponse TransferBytes(TransferBytesRequest transferBytesRequest) { throw new NotSupportedException(); }
        public TransferResponse CompleteTransfer(CompleteTransferRequest completeTransferRequest) { throw new NotSupportedException(); }
        public Void CancelTransfer(CancelTransferRequest cancelTransferRequest) { throw new NotSupportedException(); }
        public DownloadResponse Download(DownloadRequest downloadRequest) { throw new NotSupportedException(); }
        public LocationSummaryResponse QueryLocation(LocationRequest locationRequest) { throw new NotSupportedException(); }
        public Void DeleteLocation(LocationRequest locationRequest) { throw new NotSupportedException(); }
        public LocationSummaryResponse ChangeLocation(ChangeLocationRequest changeLocationRequest) { throw new NotSupportedException(); }
        public LocationSummaryResponse UpdateNotes(UpdateLocationNotesRequest updateLocationNotesRequest) { throw new NotSupportedException(); }
    }
}
