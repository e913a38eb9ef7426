#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.ProtocolBuffers;
using pbc = global::Google.ProtocolBuffers.Collections;
using pbd = global::Google.ProtocolBuffers.Descriptors;
using scg = global::System.Collections.Generic;
namespace PelvaVio.Client.Communications.Proto {
  /// <summary>
  /// Protocol buffers send enum values as their numbers, so changing any number here breaks
  /// compatibility with peers that use the old numbers.
  /// </summary>
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ProtoGen", "2.4.1.473")]
  public enum TransferFlags {
    NORMAL = 0,
    COMPRESSED = 1,
  }
  
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ProtoGen", "2.4.1.473")]
  public enum NoteStatus {
    NOTEUNDEFINED = 0,
    NOTENORMAL = 1,
    NOTEURGENT = 2,
  }
  
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ProtoGen", "2.4.1.473")]
  public enum SortDirection {
    DEFAULTSORT = 0,
    ASCENDING = 1,
    DESCENDING = 2,
  }
  
  /// <summary>
  /// Each implementation supplies all twenty-one operations in one contract, whether it sends the
  /// calls over the network or answers them locally.
  /// </summary>
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ProtoGen", "2.4.1.473")]
  public interface IBelnoRenServices {
    global::PelvaVio.Client.Communications.Proto.NetworkStatusReply Connect(global::PelvaVio.Client.Communications.Proto.RegisterSdkClient registerSdkClient);
    global::PelvaVio.Client.Communications.Proto.NetworkStatusReply GetNetworkStatus(global::PelvaVio.Client.Communications.Proto.NetworkStatusRequest networkStatusRequest);
    /// <summary>
    /// The same LogonToken message type serves as both the request and the reply.
    /// </summary>
    global::PelvaVio.Client.Communications.Proto.LogonToken GetLogonToken(global::PelvaVio.Client.Communications.Proto.LogonToken logonToken);
    global::PelvaVio.Client.Communications.Proto.ServerInfoReply GetServerInfo(global::PelvaVio.Client.Communications.Proto.ServerInfoRequest serverInfoRequest);
    /// <summary>
    /// Void here is the namespace's own message type, not System.Void, so the method still returns
    /// an object.
    /// </summary>
    global::PelvaVio.Client.Communications.Proto.Void ResumeTransfer(global::PelvaVio.Client.Communications.Proto.ResumeTransferRequest resumeTransferRequest);
    global::PelvaVio.Client.Communications.Proto.BrowserInfoReply Browse(global::PelvaVio.Client.Communications.Proto.BrowserRequest browserRequest);
    global::PelvaVio.Client.Communications.Proto.AppContextReply CreateAppContext(global::PelvaVio.Client.Communications.Proto.CreateAppContextRequest createAppContextRequest);
    global::PelvaVio.Client.Communications.Proto.AppContextReply FetchAppContext(global::PelvaVio.Client.Communications.Proto.AppContextRequest appContextRequest);
    global::PelvaVio.Client.Communications.Proto.DocumentInfosReply CreateDocuments(global::PelvaVio.Client.Communications.Proto.CreateDocumentsRequest createDocumentsRequest);
    global::PelvaVio.Client.Communications.Proto.DocumentInfosReply UpdateDocuments(global::PelvaVio.Client.Communications.Proto.UpdateDocumentsRequest updateDocumentsRequest);
    global::PelvaVio.Client.Communications.Proto.Void DeleteDocuments(global::PelvaVio.Client.Communications.Proto.DeleteDocumentsRequest deleteDocumentsRequest);
    global::PelvaVio.Client.Communications.Proto.DocumentInfosReply ListDocuments(global::PelvaVio.Client.Communications.Proto.DocumentListRequest documentListRequest);
    global::PelvaVio.Client.Communications.Proto.TransferResponse BeginTransfer(global::PelvaVio.Client.Communications.Proto.TransferRequest transferRequest);
    global::PelvaVio.Client.Communications.Proto.TransferResponse TransferBytes(global::PelvaVio.Client.Communications.Proto.TransferBytesRequest transferBytesRequest);
    global::PelvaVio.Client.Communications.Proto.TransferResponse CompleteTransfer(global::PelvaVio.Client.Communications.Proto.CompleteTransferRequest completeTransferRequest);
    global::PelvaVio.Client.Communications.Proto.Void CancelTransfer(global::PelvaVio.Client.Communications.Proto.CancelTransferRequest cancelTransferRequest);
    global::PelvaVio.Client.Communications.Proto.DownloadResponse Download(global::PelvaVio.Client.Communications.Proto.DownloadRequest downloadRequest);
    /// <summary>
    /// QueryLocation and DeleteLocation take the same LocationRequest type, so only the method
    /// chosen tells the two operations apart.
    /// </summary>
    global::PelvaVio.Client.Communications.Proto.LocationSummaryResponse QueryLocation(global::PelvaVio.Client.Communications.Proto.LocationRequest locationRequest);
    global::PelvaVio.Client.Communications.Proto.Void DeleteLocation(global::PelvaVio.Client.Communications.Proto.LocationRequest locationRequest);
    global::PelvaVio.Client.Communications.Proto.LocationSummaryResponse ChangeLocation(global::PelvaVio.Client.Communications.Proto.ChangeLocationRequest changeLocationRequest);
    global::PelvaVio.Client.Communications.Proto.LocationSummaryResponse UpdateNotes(global::PelvaVio.Client.Communications.Proto.UpdateLocationNotesRequest updateLocationNotesRequest);
  }
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ProtoGen", "2.4.1.473")]
  public enum TransferState {
    INPROGRESS = 1,
    PAUSED = 2,
    CANCELLED = 3,
    COMPLETED = 4,
    FAILED = 5,
  }
  
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ProtoGen", "2.4.1.473")]
  public enum BrowserNodeTypes {
    BACKUP = 0,
    GENERAL = 1,
    COMPANY = 2,
    NONE = 3,
    CUSTOM = 7,
    ACCOUNT = 8,
    VAULT = 9,
    SYSTEMROOT = 10,
    APPLICATIONROOT = 11,
    APPLICATION = 12,
  }
  
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ProtoGen", "2.4.1.473")]
  public enum DocumentOrdering {
    DEFAULTORDER = 0,
    ORDERBYNAME = 1,
    ORDERBYSIZE = 2,
    ORDERBYDATE = 3,
  }
  
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ProtoGen", "2.4.1.473")]
  public enum BrowserHeirarchy {
    APPLICATION_HEIRARCHY = 1,
  }
  #endregion
  
}
#pragma warning restore 1591, 0612, 3021
