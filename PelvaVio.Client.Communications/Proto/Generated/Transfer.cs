/*
 * Builds, once per process, the schema description that the transfer and download message types
 * use to serialize and reflect over their fields. The static constructor decodes an embedded
 * serialized descriptor and hands it to the protocol buffers library together with the descriptors
 * of two other schema holders. The library calls back into a delegate, which stores the resulting
 * file descriptor and then pairs each message type's descriptor with a table of property
 * accessors. The message classes read these shared static fields later, so nothing here is usable
 * until the static constructor has finished.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.ProtocolBuffers;
using pbc = global::Google.ProtocolBuffers.Collections;
using pbd = global::Google.ProtocolBuffers.Descriptors;
using scg = global::System.Collections.Generic;
namespace PelvaVio.Client.Communications.Proto.Generated {
  
  /// <summary>Holder for reflection information generated from Transfer.proto</summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ProtoGen", "2.4.1.473")]
  public static class Transfer {
    #region Static variables
    /// <summary>
    /// Descriptor and accessor-table pairs, one pair per message type, all written only by the
    /// assigner delegate in the static constructor and read afterwards by the message classes.
    /// </summary>
    internal static pbd::MessageDescriptor internal__static_PelvaVio_Client_ProtoBuffers_TransferRequest__Descriptor;
    internal static pb::FieldAccess.FieldAccessorTable<global::PelvaVio.Client.Communications.Proto.TransferRequest, global::PelvaVio.Client.Communications.Proto.TransferRequest.Builder> internal__static_PelvaVio_Client_ProtoBuffers_TransferRequest__FieldAccessorTable;
    internal static pbd::MessageDescriptor internal__static_PelvaVio_Client_ProtoBuffers_TransferResponse__Descriptor;
    internal static pb::FieldAccess.FieldAccessorTable<global::PelvaVio.Client.Communications.Proto.TransferResponse, global::PelvaVio.Client.Communications.Proto.TransferResponse.Builder> internal__static_PelvaVio_Client_ProtoBuffers_TransferResponse__FieldAccessorTable;
    internal static pbd::MessageDescriptor internal__static_PelvaVio_Client_ProtoBuffers_TransferBytesRequest__Descriptor;
    internal static pb::FieldAccess.FieldAccessorTable<global::PelvaVio.Client.Communications.Proto.TransferBytesRequest, global::PelvaVio.Client.Communications.Proto.TransferBytesRequest.Builder> internal__static_PelvaVio_Client_ProtoBuffers_TransferBytesRequest__FieldAccessorTable;
    internal static pbd::MessageDescriptor internal__static_PelvaVio_Client_ProtoBuffers_CompleteTransferRequest__Descriptor;
    internal static pb::FieldAccess.FieldAccessorTable<global::PelvaVio.Client.Communications.Proto.CompleteTransferRequest, global::PelvaVio.Client.Communications.Proto.CompleteTransferRequest.Builder> internal__static_PelvaVio_Client_ProtoBuffers_CompleteTransferRequest__FieldAccessorTable;
    internal static pbd::MessageDescriptor internal__static_PelvaVio_Client_ProtoBuffers_CancelTransferRequest__Descriptor;
    internal static pb::FieldAccess.FieldAccessorTable<global::PelvaVio.Client.Communications.Proto.CancelTransferRequest, global::PelvaVio.Client.Communications.Proto.CancelTransferRequest.Builder> internal__static_PelvaVio_Client_ProtoBuffers_CancelTransferRequest__FieldAccessorTable;
    internal static pbd::MessageDescriptor internal__static_PelvaVio_Client_ProtoBuffers_DownloadRequest__Descriptor;
    internal static pb::FieldAccess.FieldAccessorTable<global::PelvaVio.Client.Communications.Proto.DownloadRequest, global::PelvaVio.Client.Communications.Proto.DownloadRequest.Builder> internal__static_PelvaVio_Client_ProtoBuffers_DownloadRequest__FieldAccessorTable;
    internal static pbd::MessageDescriptor internal__static_PelvaVio_Client_ProtoBuffers_DownloadResponse__Descriptor;
    internal static pb::FieldAccess.FieldAccessorTable<global::PelvaVio.Client.Communications.Proto.DownloadResponse, global::PelvaVio.Client.Communications.Proto.DownloadResponse.Builder> internal__static_PelvaVio_Client_ProtoBuffers_DownloadResponse__FieldAccessorTable;
    #endregion

    #region Descriptor
    /// <summary>
    /// The body is empty, so the registry passed in is left unchanged.
    /// </summary>
    public static void RegisterAllExtensions(pb::ExtensionRegistry registry) {
    }
    /// <summary>
    /// Reading this property triggers the static constructor first, because C# runs it before any
    /// static member is accessed; the value is therefore the built file descriptor unless
    /// construction threw.
    /// </summary>
    public static pbd::FileDescriptor Descriptor {
      get { return descriptor; }
    }
    /// <summary>
    /// Assigned only inside the assigner delegate, as the first step of that callback.
    /// </summary>
    private static pbd::FileDescriptor descriptor;
    
    /// <summary>
    /// Runs once before first use, and its order matters: decode the bytes, obtain the dependency
    /// descriptors, then let the library build the file and invoke the assigner.
    /// </summary>
    static Transfer() {
      // The string pieces are concatenated into one text before decoding, since Base64 must be
      // decoded as a whole; FromBase64String throws FormatException if the text is malformed.
      byte[] descriptorData = global::System.Convert.FromBase64String(
          string.Concat(
            "Cg5UcmFuc2Zlci5wcm90bxIaU1ZhdWx0LkNsaWVudC5Qcm90b0J1ZmZlcnMa",
            "EkVudW1lcmF0aW9ucy5wcm90bxoRQ29tbW9uVHlwZXMucHJvdG8i4wEKD1Ry",
            "YW5zZmVyUmVxdWVzdBITCgtkb2N1bWVudF9pZBgBIAMoCRI4CgVmbGFncxgC",
            "IAEoDjIpLlNWYXVsdC5DbGllbnQuUHJvdG9CdWZmZXJzLlRyYW5zZmVyRmxh",
            "Z3MSFwoPb3JpZ2luYWxfbGVuZ3RoGAMgASgDEhkKEWNvbXByZXNzZWRfbGVu",
            "Z3RoGAQgASgDEjYKCG1vZGlmaWVkGAUgASgLMiQuU1ZhdWx0LkNsaWVudC5Q",
            "cm90b0J1ZmZlcnMuRGF0ZVRpbWUSFQoNbWQ1X2NoZWNrX3N1bRgGIAEoCSKD",
            "AQoQVHJhbnNmZXJSZXNwb25zZRITCgt0cmFuc2Zlcl9pZBgBIAIoCRJBCg50",
            "cmFuc2Zlcl9zdGF0ZRgCIAEoDjIpLlNWYXVsdC5DbGllbnQuUHJvdG9CdWZm",
            "ZXJzLlRyYW5zZmVyU3RhdGUSFwoPdHJhbnNmZXJfb2Zmc2V0GAMgASgDImYK",
            "FFRyYW5zZmVyQnl0ZXNSZXF1ZXN0EhMKC3RyYW5zZmVyX2lkGAEgAigJEhcK",
            "D3RyYW5zZmVyX29mZnNldBgCIAEoAxIRCgltZDVfYnl0ZXMYAyABKAkSDQoF",
            "Ynl0ZXMYCCABKAwiLgoXQ29tcGxldGVUcmFuc2ZlclJlcXVlc3QSEwoLdHJh",
            "bnNmZXJfaWQYASACKAkiLAoVQ2FuY2VsVHJhbnNmZXJSZXF1ZXN0EhMKC3Ry",
            "YW5zZmVyX2lkGAEgAigJIuMBCg9Eb3dubG9hZFJlcXVlc3QSEwoLdHJhbnNm",
            "ZXJfaWQYASABKAkSOAoFZmxhZ3MYAiABKA4yKS5TVmF1bHQuQ2xpZW50LlBy",
            "b3RvQnVmZmVycy5UcmFuc2ZlckZsYWdzEhcKD29yaWdpbmFsX2xlbmd0aBgD",
            "IAEoAxIZChFjb21wcmVzc2VkX2xlbmd0aBgEIAEoAxI2Cghtb2RpZmllZBgF",
            "IAEoCzIkLlNWYXVsdC5DbGllbnQuUHJvdG9CdWZmZXJzLkRhdGVUaW1lEhUK",
            "DW1kNV9jaGVja19zdW0YBiABKAkinwEKEERvd25sb2FkUmVzcG9uc2USQQoO",
            "dHJhbnNmZXJfc3RhdGUYASABKA4yKS5TVmF1bHQuQ2xpZW50LlByb3RvQnVm",
            "ZmVycy5UcmFuc2ZlclN0YXRlEjkKBG5leHQYAiABKAsyKy5TVmF1bHQuQ2xp",
            "ZW50LlByb3RvQnVmZmVycy5Eb3dubG9hZFJlcXVlc3QSDQoFYnl0ZXMYAyAB",
            "KAw="));
      // The library invokes this callback with the root descriptor it built from the bytes and the
      // dependencies.
      pbd::FileDescriptor.InternalDescriptorAssigner assigner = delegate(pbd::FileDescriptor root) {
        // Must come first, because every following line reads Descriptor, which returns this
        // field; if it were still null, MessageTypes would throw.
        descriptor = root;
        // MessageTypes is indexed in the order the messages appear in the schema, so index 0 here
        // must be the TransferRequest message, and so on through index 6.
        internal__static_PelvaVio_Client_ProtoBuffers_TransferRequest__Descriptor = Descriptor.MessageTypes[0];
        // The name array lists the C# property names in the same order as the descriptor's fields;
        // here six names correspond to the six fields of TransferRequest.
        internal__static_PelvaVio_Client_ProtoBuffers_TransferRequest__FieldAccessorTable =
            new pb::FieldAccess.FieldAccessorTable<global::PelvaVio.Client.Communications.Proto.TransferRequest, global::PelvaVio.Client.Communications.Proto.TransferRequest.Builder>(internal__static_PelvaVio_Client_ProtoBuffers_TransferRequest__Descriptor,
                new string[] { "DocumentId", "Flags", "OriginalLength", "CompressedLength", "Modified", "Md5CheckSum", });
        // TransferResponse takes the second message slot and three property names.
        internal__static_PelvaVio_Client_ProtoBuffers_TransferResponse__Descriptor = Descriptor.MessageTypes[1];
        internal__static_PelvaVio_Client_ProtoBuffers_TransferResponse__FieldAccessorTable =
            new pb::FieldAccess.FieldAccessorTable<global::PelvaVio.Client.Communications.Proto.TransferResponse, global::PelvaVio.Client.Communications.Proto.TransferResponse.Builder>(internal__static_PelvaVio_Client_ProtoBuffers_TransferResponse__Descriptor,
                new string[] { "TransferId", "TransferState", "TransferOffset", });
        // TransferBytesRequest, index 2, has four fields in its accessor table, one of them named
        // Bytes.
        internal__static_PelvaVio_Client_ProtoBuffers_TransferBytesRequest__Descriptor = Descriptor.MessageTypes[2];
        internal__static_PelvaVio_Client_ProtoBuffers_TransferBytesRequest__FieldAccessorTable =
            new pb::FieldAccess.FieldAccessorTable<global::PelvaVio.Client.Communications.Proto.TransferBytesRequest, global::PelvaVio.Client.Communications.Proto.TransferBytesRequest.Builder>(internal__static_PelvaVio_Client_ProtoBuffers_TransferBytesRequest__Descriptor,
                new string[] { "TransferId", "TransferOffset", "Md5Bytes", "Bytes", });
        // CompleteTransferRequest and the next message each carry only a TransferId field, yet
        // each keeps its own descriptor and table at its own index.
        internal__static_PelvaVio_Client_ProtoBuffers_CompleteTransferRequest__Descriptor = Descriptor.MessageTypes[3];
        internal__static_PelvaVio_Client_ProtoBuffers_CompleteTransferRequest__FieldAccessorTable =
            new pb::FieldAccess.FieldAccessorTable<global::PelvaVio.Client.Communications.Proto.CompleteTransferRequest, global::PelvaVio.Client.Communications.Proto.CompleteTransferRequest.Builder>(internal__static_PelvaVio_Client_ProtoBuffers_CompleteTransferRequest__Descriptor,
                new string[] { "TransferId", });
        // CancelTransferRequest, index 4, has the same single-field shape as the previous message.
        internal__static_PelvaVio_Client_ProtoBuffers_CancelTransferRequest__Descriptor = Descriptor.MessageTypes[4];
        internal__static_PelvaVio_Client_ProtoBuffers_CancelTransferRequest__FieldAccessorTable =
            new pb::FieldAccess.FieldAccessorTable<global::PelvaVio.Client.Communications.Proto.CancelTransferRequest, global::PelvaVio.Client.Communications.Proto.CancelTransferRequest.Builder>(internal__static_PelvaVio_Client_ProtoBuffers_CancelTransferRequest__Descriptor,
                new string[] { "TransferId", });
        // DownloadRequest lists the same six names as TransferRequest except that its first field
        // is TransferId instead of DocumentId.
        internal__static_PelvaVio_Client_ProtoBuffers_DownloadRequest__Descriptor = Descriptor.MessageTypes[5];
        internal__static_PelvaVio_Client_ProtoBuffers_DownloadRequest__FieldAccessorTable =
            new pb::FieldAccess.FieldAccessorTable<global::PelvaVio.Client.Communications.Proto.DownloadRequest, global::PelvaVio.Client.Communications.Proto.DownloadRequest.Builder>(internal__static_PelvaVio_Client_ProtoBuffers_DownloadRequest__Descriptor,
                new string[] { "TransferId", "Flags", "OriginalLength", "CompressedLength", "Modified", "Md5CheckSum", });
        // DownloadResponse, the last slot at index 6, has three accessors: TransferState, Next and
        // Bytes.
        internal__static_PelvaVio_Client_ProtoBuffers_DownloadResponse__Descriptor = Descriptor.MessageTypes[6];
        internal__static_PelvaVio_Client_ProtoBuffers_DownloadResponse__FieldAccessorTable =
            new pb::FieldAccess.FieldAccessorTable<global::PelvaVio.Client.Communications.Proto.DownloadResponse, global::PelvaVio.Client.Communications.Proto.DownloadResponse.Builder>(internal__static_PelvaVio_Client_ProtoBuffers_DownloadResponse__Descriptor,
                new string[] { "TransferState", "Next", "Bytes", });
        // Returning null tells the library that no extension registry is supplied, so the
        // descriptor built from the bytes is used as is.
        return null;
      };
      // Reading the Descriptor property of each dependency runs that holder's static constructor
      // first, so both dependency files exist before this file's type references are resolved
      // against them.
      pbd::FileDescriptor.InternalBuildGeneratedFileFrom(descriptorData,
          new pbd::FileDescriptor[] {
            global::PelvaVio.Client.Communications.Proto.Generated.Enumerations.Descriptor, global::PelvaVio.Client.Communications.Proto.Generated.CommonTypes.Descriptor, 
          }, assigner);
    }
    #endregion
  }
}

#endregion Designer generated code
