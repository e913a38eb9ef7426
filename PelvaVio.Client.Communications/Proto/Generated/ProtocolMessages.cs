// Rebuilt for this project in the generated style of ProtoGen 2.4.1 (protobuf-csharp-port): holder and messages of the RPC service file (the messages IBelnoRenServices names that no
// embedded descriptor describes; fields are those the callers use).
#pragma warning disable 1591, 0612, 3021
using pb = global::Google.ProtocolBuffers;
using pbc = global::Google.ProtocolBuffers.Collections;
using pbd = global::Google.ProtocolBuffers.Descriptors;
using scg = global::System.Collections.Generic;
namespace PelvaVio.Client.Communications.Proto.Generated {
  public static partial class Protocol {
    /// <summary>
    /// Each message type in this file gets a pair of static slots here: its descriptor and its
    /// reflection accessor table. They stay null until the static constructor below runs its
    /// assigner callback. Message classes read them only through their Descriptor and
    /// InternalFieldAccessors properties. Each message's own static constructor first touches
    /// Protocol.Descriptor, so the slots are filled before any of those reads.
    /// </summary>
    internal static pbd::MessageDescriptor internal__static_PelvaVio_Client_ProtoBuffers_RegisterSdkClient__Descriptor;
    internal static pb::FieldAccess.FieldAccessorTable<global::PelvaVio.Client.Communications.Proto.RegisterSdkClient, global::PelvaVio.Client.Communications.Proto.RegisterSdkClient.Builder> internal__static_PelvaVio_Client_ProtoBuffers_RegisterSdkClient__FieldAccessorTable;
    internal static pbd::MessageDescriptor internal__static_PelvaVio_Client_ProtoBuffers_NetworkStatusRequest__Descriptor;
    internal static pb::FieldAccess.FieldAccessorTable<global::PelvaVio.Client.Communications.Proto.NetworkStatusRequest, global::PelvaVio.Client.Communications.Proto.NetworkStatusRequest.Builder> internal__static_PelvaVio_Client_ProtoBuffers_NetworkStatusRequest__FieldAccessorTable;
    internal static pbd::MessageDescriptor internal__static_PelvaVio_Client_ProtoBuffers_NetworkStatusReply__Descriptor;
    internal static pb::FieldAccess.FieldAccessorTable<global::PelvaVio.Client.Communications.Proto.NetworkStatusReply, global::PelvaVio.Client.Communications.Proto.NetworkStatusReply.Builder> internal__static_PelvaVio_Client_ProtoBuffers_NetworkStatusReply__FieldAccessorTable;
    internal static pbd::MessageDescriptor internal__static_PelvaVio_Client_ProtoBuffers_LogonToken__Descriptor;
    internal static pb::FieldAccess.FieldAccessorTable<global::PelvaVio.Client.Communications.Proto.LogonToken, global::PelvaVio.Client.Communications.Proto.LogonToken.Builder> internal__static_PelvaVio_Client_ProtoBuffers_LogonToken__FieldAccessorTable;
    internal static pbd::MessageDescriptor internal__static_PelvaVio_Client_ProtoBuffers_ServerInfoRequest__Descriptor;
    internal static pb::FieldAccess.FieldAccessorTable<global::PelvaVio.Client.Communications.Proto.ServerInfoRequest, global::PelvaVio.Client.Communications.Proto.ServerInfoRequest.Builder> internal__static_PelvaVio_Client_ProtoBuffers_ServerInfoRequest__FieldAccessorTable;
    internal static pbd::MessageDescriptor internal__static_PelvaVio_Client_ProtoBuffers_ServerInfoReply__Descriptor;
    internal static pb::FieldAccess.FieldAccessorTable<global::PelvaVio.Client.Communications.Proto.ServerInfoReply, global::PelvaVio.Client.Communications.Proto.ServerInfoReply.Builder> internal__static_PelvaVio_Client_ProtoBuffers_ServerInfoReply__FieldAccessorTable;
    internal static pbd::MessageDescriptor internal__static_PelvaVio_Client_ProtoBuffers_UserInfo__Descriptor;
    internal static pb::FieldAccess.FieldAccessorTable<global::PelvaVio.Client.Communications.Proto.UserInfo, global::PelvaVio.Client.Communications.Proto.UserInfo.Builder> internal__static_PelvaVio_Client_ProtoBuffers_UserInfo__FieldAccessorTable;
    internal static pbd::MessageDescriptor internal__static_PelvaVio_Client_ProtoBuffers_ResumeTransferRequest__Descriptor;
    internal static pb::FieldAccess.FieldAccessorTable<global::PelvaVio.Client.Communications.Proto.ResumeTransferRequest, global::PelvaVio.Client.Communications.Proto.ResumeTransferRequest.Builder> internal__static_PelvaVio_Client_ProtoBuffers_ResumeTransferRequest__FieldAccessorTable;
    internal static pbd::MessageDescriptor internal__static_PelvaVio_Client_ProtoBuffers_Void__Descriptor;
    internal static pb::FieldAccess.FieldAccessorTable<global::PelvaVio.Client.Communications.Proto.Void, global::PelvaVio.Client.Communications.Proto.Void.Builder> internal__static_PelvaVio_Client_ProtoBuffers_Void__FieldAccessorTable;
    internal static pbd::MessageDescriptor internal__static_PelvaVio_Client_ProtoBuffers_BrowserRequest__Descriptor;
    internal static pb::FieldAccess.FieldAccessorTable<global::PelvaVio.Client.Communications.Proto.BrowserRequest, global::PelvaVio.Client.Communications.Proto.BrowserRequest.Builder> internal__static_PelvaVio_Client_ProtoBuffers_BrowserRequest__FieldAccessorTable;
    internal static pbd::MessageDescriptor internal__static_PelvaVio_Client_ProtoBuffers_BrowserInfoReply__Descriptor;
    internal static pb::FieldAccess.FieldAccessorTable<global::PelvaVio.Client.Communications.Proto.BrowserInfoReply, global::PelvaVio.Client.Communications.Proto.BrowserInfoReply.Builder> internal__static_PelvaVio_Client_ProtoBuffers_BrowserInfoReply__FieldAccessorTable;
    internal static pbd::MessageDescriptor internal__static_PelvaVio_Client_ProtoBuffers_DocumentInfo__Descriptor;
    internal static pb::FieldAccess.FieldAccessorTable<global::PelvaVio.Client.Communications.Proto.DocumentInfo, global::PelvaVio.Client.Communications.Proto.DocumentInfo.Builder> internal__static_PelvaVio_Client_ProtoBuffers_DocumentInfo__FieldAccessorTable;
    internal static pbd::MessageDescriptor internal__static_PelvaVio_Client_ProtoBuffers_CreateDocumentsRequest__Descriptor;
    internal static pb::FieldAccess.FieldAccessorTable<global::PelvaVio.Client.Communications.Proto.CreateDocumentsRequest, global::PelvaVio.Client.Communications.Proto.CreateDocumentsRequest.Builder> internal__static_PelvaVio_Client_ProtoBuffers_CreateDocumentsRequest__FieldAccessorTable;
    internal static pbd::MessageDescriptor internal__static_PelvaVio_Client_ProtoBuffers_UpdateDocumentsRequest__Descriptor;
    internal static pb::FieldAccess.FieldAccessorTable<global::PelvaVio.Client.Communications.Proto.UpdateDocumentsRequest, global::PelvaVio.Client.Communications.Proto.UpdateDocumentsRequest.Builder> internal__static_PelvaVio_Client_ProtoBuffers_UpdateDocumentsRequest__FieldAccessorTable;
    internal static pbd::MessageDescriptor internal__static_PelvaVio_Client_ProtoBuffers_DeleteDocumentsRequest__Descriptor;
    internal static pb::FieldAccess.FieldAccessorTable<global::PelvaVio.Client.Communications.Proto.DeleteDocumentsRequest, global::PelvaVio.Client.Communications.Proto.DeleteDocumentsRequest.Builder> internal__static_PelvaVio_Client_ProtoBuffers_DeleteDocumentsRequest__FieldAccessorTable;
    internal static pbd::MessageDescriptor internal__static_PelvaVio_Client_ProtoBuffers_DocumentListRequest__Descriptor;
    internal static pb::FieldAccess.FieldAccessorTable<global::PelvaVio.Client.Communications.Proto.DocumentListRequest, global::PelvaVio.Client.Communications.Proto.DocumentListRequest.Builder> internal__static_PelvaVio_Client_ProtoBuffers_DocumentListRequest__FieldAccessorTable;
    internal static pbd::MessageDescriptor internal__static_PelvaVio_Client_ProtoBuffers_DocumentInfosReply__Descriptor;
    internal static pb::FieldAccess.FieldAccessorTable<global::PelvaVio.Client.Communications.Proto.DocumentInfosReply, global::PelvaVio.Client.Communications.Proto.DocumentInfosReply.Builder> internal__static_PelvaVio_Client_ProtoBuffers_DocumentInfosReply__FieldAccessorTable;
    internal static pbd::MessageDescriptor internal__static_PelvaVio_Client_ProtoBuffers_LocationRequest__Descriptor;
    internal static pb::FieldAccess.FieldAccessorTable<global::PelvaVio.Client.Communications.Proto.LocationRequest, global::PelvaVio.Client.Communications.Proto.LocationRequest.Builder> internal__static_PelvaVio_Client_ProtoBuffers_LocationRequest__FieldAccessorTable;
    internal static pbd::MessageDescriptor internal__static_PelvaVio_Client_ProtoBuffers_LocationSummaryResponse__Descriptor;
    internal static pb::FieldAccess.FieldAccessorTable<global::PelvaVio.Client.Communications.Proto.LocationSummaryResponse, global::PelvaVio.Client.Communications.Proto.LocationSummaryResponse.Builder> internal__static_PelvaVio_Client_ProtoBuffers_LocationSummaryResponse__FieldAccessorTable;
    internal static pbd::MessageDescriptor internal__static_PelvaVio_Client_ProtoBuffers_ChangeLocationRequest__Descriptor;
    internal static pb::FieldAccess.FieldAccessorTable<global::PelvaVio.Client.Communications.Proto.ChangeLocationRequest, global::PelvaVio.Client.Communications.Proto.ChangeLocationRequest.Builder> internal__static_PelvaVio_Client_ProtoBuffers_ChangeLocationRequest__FieldAccessorTable;
    internal static pbd::MessageDescriptor internal__static_PelvaVio_Client_ProtoBuffers_UpdateLocationNotesRequest__Descriptor;
    internal static pb::FieldAccess.FieldAccessorTable<global::PelvaVio.Client.Communications.Proto.UpdateLocationNotesRequest, global::PelvaVio.Client.Communications.Proto.UpdateLocationNotesRequest.Builder> internal__static_PelvaVio_Client_ProtoBuffers_UpdateLocationNotesRequest__FieldAccessorTable;
    /// <summary>
    /// Public entry to the finished file descriptor. Reading it is what forces the static
    /// constructor of Protocol to run. That is why every message class's static constructor reads
    /// this property and throws the result away.
    /// </summary>
    public static pbd::FileDescriptor Descriptor { get { return descriptor; } }
    /// <summary>
    /// Assigned inside the assigner callback, not from a return value. It therefore holds the root
    /// object the library passes in once references to the imported file have been resolved.
    /// </summary>
    private static pbd::FileDescriptor descriptor;
    /// <summary>
    /// Runs once, on first use of Protocol, and does all descriptor setup for the file in three
    /// steps. It decodes the embedded descriptor bytes, lets the library build a FileDescriptor
    /// linked against the imported LocationInfo file, then uses the assigner callback to copy out
    /// each message descriptor and build its accessor table. Nothing else in this file writes the
    /// static slots above.
    /// </summary>
    static Protocol() {
      // Base64 text, decoded into the serialized description of the file that
      // InternalBuildGeneratedFileFrom parses below. The order of messages inside it decides which
      // MessageTypes index each slot in the assigner must read, so those indices have to be kept
      // in step with this data.
      byte[] descriptorData = global::System.Convert.FromBase64String("Cg5Qcm90b2NvbC5wcm90bxIaU1ZhdWx0LkNsaWVudC5Qcm90b0J1ZmZlcnMaEkxvY2F0aW9uSW5mby5wcm90byImChFSZWdpc3RlclNka0NsaWVudBIRCgljbGllbnRfaWQYASABKAkidwoUTmV0d29ya1N0YXR1c1JlcXVlc3QSFwoPcmVxdWVzdF9zaWduX2luGAEgASgIEhgKEHdhaXRfZm9yX3NpZ25faW4YAiABKAgSEAoIc2lnbl9vZmYYAyABKAgSGgoSaW52YWxpZGF0ZV9zZXNzaW9uGAQgASgIIogBChJOZXR3b3JrU3RhdHVzUmVwbHkSHAoUaXNfbmV0d29ya19hdmFpbGFibGUYASABKAgSHAoUaXNfc2VydmljZV9hdmFpbGFibGUYAiABKAgSGwoTaXNfc2VydmljZV9yZWFkb25seRgDIAEoCBIZChFpc191c2VyX3NpZ25lZF9pbhgEIAEoBSJBCgpMb2dvblRva2VuEg0KBWVtYWlsGAEgASgJEg0KBXRva2VuGAIgASgJEhUKDWRvbWFpbl9wcmVmaXgYAyABKAkiEwoRU2VydmVySW5mb1JlcXVlc3QinAEKD1NlcnZlckluZm9SZXBseRIVCg1tYXhfZmlsZV9zaXplGAEgASgDEiEKGXJlY29tbWVuZGVkX2ZpbGVfY2h1bmtpbmcYAiABKAUSFgoOc2VydmVyX3ZlcnNpb24YAyABKAkSNwoJdXNlcl9pbmZvGAQgASgLMiQuU1ZhdWx0LkNsaWVudC5Qcm90b0J1ZmZlcnMuVXNlckluZm8iQAoIVXNlckluZm8SDwoHdXNlcl9pZBgBIAEoCRINCgVlbWFpbBgCIAEoCRIUCgxkaXNwbGF5X25hbWUYAyABKAkiOgoVUmVzdW1lVHJhbnNmZXJSZXF1ZXN0EhEKCXVwbG9hZF9pZBgBIAEoCRIOCgZzaWxlbnQYAiABKAgiBgoEVm9pZCIjCg5Ccm93c2VyUmVxdWVzdBIRCglwYXJlbnRfaWQYASABKAkikAEKEEJyb3dzZXJJbmZvUmVwbHkSPQoIbG9jYXRpb24YASABKAsyKy5TVmF1bHQuQ2xpZW50LlByb3RvQnVmZmVycy5Db250ZW50TG9jYXRpb24SPQoIY2hpbGRyZW4YAiADKAsyKy5TVmF1bHQuQ2xpZW50LlByb3RvQnVmZmVycy5Db250ZW50TG9jYXRpb24ikQEKDERvY3VtZW50SW5mbxIKCgJpZBgBIAEoCRITCgtsb2NhdGlvbl9pZBgCIAEoCRIMCgRuYW1lGAMgASgJEhMKC2Rlc2NyaXB0aW9uGAQgASgJEhYKDmZpbGVfZXh0ZW5zaW9uGAUgASgJEg4KBmxlbmd0aBgGIAEoAxIVCg1tZDVfY2hlY2tfc3VtGAcgASgJImoKFkNyZWF0ZURvY3VtZW50c1JlcXVlc3QSEwoLbG9jYXRpb25faWQYASABKAkSOwoJZG9jdW1lbnRzGAIgAygLMiguU1ZhdWx0LkNsaWVudC5Qcm90b0J1ZmZlcnMuRG9jdW1lbnRJbmZvIlUKFlVwZGF0ZURvY3VtZW50c1JlcXVlc3QSOwoJZG9jdW1lbnRzGAEgAygLMiguU1ZhdWx0LkNsaWVudC5Qcm90b0J1ZmZlcnMuRG9jdW1lbnRJbmZvIi0KFkRlbGV0ZURvY3VtZW50c1JlcXVlc3QSEwoLZG9jdW1lbnRfaWQYASADKAkiKgoTRG9jdW1lbnRMaXN0UmVxdWVzdBITCgtsb2NhdGlvbl9pZBgBIAEoCSJRChJEb2N1bWVudEluZm9zUmVwbHkSOwoJZG9jdW1lbnRzGAEgAygLMiguU1ZhdWx0LkNsaWVudC5Qcm90b0J1ZmZlcnMuRG9jdW1lbnRJbmZvIiYKD0xvY2F0aW9uUmVxdWVzdBITCgtsb2NhdGlvbl9pZBgBIAEoCSKsAQoXTG9jYXRpb25TdW1tYXJ5UmVzcG9uc2USPQoIbG9jYXRpb24YASABKAsyKy5TVmF1bHQuQ2xpZW50LlByb3RvQnVmZmVycy5Db250ZW50TG9jYXRpb24SFgoOZG9jdW1lbnRfY291bnQYAiABKAUSEwoLbm90ZV91cmdlbnQYAyABKAgSEgoKbm90ZV90aXRsZRgEIAEoCRIRCglub3RlX2JvZHkYBSABKAkiTQoVQ2hhbmdlTG9jYXRpb25SZXF1ZXN0EhMKC2xvY2F0aW9uX2lkGAEgASgJEgwKBG5hbWUYAiABKAkSEQoJcGFyZW50X2lkGAMgASgJIl4KGlVwZGF0ZUxvY2F0aW9uTm90ZXNSZXF1ZXN0EhMKC2xvY2F0aW9uX2lkGAEgASgJEg4KBnVyZ2VudBgCIAEoCBINCgV0aXRsZRgDIAEoCRIMCgRib2R5GAQgASgJ");
      // The library calls this back with the finished root descriptor. It fills all static slots
      // in one pass. MessageTypes index n must be the n-th message in the descriptor data, from
      // RegisterSdkClient at 0 up to UpdateLocationNotesRequest at 20; a shifted index would give
      // a message the wrong descriptor and a mismatched accessor table.
      pbd::FileDescriptor.InternalDescriptorAssigner assigner = delegate(pbd::FileDescriptor root) {
        // Stored first because every line after it reads Descriptor.MessageTypes, and that
        // property returns this very field. With this line moved later, those reads would find the
        // field still null.
        descriptor = root;
        internal__static_PelvaVio_Client_ProtoBuffers_RegisterSdkClient__Descriptor = Descriptor.MessageTypes[0];
        // The string array lists C# property names, not wire names. The accessor table uses them
        // to find the matching members, such as ClientId and HasClientId, on the message and its
        // Builder by reflection. Renaming a property without updating its string here breaks
        // reflective access to that field.
        internal__static_PelvaVio_Client_ProtoBuffers_RegisterSdkClient__FieldAccessorTable = new pb::FieldAccess.FieldAccessorTable<global::PelvaVio.Client.Communications.Proto.RegisterSdkClient, global::PelvaVio.Client.Communications.Proto.RegisterSdkClient.Builder>(internal__static_PelvaVio_Client_ProtoBuffers_RegisterSdkClient__Descriptor, new string[] { "ClientId" });
        internal__static_PelvaVio_Client_ProtoBuffers_NetworkStatusRequest__Descriptor = Descriptor.MessageTypes[1];
        // The names are listed in field-number order, 1 to 4, the order of the fields in the
        // descriptor. This differs from the alphabetically sorted wire-name array that the message
        // class keeps for its by-name lookup while parsing.
        internal__static_PelvaVio_Client_ProtoBuffers_NetworkStatusRequest__FieldAccessorTable = new pb::FieldAccess.FieldAccessorTable<global::PelvaVio.Client.Communications.Proto.NetworkStatusRequest, global::PelvaVio.Client.Communications.Proto.NetworkStatusRequest.Builder>(internal__static_PelvaVio_Client_ProtoBuffers_NetworkStatusRequest__Descriptor, new string[] { "RequestSignIn", "WaitForSignIn", "SignOff", "InvalidateSession" });
        internal__static_PelvaVio_Client_ProtoBuffers_NetworkStatusReply__Descriptor = Descriptor.MessageTypes[2];
        // Same pattern for the status reply: four property names following field numbers 1 to 4.
        // The last one names an int32 field, so its accessor deals in an int rather than a bool
        // like the first three.
        internal__static_PelvaVio_Client_ProtoBuffers_NetworkStatusReply__FieldAccessorTable = new pb::FieldAccess.FieldAccessorTable<global::PelvaVio.Client.Communications.Proto.NetworkStatusReply, global::PelvaVio.Client.Communications.Proto.NetworkStatusReply.Builder>(internal__static_PelvaVio_Client_ProtoBuffers_NetworkStatusReply__Descriptor, new string[] { "IsNetworkAvailable", "IsServiceAvailable", "IsServiceReadonly", "IsUserSignedIn" });
        internal__static_PelvaVio_Client_ProtoBuffers_LogonToken__Descriptor = Descriptor.MessageTypes[3];
        // Three string properties, in field order Email, Token, DomainPrefix. Each must stay
        // spelled exactly as on LogonToken and its Builder for reflective access to find it.
        internal__static_PelvaVio_Client_ProtoBuffers_LogonToken__FieldAccessorTable = new pb::FieldAccess.FieldAccessorTable<global::PelvaVio.Client.Communications.Proto.LogonToken, global::PelvaVio.Client.Communications.Proto.LogonToken.Builder>(internal__static_PelvaVio_Client_ProtoBuffers_LogonToken__Descriptor, new string[] { "Email", "Token", "DomainPrefix" });
        internal__static_PelvaVio_Client_ProtoBuffers_ServerInfoRequest__Descriptor = Descriptor.MessageTypes[4];
        // An empty name array is valid here: the message declares no fields, so the accessor table
        // has nothing to map. Any field met while parsing this type is kept as unknown.
        internal__static_PelvaVio_Client_ProtoBuffers_ServerInfoRequest__FieldAccessorTable = new pb::FieldAccess.FieldAccessorTable<global::PelvaVio.Client.Communications.Proto.ServerInfoRequest, global::PelvaVio.Client.Communications.Proto.ServerInfoRequest.Builder>(internal__static_PelvaVio_Client_ProtoBuffers_ServerInfoRequest__Descriptor, new string[] {  });
        internal__static_PelvaVio_Client_ProtoBuffers_ServerInfoReply__Descriptor = Descriptor.MessageTypes[5];
        // UserInfo here names field 4 of ServerInfoReply, a message-typed field whose own
        // descriptor sits at index 6, two lines below. The other three names are an int64, an
        // int32 and a string, in field order.
        internal__static_PelvaVio_Client_ProtoBuffers_ServerInfoReply__FieldAccessorTable = new pb::FieldAccess.FieldAccessorTable<global::PelvaVio.Client.Communications.Proto.ServerInfoReply, global::PelvaVio.Client.Communications.Proto.ServerInfoReply.Builder>(internal__static_PelvaVio_Client_ProtoBuffers_ServerInfoReply__Descriptor, new string[] { "MaxFileSize", "RecommendedFileChunking", "ServerVersion", "UserInfo" });
        internal__static_PelvaVio_Client_ProtoBuffers_UserInfo__Descriptor = Descriptor.MessageTypes[6];
        // Index 6 holds the nested user record carried inside ServerInfoReply. Its three string
        // properties are listed in field order 1 to 3.
        internal__static_PelvaVio_Client_ProtoBuffers_UserInfo__FieldAccessorTable = new pb::FieldAccess.FieldAccessorTable<global::PelvaVio.Client.Communications.Proto.UserInfo, global::PelvaVio.Client.Communications.Proto.UserInfo.Builder>(internal__static_PelvaVio_Client_ProtoBuffers_UserInfo__Descriptor, new string[] { "UserId", "Email", "DisplayName" });
        internal__static_PelvaVio_Client_ProtoBuffers_ResumeTransferRequest__Descriptor = Descriptor.MessageTypes[7];
        // Two properties in field order: a string at field 1 and a bool at field 2.
        internal__static_PelvaVio_Client_ProtoBuffers_ResumeTransferRequest__FieldAccessorTable = new pb::FieldAccess.FieldAccessorTable<global::PelvaVio.Client.Communications.Proto.ResumeTransferRequest, global::PelvaVio.Client.Communications.Proto.ResumeTransferRequest.Builder>(internal__static_PelvaVio_Client_ProtoBuffers_ResumeTransferRequest__Descriptor, new string[] { "UploadId", "Silent" });
        internal__static_PelvaVio_Client_ProtoBuffers_Void__Descriptor = Descriptor.MessageTypes[8];
        // The second message with no fields. Like ServerInfoRequest, its accessor table is built
        // from an empty array.
        internal__static_PelvaVio_Client_ProtoBuffers_Void__FieldAccessorTable = new pb::FieldAccess.FieldAccessorTable<global::PelvaVio.Client.Communications.Proto.Void, global::PelvaVio.Client.Communications.Proto.Void.Builder>(internal__static_PelvaVio_Client_ProtoBuffers_Void__Descriptor, new string[] {  });
        internal__static_PelvaVio_Client_ProtoBuffers_BrowserRequest__Descriptor = Descriptor.MessageTypes[9];
        internal__static_PelvaVio_Client_ProtoBuffers_BrowserRequest__FieldAccessorTable = new pb::FieldAccess.FieldAccessorTable<global::PelvaVio.Client.Communications.Proto.BrowserRequest, global::PelvaVio.Client.Communications.Proto.BrowserRequest.Builder>(internal__static_PelvaVio_Client_ProtoBuffers_BrowserRequest__Descriptor, new string[] { "ParentId" });
        internal__static_PelvaVio_Client_ProtoBuffers_BrowserInfoReply__Descriptor = Descriptor.MessageTypes[10];
        // Both properties are typed with ContentLocation, a message from the imported LocationInfo
        // file rather than from this one. Children is the repeated field, so its accessor works on
        // a list instead of a single value.
        internal__static_PelvaVio_Client_ProtoBuffers_BrowserInfoReply__FieldAccessorTable = new pb::FieldAccess.FieldAccessorTable<global::PelvaVio.Client.Communications.Proto.BrowserInfoReply, global::PelvaVio.Client.Communications.Proto.BrowserInfoReply.Builder>(internal__static_PelvaVio_Client_ProtoBuffers_BrowserInfoReply__Descriptor, new string[] { "Location", "Children" });
        internal__static_PelvaVio_Client_ProtoBuffers_DocumentInfo__Descriptor = Descriptor.MessageTypes[11];
        // Seven properties in field order 1 to 7. Length is the only int64 field; the other six
        // are strings.
        internal__static_PelvaVio_Client_ProtoBuffers_DocumentInfo__FieldAccessorTable = new pb::FieldAccess.FieldAccessorTable<global::PelvaVio.Client.Communications.Proto.DocumentInfo, global::PelvaVio.Client.Communications.Proto.DocumentInfo.Builder>(internal__static_PelvaVio_Client_ProtoBuffers_DocumentInfo__Descriptor, new string[] { "Id", "LocationId", "Name", "Description", "FileExtension", "Length", "Md5CheckSum" });
        internal__static_PelvaVio_Client_ProtoBuffers_CreateDocumentsRequest__Descriptor = Descriptor.MessageTypes[12];
        // Location id is a single string, field 1; Documents is a repeated DocumentInfo list,
        // field 2.
        internal__static_PelvaVio_Client_ProtoBuffers_CreateDocumentsRequest__FieldAccessorTable = new pb::FieldAccess.FieldAccessorTable<global::PelvaVio.Client.Communications.Proto.CreateDocumentsRequest, global::PelvaVio.Client.Communications.Proto.CreateDocumentsRequest.Builder>(internal__static_PelvaVio_Client_ProtoBuffers_CreateDocumentsRequest__Descriptor, new string[] { "LocationId", "Documents" });
        internal__static_PelvaVio_Client_ProtoBuffers_UpdateDocumentsRequest__Descriptor = Descriptor.MessageTypes[13];
        internal__static_PelvaVio_Client_ProtoBuffers_UpdateDocumentsRequest__FieldAccessorTable = new pb::FieldAccess.FieldAccessorTable<global::PelvaVio.Client.Communications.Proto.UpdateDocumentsRequest, global::PelvaVio.Client.Communications.Proto.UpdateDocumentsRequest.Builder>(internal__static_PelvaVio_Client_ProtoBuffers_UpdateDocumentsRequest__Descriptor, new string[] { "Documents" });
        internal__static_PelvaVio_Client_ProtoBuffers_DeleteDocumentsRequest__Descriptor = Descriptor.MessageTypes[14];
        // DocumentId names a repeated string field. It is the only repeated field of a non-message
        // type in this file.
        internal__static_PelvaVio_Client_ProtoBuffers_DeleteDocumentsRequest__FieldAccessorTable = new pb::FieldAccess.FieldAccessorTable<global::PelvaVio.Client.Communications.Proto.DeleteDocumentsRequest, global::PelvaVio.Client.Communications.Proto.DeleteDocumentsRequest.Builder>(internal__static_PelvaVio_Client_ProtoBuffers_DeleteDocumentsRequest__Descriptor, new string[] { "DocumentId" });
        internal__static_PelvaVio_Client_ProtoBuffers_DocumentListRequest__Descriptor = Descriptor.MessageTypes[15];
        internal__static_PelvaVio_Client_ProtoBuffers_DocumentListRequest__FieldAccessorTable = new pb::FieldAccess.FieldAccessorTable<global::PelvaVio.Client.Communications.Proto.DocumentListRequest, global::PelvaVio.Client.Communications.Proto.DocumentListRequest.Builder>(internal__static_PelvaVio_Client_ProtoBuffers_DocumentListRequest__Descriptor, new string[] { "LocationId" });
        internal__static_PelvaVio_Client_ProtoBuffers_DocumentInfosReply__Descriptor = Descriptor.MessageTypes[16];
        internal__static_PelvaVio_Client_ProtoBuffers_DocumentInfosReply__FieldAccessorTable = new pb::FieldAccess.FieldAccessorTable<global::PelvaVio.Client.Communications.Proto.DocumentInfosReply, global::PelvaVio.Client.Communications.Proto.DocumentInfosReply.Builder>(internal__static_PelvaVio_Client_ProtoBuffers_DocumentInfosReply__Descriptor, new string[] { "Documents" });
        internal__static_PelvaVio_Client_ProtoBuffers_LocationRequest__Descriptor = Descriptor.MessageTypes[17];
        internal__static_PelvaVio_Client_ProtoBuffers_LocationRequest__FieldAccessorTable = new pb::FieldAccess.FieldAccessorTable<global::PelvaVio.Client.Communications.Proto.LocationRequest, global::PelvaVio.Client.Communications.Proto.LocationRequest.Builder>(internal__static_PelvaVio_Client_ProtoBuffers_LocationRequest__Descriptor, new string[] { "LocationId" });
        internal__static_PelvaVio_Client_ProtoBuffers_LocationSummaryResponse__Descriptor = Descriptor.MessageTypes[18];
        // Five properties matching field numbers 1 to 5: a ContentLocation message, an int32
        // count, a bool, then two strings.
        internal__static_PelvaVio_Client_ProtoBuffers_LocationSummaryResponse__FieldAccessorTable = new pb::FieldAccess.FieldAccessorTable<global::PelvaVio.Client.Communications.Proto.LocationSummaryResponse, global::PelvaVio.Client.Communications.Proto.LocationSummaryResponse.Builder>(internal__static_PelvaVio_Client_ProtoBuffers_LocationSummaryResponse__Descriptor, new string[] { "Location", "DocumentCount", "NoteUrgent", "NoteTitle", "NoteBody" });
        internal__static_PelvaVio_Client_ProtoBuffers_ChangeLocationRequest__Descriptor = Descriptor.MessageTypes[19];
        internal__static_PelvaVio_Client_ProtoBuffers_ChangeLocationRequest__FieldAccessorTable = new pb::FieldAccess.FieldAccessorTable<global::PelvaVio.Client.Communications.Proto.ChangeLocationRequest, global::PelvaVio.Client.Communications.Proto.ChangeLocationRequest.Builder>(internal__static_PelvaVio_Client_ProtoBuffers_ChangeLocationRequest__Descriptor, new string[] { "LocationId", "Name", "ParentId" });
        internal__static_PelvaVio_Client_ProtoBuffers_UpdateLocationNotesRequest__Descriptor = Descriptor.MessageTypes[20];
        // Four properties in field order: a string id at 1, a bool at 2, and two strings at 3 and
        // 4. The message at index 20 is the last one, so the descriptor data must hold at least 21
        // messages.
        internal__static_PelvaVio_Client_ProtoBuffers_UpdateLocationNotesRequest__FieldAccessorTable = new pb::FieldAccess.FieldAccessorTable<global::PelvaVio.Client.Communications.Proto.UpdateLocationNotesRequest, global::PelvaVio.Client.Communications.Proto.UpdateLocationNotesRequest.Builder>(internal__static_PelvaVio_Client_ProtoBuffers_UpdateLocationNotesRequest__Descriptor, new string[] { "LocationId", "Urgent", "Title", "Body" });
        // Returning null hands no extension registry back to the library, so the descriptor is not
        // parsed again for extensions. This file declares none.
        return null;
      };
      // The dependency array must list every file this one imports. Reading
      // LocationInfo.Descriptor here also makes that file finish its own static setup first. That
      // lets the ContentLocation references in BrowserInfoReply and LocationSummaryResponse be
      // resolved while this file is built.
      pbd::FileDescriptor.InternalBuildGeneratedFileFrom(descriptorData, new pbd::FileDescriptor[] { global::PelvaVio.Client.Communications.Proto.Generated.LocationInfo.Descriptor }, assigner);
    }
    /// <summary>
    /// Empty because the file defines no extensions. Callers may still pass a registry to the
    /// ParseFrom overloads; it is simply passed down to nested reads.
    /// </summary>
    public static void RegisterAllExtensions(pb::ExtensionRegistry registry) { }
  }
}
namespace PelvaVio.Client.Communications.Proto {
  public sealed partial class RegisterSdkClient : pb::GeneratedMessage<RegisterSdkClient, RegisterSdkClient.Builder> {
    /// <summary>
    /// Message with a single optional string field, number 1. The constructor is private, so
    /// instances come only from DefaultInstance or from a Builder. Once a builder hands an instance
    /// out, that instance is not written again, and this is what lets SerializedSize cache its
    /// answer.
    /// </summary>
    private RegisterSdkClient() { }
    /// <summary>
    /// Shared empty instance. DefaultInstance returns it, and every new Builder starts from it.
    /// MakeReadOnly has nothing to freeze in this type because it has no list fields, so it just
    /// returns the object.
    /// </summary>
    private static readonly RegisterSdkClient defaultInstance = new RegisterSdkClient().MakeReadOnly();
    /// <summary>
    /// Wire names sorted in ordinal order so the parser can Array.BinarySearch them. The tag array
    /// below is parallel to this one. Tag 10 is field 1 shifted left by three bits, or-ed with wire
    /// type 2, the length-delimited type used for strings.
    /// </summary>
    private static readonly string[] _registerSdkClientFieldNames = new string[] { "client_id" };
    private static readonly uint[] _registerSdkClientFieldTags = new uint[] { 10 };
    public static RegisterSdkClient DefaultInstance { get { return defaultInstance; } }
    public override RegisterSdkClient DefaultInstanceForType { get { return DefaultInstance; } }
    protected override RegisterSdkClient ThisMessage { get { return this; } }
    public static pbd::MessageDescriptor Descriptor { get { return global::PelvaVio.Client.Communications.Proto.Generated.Protocol.internal__static_PelvaVio_Client_ProtoBuffers_RegisterSdkClient__Descriptor; } }
    protected override pb::FieldAccess.FieldAccessorTable<RegisterSdkClient, RegisterSdkClient.Builder> InternalFieldAccessors { get { return global::PelvaVio.Client.Communications.Proto.Generated.Protocol.internal__static_PelvaVio_Client_ProtoBuffers_RegisterSdkClient__FieldAccessorTable; } }
    public const int ClientIdFieldNumber = 1;
    /// <summary>
    /// The presence flag is kept apart from the value. A field set to the empty string is present
    /// and is written. An unset field also reads as the empty string, but WriteTo and
    /// SerializedSize skip it.
    /// </summary>
    private bool hasClientId;
    private string clientId_ = "";
    public bool HasClientId { get { return hasClientId; } }
    public string ClientId { get { return clientId_; } }
    /// <summary>
    /// Always true, because the message has no required fields and no nested messages. Any
    /// missing-field check applied when building or parsing this type therefore passes.
    /// </summary>
    public override bool IsInitialized { get {
      return true; } }
    /// <summary>
    /// Writes field 1 only when its flag is set, handing the stream both the number and the wire
    /// name. It then appends any unknown fields kept from parsing, so they survive a read-and-write
    /// round trip. Reading SerializedSize first stores the size in the cache below as a side
    /// effect.
    /// </summary>
    public override void WriteTo(pb::ICodedOutputStream output) {
      int size = SerializedSize;
      string[] field_names = _registerSdkClientFieldNames;
      if (hasClientId) { output.WriteString(1, field_names[0], ClientId); }
      UnknownFields.WriteTo(output);
    }
    /// <summary>
    /// -1 marks the size as not yet computed. The cached value stays correct because a built
    /// instance is not changed afterwards: Builder setters first copy into a new instance whenever
    /// the current one has been handed out.
    /// </summary>
    private int memoizedSerializedSize = -1;
    public override int SerializedSize { get {
      int size = memoizedSerializedSize;
      if (size != -1) return size;
      size = 0;
      // ComputeStringSize counts a tag byte, the length prefix and the UTF-8 bytes. ClientId "abc"
      // gives 1 + 1 + 3 = 5 bytes. An empty but set value still gives 1 + 1 + 0 = 2 bytes.
      if (hasClientId) { size += pb::CodedOutputStream.ComputeStringSize(1, ClientId); }
      size += UnknownFields.SerializedSize;
      memoizedSerializedSize = size;
      return size; } }
    /// <summary>
    /// Every ParseFrom overload starts from a fresh Builder, merges the input into it and finishes
    /// with BuildParsed. The byte and stream forms end up in the Builder's coded-stream MergeFrom
    /// below, which does the actual field decoding.
    /// </summary>
    public static RegisterSdkClient ParseFrom(pb::ByteString data) { return ((Builder) CreateBuilder().MergeFrom(data)).BuildParsed(); }
    public static RegisterSdkClient ParseFrom(pb::ByteString data, pb::ExtensionRegistry extensionRegistry) { return ((Builder) CreateBuilder().MergeFrom(data, extensionRegistry)).BuildParsed(); }
    public static RegisterSdkClient ParseFrom(byte[] data) { return ((Builder) CreateBuilder().MergeFrom(data)).BuildParsed(); }
    public static RegisterSdkClient ParseFrom(byte[] data, pb::ExtensionRegistry extensionRegistry) { return ((Builder) CreateBuilder().MergeFrom(data, extensionRegistry)).BuildParsed(); }
    public static RegisterSdkClient ParseFrom(global::System.IO.Stream input) { return ((Builder) CreateBuilder().MergeFrom(input)).BuildParsed(); }
    public static RegisterSdkClient ParseFrom(global::System.IO.Stream input, pb::ExtensionRegistry extensionRegistry) { return ((Builder) CreateBuilder().MergeFrom(input, extensionRegistry)).BuildParsed(); }
    public static RegisterSdkClient ParseFrom(pb::ICodedInputStream input) { return ((Builder) CreateBuilder().MergeFrom(input)).BuildParsed(); }
    public static RegisterSdkClient ParseFrom(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) { return ((Builder) CreateBuilder().MergeFrom(input, extensionRegistry)).BuildParsed(); }
    /// <summary>
    /// Delimited reads expect a varint length before the message bytes. This lets several messages
    /// follow one another on one stream, and only that many bytes are consumed for this one.
    /// </summary>
    public static RegisterSdkClient ParseDelimitedFrom(global::System.IO.Stream input) { return CreateBuilder().MergeDelimitedFrom(input).BuildParsed(); }
    public static RegisterSdkClient ParseDelimitedFrom(global::System.IO.Stream input, pb::ExtensionRegistry extensionRegistry) { return CreateBuilder().MergeDelimitedFrom(input, extensionRegistry).BuildParsed(); }
    private RegisterSdkClient MakeReadOnly() {
      return this; }
    public static Builder CreateBuilder() { return new Builder(); }
    public override Builder ToBuilder() { return CreateBuilder(this); }
    public override Builder CreateBuilderForType() { return new Builder(); }
    public static Builder CreateBuilder(RegisterSdkClient prototype) { return new Builder(prototype); }
    public sealed partial class Builder : pb::GeneratedBuilder<RegisterSdkClient, Builder> {
      protected override Builder ThisBuilder { get { return this; } }
      /// <summary>
      /// A new Builder points at the shared default instance and marks it read-only. Nothing is
      /// allocated until the first change calls PrepareBuilder.
      /// </summary>
      public Builder() { result = DefaultInstance; resultIsReadOnly = true; }
      internal Builder(RegisterSdkClient cloneFrom) { result = cloneFrom; resultIsReadOnly = true; }
      private bool resultIsReadOnly;
      private RegisterSdkClient result;
      /// <summary>
      /// Copy-on-write step behind every change. When result is shared — the default instance, a
      /// prototype, or a message already returned by BuildPartial — it swaps in a fresh instance
      /// and copies the old fields over. The flag is cleared before MergeFrom(original) on purpose.
      /// MergeFrom itself calls PrepareBuilder, and with the flag still set that call would copy
      /// again and recurse without end.
      /// </summary>
      private RegisterSdkClient PrepareBuilder() {
        if (resultIsReadOnly) { RegisterSdkClient original = result; result = new RegisterSdkClient(); resultIsReadOnly = false; MergeFrom(original); }
        return result; }
      public override bool IsInitialized { get { return result.IsInitialized; } }
      protected override RegisterSdkClient MessageBeingBuilt { get { return PrepareBuilder(); } }
      public override Builder Clear() { result = DefaultInstance; resultIsReadOnly = true; return this; }
      public override Builder Clone() { if (resultIsReadOnly) { return new Builder(result); } else { return new Builder().MergeFrom(result); } }
      public override pbd::MessageDescriptor DescriptorForType { get { return global::PelvaVio.Client.Communications.Proto.RegisterSdkClient.Descriptor; } }
      public override RegisterSdkClient DefaultInstanceForType { get { return global::PelvaVio.Client.Communications.Proto.RegisterSdkClient.DefaultInstance; } }
      /// <summary>
      /// If nothing changed since the last build, the same shared object is returned, so building
      /// an untouched Builder yields DefaultInstance itself. Otherwise the flag is set again, so
      /// the next setter copies first, and the instance is made read-only and handed out.
      /// </summary>
      public override RegisterSdkClient BuildPartial() { if (resultIsReadOnly) { return result; } resultIsReadOnly = true; return result.MakeReadOnly(); }
      public override Builder MergeFrom(pb::IMessage other) { if (other is RegisterSdkClient) { return MergeFrom((RegisterSdkClient) other); } else { base.MergeFrom(other); return this; } }
      public override Builder MergeFrom(RegisterSdkClient other) {
        // Merging the default instance changes nothing, so the method returns before
        // PrepareBuilder and avoids copying a shared result. This also makes PrepareBuilder cheap
        // when the original it copies from is the default instance: the new instance simply stays
        // blank.
        if (other == global::PelvaVio.Client.Communications.Proto.RegisterSdkClient.DefaultInstance) return this;
        PrepareBuilder();
        // Only fields that are present in other overwrite this builder. Merging {ClientId="a"}
        // into {ClientId="b"} gives "a". Merging a message whose ClientId is unset keeps "b".
        if (other.HasClientId) { ClientId = other.ClientId; }
        this.MergeUnknownFields(other.UnknownFields);
        return this; }
      public override Builder MergeFrom(pb::ICodedInputStream input) { return MergeFrom(input, pb::ExtensionRegistry.Empty); }
      /// <summary>
      /// Decoding loop that all parse paths end in. PrepareBuilder runs first, so even an empty
      /// input produces a new instance rather than the default one. Unknown fields are gathered in
      /// a builder created lazily and seeded with the current unknown set, so earlier unknowns are
      /// kept and added to. That builder is built into UnknownFields when the loop or a group ends.
      /// </summary>
      public override Builder MergeFrom(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
        PrepareBuilder();
        pb::UnknownFieldSet.Builder unknownFields = null;
        uint tag;
        string field_name;
        while (input.ReadTag(out tag, out field_name)) {
          // A zero tag with a name means the input named the field instead of numbering it. The
          // name is looked up in the sorted array and replaced by the matching tag: "client_id"
          // gives ordinal 0 and tag 10. A name with no match is stored as an unknown field, and
          // the loop moves on.
          if(tag == 0 && field_name != null) {
            int field_ordinal = global::System.Array.BinarySearch(_registerSdkClientFieldNames, field_name, global::System.StringComparer.Ordinal);
            if(field_ordinal >= 0) tag = _registerSdkClientFieldTags[field_ordinal];
            else {
              if (unknownFields == null) { unknownFields = pb::UnknownFieldSet.CreateBuilder(this.UnknownFields); }
              ParseUnknownField(input, unknownFields, extensionRegistry, tag, field_name);
              continue;
            }
          }
          switch (tag) {
            // A zero tag that was not resolved by name is not a valid field key, so decoding stops
            // with InvalidTag instead of guessing.
            case 0: { throw pb::InvalidProtocolBufferException.InvalidTag(); }
            default: {
              // An end-group tag means this message was being read as a group inside another
              // message. The method finishes the unknown set and returns so the outer reader can
              // go on. Any other unmatched tag is kept as an unknown field.
              if (pb::WireFormat.IsEndGroupTag(tag)) { if (unknownFields != null) { this.UnknownFields = unknownFields.Build(); } return this; }
              if (unknownFields == null) { unknownFields = pb::UnknownFieldSet.CreateBuilder(this.UnknownFields); }
              ParseUnknownField(input, unknownFields, extensionRegistry, tag, field_name);
              break; }
            // Reads field 1 as a string; the bool that ReadString returns becomes the presence
            // flag. If the field appears twice, the later value replaces the earlier one.
            case 10: { result.hasClientId = input.ReadString(ref result.clientId_); break; }
          }
        }
        if (unknownFields != null) { this.UnknownFields = unknownFields.Build(); }
        return this; }
      public bool HasClientId { get { return result.hasClientId; } }
      public string ClientId { get { return result.ClientId; } set { SetClientId(value); } }
      /// <summary>
      /// Null is rejected before anything is copied, so a failed call leaves the builder unchanged.
      /// To unset the field, use ClearClientId, which also resets the value to the empty string.
      /// </summary>
      public Builder SetClientId(string value) { pb::ThrowHelper.ThrowIfNull(value, "value"); PrepareBuilder(); result.hasClientId = true; result.clientId_ = value; return this; }
      public Builder ClearClientId() { PrepareBuilder(); result.hasClientId = false; result.clientId_ = ""; return this; }
    }
    /// <summary>
    /// Reads Protocol.Descriptor only for its side effect: Protocol's static constructor must run
    /// before this type's descriptor slot is used. Descriptor and InternalFieldAccessors return
    /// fields that only that constructor fills.
    /// </summary>
    static RegisterSdkClient() { object.ReferenceEquals(global::PelvaVio.Client.Communications.Proto.Generated.Protocol.Descriptor, null); }
  }
  public sealed partial class NetworkStatusRequest : pb::GeneratedMessage<NetworkStatusRequest, NetworkStatusRequest.Builder> {
    /// <summary>
    /// Request with four optional bool fields, numbers 1 to 4. It follows the same scheme as the
    /// other messages here: an immutable message plus a copy-on-write Builder. Only the field
    /// layout differs.
    /// </summary>
    private NetworkStatusRequest() { }
    private static readonly NetworkStatusRequest defaultInstance = new NetworkStatusRequest().MakeReadOnly();
    /// <summary>
    /// Sorted ordinally, the wire names fall in a different order from the field numbers, so the
    /// parallel tags read 32, 8, 24, 16. invalidate_session is field 4 (4 &lt;&lt; 3 | 0 = 32), and
    /// request_sign_in is field 1 (tag 8). Wire type 0 is the varint type used for bools.
    /// </summary>
    private static readonly string[] _networkStatusRequestFieldNames = new string[] { "invalidate_session", "request_sign_in", "sign_off", "wait_for_sign_in" };
    private static readonly uint[] _networkStatusRequestFieldTags = new uint[] { 32, 8, 24, 16 };
    public static NetworkStatusRequest DefaultInstance { get { return defaultInstance; } }
    public override NetworkStatusRequest DefaultInstanceForType { get { return DefaultInstance; } }
    protected override NetworkStatusRequest ThisMessage { get { return this; } }
    public static pbd::MessageDescriptor Descriptor { get { return global::PelvaVio.Client.Communications.Proto.Generated.Protocol.internal__static_PelvaVio_Client_ProtoBuffers_NetworkStatusRequest__Descriptor; } }
    protected override pb::FieldAccess.FieldAccessorTable<NetworkStatusRequest, NetworkStatusRequest.Builder> InternalFieldAccessors { get { return global::PelvaVio.Client.Communications.Proto.Generated.Protocol.internal__static_PelvaVio_Client_ProtoBuffers_NetworkStatusRequest__FieldAccessorTable; } }
    public const int RequestSignInFieldNumber = 1;
    /// <summary>
    /// Each bool has its own presence flag. A field explicitly set to false is still written; an
    /// unset one is left out, even though both read as false.
    /// </summary>
    private bool hasRequestSignIn;
    private bool requestSignIn_ = false;
    public bool HasRequestSignIn { get { return hasRequestSignIn; } }
    public bool RequestSignIn { get { return requestSignIn_; } }
    public const int WaitForSignInFieldNumber = 2;
    private bool hasWaitForSignIn;
    private bool waitForSignIn_ = false;
    public bool HasWaitForSignIn { get { return hasWaitForSignIn; } }
    public bool WaitForSignIn { get { return waitForSignIn_; } }
    public const int SignOffFieldNumber = 3;
    private bool hasSignOff;
    private bool signOff_ = false;
    public bool HasSignOff { get { return hasSignOff; } }
    public bool SignOff { get { return signOff_; } }
    public const int InvalidateSessionFieldNumber = 4;
    private bool hasInvalidateSession;
    private bool invalidateSession_ = false;
    public bool HasInvalidateSession { get { return hasInvalidateSession; } }
    public bool InvalidateSession { get { return invalidateSession_; } }
    public override bool IsInitialized { get {
      return true; } }
    /// <summary>
    /// Fields go out in number order, each with its wire name picked from the sorted array by
    /// position: index 1 for field 1, 3 for field 2, 2 for field 3 and 0 for field 4. Reordering
    /// that array without updating these indices would pair numbers with the wrong names.
    /// </summary>
    public override void WriteTo(pb::ICodedOutputStream output) {
      int size = SerializedSize;
      string[] field_names = _networkStatusRequestFieldNames;
      if (hasRequestSignIn) { output.WriteBool(1, field_names[1], RequestSignIn); }
      if (hasWaitForSignIn) { output.WriteBool(2, field_names[3], WaitForSignIn); }
      if (hasSignOff) { output.WriteBool(3, field_names[2], SignOff); }
      if (hasInvalidateSession) { output.WriteBool(4, field_names[0], InvalidateSession); }
      UnknownFields.WriteTo(output);
    }
    private int memoizedSerializedSize = -1;
    public override int SerializedSize { get {
      int size = memoizedSerializedSize;
      if (size != -1) return size;
      size = 0;
      // Each present bool costs two bytes, one tag byte plus one value byte. A request with all
      // four flags set therefore has size 8, plus any unknown fields.
      if (hasRequestSignIn) { size += pb::CodedOutputStream.ComputeBoolSize(1, RequestSignIn); }
      if (hasWaitForSignIn) { size += pb::CodedOutputStream.ComputeBoolSize(2, WaitForSignIn); }
      if (hasSignOff) { size += pb::CodedOutputStream.ComputeBoolSize(3, SignOff); }
      if (hasInvalidateSession) { size += pb::CodedOutputStream.ComputeBoolSize(4, InvalidateSession); }
      size += UnknownFields.SerializedSize;
      memoizedSerializedSize = size;
      return size; } }
    public static NetworkStatusRequest ParseFrom(pb::ByteString data) { return ((Builder) CreateBuilder().MergeFrom(data)).BuildParsed(); }
    public static NetworkStatusRequest ParseFrom(pb::ByteString data, pb::ExtensionRegistry extensionRegistry) { return ((Builder) CreateBuilder().MergeFrom(data, extensionRegistry)).BuildParsed(); }
    public static NetworkStatusRequest ParseFrom(byte[] data) { return ((Builder) CreateBuilder().MergeFrom(data)).BuildParsed(); }
    public static NetworkStatusRequest ParseFrom(byte[] data, pb::ExtensionRegistry extensionRegistry) { return ((Builder) CreateBuilder().MergeFrom(data, extensionRegistry)).BuildParsed(); }
    public static NetworkStatusRequest ParseFrom(global::System.IO.Stream input) { return ((Builder) CreateBuilder().MergeFrom(input)).BuildParsed(); }
    public static NetworkStatusRequest ParseFrom(global::System.IO.Stream input, pb::ExtensionRegistry extensionRegistry) { return ((Builder) CreateBuilder().MergeFrom(input, extensionRegistry)).BuildParsed(); }
    public static NetworkStatusRequest ParseFrom(pb::ICodedInputStream input) { return ((Builder) CreateBuilder().MergeFrom(input)).BuildParsed(); }
    public static NetworkStatusRequest ParseFrom(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) { return ((Builder) CreateBuilder().MergeFrom(input, extensionRegistry)).BuildParsed(); }
    public static NetworkStatusRequest ParseDelimitedFrom(global::System.IO.Stream input) { return CreateBuilder().MergeDelimitedFrom(input).BuildParsed(); }
    public static NetworkStatusRequest ParseDelimitedFrom(global::System.IO.Stream input, pb::ExtensionRegistry extensionRegistry) { return CreateBuilder().MergeDelimitedFrom(input, extensionRegistry).BuildParsed(); }
    private NetworkStatusRequest MakeReadOnly() {
      return this; }
    public static Builder CreateBuilder() { return new Builder(); }
    public override Builder ToBuilder() { return CreateBuilder(this); }
    public override Builder CreateBuilderForType() { return new Builder(); }
    public static Builder CreateBuilder(NetworkStatusRequest prototype) { return new Builder(prototype); }
    public sealed partial class Builder : pb::GeneratedBuilder<NetworkStatusRequest, Builder> {
      protected override Builder ThisBuilder { get { return this; } }
      public Builder() { result = DefaultInstance; resultIsReadOnly = true; }
      internal Builder(NetworkStatusRequest cloneFrom) { result = cloneFrom; resultIsReadOnly = true; }
      private bool resultIsReadOnly;
      private NetworkStatusRequest result;
      private NetworkStatusRequest PrepareBuilder() {
        // The flag is cleared before MergeFrom(original) so that the PrepareBuilder call inside
        // MergeFrom sees a private result and does not copy a second time.
        if (resultIsReadOnly) { NetworkStatusRequest original = result; result = new NetworkStatusRequest(); resultIsReadOnly = false; MergeFrom(original); }
        return result; }
      public override bool IsInitialized { get { return result.IsInitialized; } }
      protected override NetworkStatusRequest MessageBeingBuilt { get { return PrepareBuilder(); } }
      /// <summary>
      /// Clear drops back to the shared default instance without allocating. A message returned
      /// earlier by Build is untouched, because the Builder no longer writes into it.
      /// </summary>
      public override Builder Clear() { result = DefaultInstance; resultIsReadOnly = true; return this; }
      /// <summary>
      /// A read-only result can be shared by both builders, since either one copies before writing.
      /// A result still being edited is copied into a new Builder through MergeFrom, so the two
      /// builders never write into the same instance.
      /// </summary>
      public override Builder Clone() { if (resultIsReadOnly) { return new Builder(result); } else { return new Builder().MergeFrom(result); } }
      public override pbd::MessageDescriptor DescriptorForType { get { return global::PelvaVio.Client.Communications.Proto.NetworkStatusRequest.Descriptor; } }
      public override NetworkStatusRequest DefaultInstanceForType { get { return global::PelvaVio.Client.Communications.Proto.NetworkStatusRequest.DefaultInstance; } }
      public override NetworkStatusRequest BuildPartial() { if (resultIsReadOnly) { return result; } resultIsReadOnly = true; return result.MakeReadOnly(); }
      public override Builder MergeFrom(pb::IMessage other) { if (other is NetworkStatusRequest) { return MergeFrom((NetworkStatusRequest) other); } else { base.MergeFrom(other); return this; } }
      public override Builder MergeFrom(NetworkStatusRequest other) {
        if (other == global::PelvaVio.Client.Communications.Proto.NetworkStatusRequest.DefaultInstance) return this;
        PrepareBuilder();
        // Presence, not value, decides the merge. other.RequestSignIn = false with its flag set
        // overwrites a true here, while an unset field in other leaves this builder's value as it
        // was.
        if (other.HasRequestSignIn) { RequestSignIn = other.RequestSignIn; }
        if (other.HasWaitForSignIn) { WaitForSignIn = other.WaitForSignIn; }
        if (other.HasSignOff) { SignOff = other.SignOff; }
        if (other.HasInvalidateSession) { InvalidateSession = other.InvalidateSession; }
        this.MergeUnknownFields(other.UnknownFields);
        return this; }
      public override Builder MergeFrom(pb::ICodedInputStream input) { return MergeFrom(input, pb::ExtensionRegistry.Empty); }
      public override Builder MergeFrom(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
        PrepareBuilder();
        pb::UnknownFieldSet.Builder unknownFields = null;
        uint tag;
        string field_name;
        // Tags 8, 16, 24 and 32 are handled below. Any other tag, including one for a field number
        // this type does not declare, is stored as unknown rather than rejected, and is written
        // back out by WriteTo.
        while (input.ReadTag(out tag, out field_name)) {
          if(tag == 0 && field_name != null) {
            int field_ordinal = global::System.Array.BinarySearch(_networkStatusRequestFieldNames, field_name, global::System.StringComparer.Ordinal);
            if(field_ordinal >= 0) tag = _networkStatusRequestFieldTags[field_ordinal];
            else {
              if (unknownFields == null) { unknownFields = pb::UnknownFieldSet.CreateBuilder(this.UnknownFields); }
              ParseUnknownField(input, unknownFields, extensionRegistry, tag, field_name);
              continue;
            }
          }
          switch (tag) {
            case 0: { throw pb::InvalidProtocolBufferException.InvalidTag(); }
            default: {
              if (pb::WireFormat.IsEndGroupTag(tag)) { if (unknownFields != null) { this.UnknownFields = unknownFields.Build(); } return this; }
              if (unknownFields == null) { unknownFields = pb::UnknownFieldSet.CreateBuilder(this.UnknownFields); }
              ParseUnknownField(input, unknownFields, extensionRegistry, tag, field_name);
              break; }
            // ReadBool fills the field through ref, and its return value sets the presence flag. A
            // field seen on the wire therefore counts as present even when its value is false.
            case 8: { result.hasRequestSignIn = input.ReadBool(ref result.requestSignIn_); break; }
            case 16: { result.hasWaitForSignIn = input.ReadBool(ref result.waitForSignIn_); break; }
            case 24: { result.hasSignOff = input.ReadBool(ref result.signOff_); break; }
            case 32: { result.hasInvalidateSession = input.ReadBool(ref result.invalidateSession_); break; }
          }
        }
        if (unknownFields != null) { this.UnknownFields = unknownFields.Build(); }
        return this; }
      public bool HasRequestSignIn { get { return result.hasRequestSignIn; } }
      public bool RequestSignIn { get { return result.RequestSignIn; } set { SetRequestSignIn(value); } }
      /// <summary>
      /// A bool needs no null check. PrepareBuilder runs first, so a message already built from
      /// this Builder is not modified.
      /// </summary>
      public Builder SetRequestSignIn(bool value) { PrepareBuilder(); result.hasRequestSignIn = true; result.requestSignIn_ = value; return this; }
      public Builder ClearRequestSignIn() { PrepareBuilder(); result.hasRequestSignIn = false; result.requestSignIn_ = false; return this; }
      public bool HasWaitForSignIn { get { return result.hasWaitForSignIn; } }
      public bool WaitForSignIn { get { return result.WaitForSignIn; } set { SetWaitForSignIn(value); } }
      public Builder SetWaitForSignIn(bool value) { PrepareBuilder(); result.hasWaitForSignIn = true; result.waitForSignIn_ = value; return this; }
      public Builder ClearWaitForSignIn() { PrepareBuilder(); result.hasWaitForSignIn = false; result.waitForSignIn_ = false; return this; }
      public bool HasSignOff { get { return result.hasSignOff; } }
      public bool SignOff { get { return result.SignOff; } set { SetSignOff(value); } }
      public Builder SetSignOff(bool value) { PrepareBuilder(); result.hasSignOff = true; result.signOff_ = value; return this; }
      public Builder ClearSignOff() { PrepareBuilder(); result.hasSignOff = false; result.signOff_ = false; return this; }
      public bool HasInvalidateSession { get { return result.hasInvalidateSession; } }
      public bool InvalidateSession { get { return result.InvalidateSession; } set { SetInvalidateSession(value); } }
      public Builder SetInvalidateSession(bool value) { PrepareBuilder(); result.hasInvalidateSession = true; result.invalidateSession_ = value; return this; }
      public Builder ClearInvalidateSession() { PrepareBuilder(); result.hasInvalidateSession = false; result.invalidateSession_ = false; return this; }
    }
    /// <summary>
    /// Touching Protocol.Descriptor ties this type's first use to the file-wide descriptor setup.
    /// That setup fills the slots that Descriptor and InternalFieldAccessors return.
    /// </summary>
    static NetworkStatusRequest() { object.ReferenceEquals(global::PelvaVio.Client.Communications.Proto.Generated.Protocol.Descriptor, null); }
  }
  public sealed partial class NetworkStatusReply : pb::GeneratedMessage<NetworkStatusReply, NetworkStatusReply.Builder> {
    /// <summary>
    /// Reply with three optional bools and one optional int32, numbers 1 to 4. Only present fields
    /// are written, and parsing records through the presence flags which ones arrived.
    /// </summary>
    private NetworkStatusReply() { }
    private static readonly NetworkStatusReply defaultInstance = new NetworkStatusReply().MakeReadOnly();
    /// <summary>
    /// Here the sorted wire names happen to match field order, so the tags run 8, 16, 24, 32, and
    /// WriteTo indexes the name array 0 to 3 in sequence.
    /// </summary>
    private static readonly string[] _networkStatusReplyFieldNames = new string[] { "is_network_available", "is_service_available", "is_service_readonly", "is_user_signed_in" };
    private static readonly uint[] _networkStatusReplyFieldTags = new uint[] { 8, 16, 24, 32 };
    public static NetworkStatusReply DefaultInstance { get { return defaultInstance; } }
    public override NetworkStatusReply DefaultInstanceForType { get { return DefaultInstance; } }
    protected override NetworkStatusReply ThisMessage { get { return this; } }
    public static pbd::MessageDescriptor Descriptor { get { return global::PelvaVio.Client.Communications.Proto.Generated.Protocol.internal__static_PelvaVio_Client_ProtoBuffers_NetworkStatusReply__Descriptor; } }
    protected override pb::FieldAccess.FieldAccessorTable<NetworkStatusReply, NetworkStatusReply.Builder> InternalFieldAccessors { get { return global::PelvaVio.Client.Communications.Proto.Generated.Protocol.internal__static_PelvaVio_Client_ProtoBuffers_NetworkStatusReply__FieldAccessorTable; } }
    public const int IsNetworkAvailableFieldNumber = 1;
    private bool hasIsNetworkAvailable;
    private bool isNetworkAvailable_ = false;
    public bool HasIsNetworkAvailable { get { return hasIsNetworkAvailable; } }
    public bool IsNetworkAvailable { get { return isNetworkAvailable_; } }
    public const int IsServiceAvailableFieldNumber = 2;
    private bool hasIsServiceAvailable;
    private bool isServiceAvailable_ = false;
    public bool HasIsServiceAvailable { get { return hasIsServiceAvailable; } }
    public bool IsServiceAvailable { get { return isServiceAvailable_; } }
    public const int IsServiceReadonlyFieldNumber = 3;
    private bool hasIsServiceReadonly;
    private bool isServiceReadonly_ = false;
    public bool HasIsServiceReadonly { get { return hasIsServiceReadonly; } }
    public bool IsServiceReadonly { get { return isServiceReadonly_; } }
    public const int IsUserSignedInFieldNumber = 4;
    /// <summary>
    /// Field 4 is an int32 in this message, not a bool. Its default is 0, and it is encoded as a
    /// plain varint.
    /// </summary>
    private bool hasIsUserSignedIn;
    private int isUserSignedIn_ = 0;
    public bool HasIsUserSignedIn { get { return hasIsUserSignedIn; } }
    public int IsUserSignedIn { get { return isUserSignedIn_; } }
    public override bool IsInitialized { get {
      return true; } }
    public override void WriteTo(pb::ICodedOutputStream output) {
      int size = SerializedSize;
      string[] field_names = _networkStatusReplyFieldNames;
      if (hasIsNetworkAvailable) { output.WriteBool(1, field_names[0], IsNetworkAvailable); }
      if (hasIsServiceAvailable) { output.WriteBool(2, field_names[1], IsServiceAvailable); }
      if (hasIsServiceReadonly) { output.WriteBool(3, field_names[2], IsServiceReadonly); }
      // WriteInt32 encodes a negative value as a ten-byte varint, the standard int32 rule. Small
      // non-negative values, such as 1, take a single byte.
      if (hasIsUserSignedIn) { output.WriteInt32(4, field_names[3], IsUserSignedIn); }
      UnknownFields.WriteTo(output);
    }
    private int memoizedSerializedSize = -1;
    public override int SerializedSize { get {
      int size = memoizedSerializedSize;
      if (size != -1) return size;
      size = 0;
      if (hasIsNetworkAvailable) { size += pb::CodedOutputStream.ComputeBoolSize(1, IsNetworkAvailable); }
      if (hasIsServiceAvailable) { size += pb::CodedOutputStream.ComputeBoolSize(2, IsServiceAvailable); }
      if (hasIsServiceReadonly) { size += pb::CodedOutputStream.ComputeBoolSize(3, IsServiceReadonly); }
      // ComputeInt32Size matches that encoding. Value 1 gives 1 tag byte + 1 value byte = 2; -1
      // gives 1 + 10 = 11.
      if (hasIsUserSignedIn) { size += pb::CodedOutputStream.ComputeInt32Size(4, IsUserSignedIn); }
      size += UnknownFields.SerializedSize;
      memoizedSerializedSize = size;
      return size; } }
    public static NetworkStatusReply ParseFrom(pb::ByteString data) { return ((Builder) CreateBuilder().MergeFrom(data)).BuildParsed(); }
    public static NetworkStatusReply ParseFrom(pb::ByteString data, pb::ExtensionRegistry extensionRegistry) { return ((Builder) CreateBuilder().MergeFrom(data, extensionRegistry)).BuildParsed(); }
    public static NetworkStatusReply ParseFrom(byte[] data) { return ((Builder) CreateBuilder().MergeFrom(data)).BuildParsed(); }
    public static NetworkStatusReply ParseFrom(byte[] data, pb::ExtensionRegistry extensionRegistry) { return ((Builder) CreateBuilder().MergeFrom(data, extensionRegistry)).BuildParsed(); }
    public static NetworkStatusReply ParseFrom(global::System.IO.Stream input) { return ((Builder) CreateBuilder().MergeFrom(input)).BuildParsed(); }
    public static NetworkStatusReply ParseFrom(global::System.IO.Stream input, pb::ExtensionRegistry extensionRegistry) { return ((Builder) CreateBuilder().MergeFrom(input, extensionRegistry)).BuildParsed(); }
    public static NetworkStatusReply ParseFrom(pb::ICodedInputStream input) { return ((Builder) CreateBuilder().MergeFrom(input)).BuildParsed(); }
    public static NetworkStatusReply ParseFrom(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) { return ((Builder) CreateBuilder().MergeFrom(input, extensionRegistry)).BuildParsed(); }
    public static NetworkStatusReply ParseDelimitedFrom(global::System.IO.Stream input) { return CreateBuilder().MergeDelimitedFrom(input).BuildParsed(); }
    public static NetworkStatusReply ParseDelimitedFrom(global::System.IO.Stream input, pb::ExtensionRegistry extensionRegistry) { return CreateBuilder().MergeDelimitedFrom(input, extensionRegistry).BuildParsed(); }
    private NetworkStatusReply MakeReadOnly() {
      return this; }
    public static Builder CreateBuilder() { return new Builder(); }
    public override Builder ToBuilder() { return CreateBuilder(this); }
    public override Builder CreateBuilderForType() { return new Builder(); }
    public static Builder CreateBuilder(NetworkStatusReply prototype) { return new Builder(prototype); }
    public sealed partial class Builder : pb::GeneratedBuilder<NetworkStatusReply, Builder> {
      protected override Builder ThisBuilder { get { return this; } }
      public Builder() { result = DefaultInstance; resultIsReadOnly = true; }
      internal Builder(NetworkStatusReply cloneFrom) { result = cloneFrom; resultIsReadOnly = true; }
      private bool resultIsReadOnly;
      private NetworkStatusReply result;
      private NetworkStatusReply PrepareBuilder() {
        if (resultIsReadOnly) { NetworkStatusReply original = result; result = new NetworkStatusReply(); resultIsReadOnly = false; MergeFrom(original); }
        return result; }
      public override bool IsInitialized { get { return result.IsInitialized; } }
      protected override NetworkStatusReply MessageBeingBuilt { get { return PrepareBuilder(); } }
      public override Builder Clear() { result = DefaultInstance; resultIsReadOnly = true; return this; }
      public override Builder Clone() { if (resultIsReadOnly) { return new Builder(result); } else { return new Builder().MergeFrom(result); } }
      public override pbd::MessageDescriptor DescriptorForType { get { return global::PelvaVio.Client.Communications.Proto.NetworkStatusReply.Descriptor; } }
      public override NetworkStatusReply DefaultInstanceForType { get { return global::PelvaVio.Client.Communications.Proto.NetworkStatusReply.DefaultInstance; } }
      /// <summary>
      /// Returns the current instance even if the builder was never changed. Two builds in a row
      /// with no setter in between return the same object.
      /// </summary>
      public override NetworkStatusReply BuildPartial() { if (resultIsReadOnly) { return result; } resultIsReadOnly = true; return result.MakeReadOnly(); }
      public override Builder MergeFrom(pb::IMessage other) { if (other is NetworkStatusReply) { return MergeFrom((NetworkStatusReply) other); } else { base.MergeFrom(other); return this; } }
      public override Builder MergeFrom(NetworkStatusReply other) {
        if (other == global::PelvaVio.Client.Communications.Proto.NetworkStatusReply.DefaultInstance) return this;
        PrepareBuilder();
        if (other.HasIsNetworkAvailable) { IsNetworkAvailable = other.IsNetworkAvailable; }
        if (other.HasIsServiceAvailable) { IsServiceAvailable = other.IsServiceAvailable; }
        if (other.HasIsServiceReadonly) { IsServiceReadonly = other.IsServiceReadonly; }
        // The int32 field merges like the bools: it is copied only when other has it set. The
        // assignment goes through SetIsUserSignedIn, which also sets the flag.
        if (other.HasIsUserSignedIn) { IsUserSignedIn = other.IsUserSignedIn; }
        this.MergeUnknownFields(other.UnknownFields);
        return this; }
      public override Builder MergeFrom(pb::ICodedInputStream input) { return MergeFrom(input, pb::ExtensionRegistry.Empty); }
      public override Builder MergeFrom(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
        PrepareBuilder();
        pb::UnknownFieldSet.Builder unknownFields = null;
        uint tag;
        string field_name;
        // The same tag loop as in the other messages. Here all four known tags are varints, and
        // the value read for tag 32 may be negative.
        while (input.ReadTag(out tag, out field_name)) {
          if(tag == 0 && field_name != null) {
            int field_ordinal = global::System.Array.BinarySearch(_networkStatusReplyFieldNames, field_name, global::System.StringComparer.Ordinal);
            if(field_ordinal >= 0) tag = _networkStatusReplyFieldTags[field_ordinal];
            else {
              if (unknownFields == null) { unknownFields = pb::UnknownFieldSet.CreateBuilder(this.UnknownFields); }
              ParseUnknownField(input, unknownFields, extensionRegistry, tag, field_name);
              continue;
            }
          }
          switch (tag) {
            case 0: { throw pb::InvalidProtocolBufferException.InvalidTag(); }
            default: {
              if (pb::WireFormat.IsEndGroupTag(tag)) { if (unknownFields != null) { this.UnknownFields = unknownFields.Build(); } return this; }
              if (unknownFields == null) { unknownFields = pb::UnknownFieldSet.CreateBuilder(this.UnknownFields); }
              ParseUnknownField(input, unknownFields, extensionRegistry, tag, field_name);
              break; }
            case 8: { result.hasIsNetworkAvailable = input.ReadBool(ref result.isNetworkAvailable_); break; }
            case 16: { result.hasIsServiceAvailable = input.ReadBool(ref result.isServiceAvailable_); break; }
            case 24: { result.hasIsServiceReadonly = input.ReadBool(ref result.isServiceReadonly_); break; }
            // Tag 32 is 4 << 3 | 0. A repeated occurrence overwrites the earlier one, so the last
            // value on the wire wins.
            case 32: { result.hasIsUserSignedIn = input.ReadInt32(ref result.isUserSignedIn_); break; }
          }
        }
        if (unknownFields != null) { this.UnknownFields = unknownFields.Build(); }
        return this; }
      public bool HasIsNetworkAvailable { get { return result.hasIsNetworkAvailable; } }
      public bool IsNetworkAvailable { get { return result.IsNetworkAvailable; } set { SetIsNetworkAvailable(value); } }
      public Builder SetIsNetworkAvailable(bool value) { PrepareBuilder(); result.hasIsNetworkAvailable = true; result.isNetworkAvailable_ = value; return this; }
      public Builder ClearIsNetworkAvailable() { PrepareBuilder(); result.hasIsNetworkAvailable = false; result.isNetworkAvailable_ = false; return this; }
      public bool HasIsServiceAvailable { get { return result.hasIsServiceAvailable; } }
      public bool IsServiceAvailable { get { return result.IsServiceAvailable; } set { SetIsServiceAvailable(value); } }
      public Builder SetIsServiceAvailable(bool value) { PrepareBuilder(); result.hasIsServiceAvailable = true; result.isServiceAvailable_ = value; return this; }
      public Builder ClearIsServiceAvailable() { PrepareBuilder(); result.hasIsServiceAvailable = false; result.isServiceAvailable_ = false; return this; }
      public bool HasIsServiceReadonly { get { return result.hasIsServiceReadonly; } }
      public bool IsServiceReadonly { get { return result.IsServiceReadonly; } set { SetIsServiceReadonly(value); } }
      public Builder SetIsServiceReadonly(bool value) { PrepareBuilder(); result.hasIsServiceReadonly = true; result.isServiceReadonly_ = value; return this; }
      public Builder ClearIsServiceReadonly() { PrepareBuilder(); result.hasIsServiceReadonly = false; result.isServiceReadonly_ = false; return this; }
      public bool HasIsUserSignedIn { get { return result.hasIsUserSignedIn; } }
      public int IsUserSignedIn { get { return result.IsUserSignedIn; } set { SetIsUserSignedIn(value); } }
      /// <summary>
      /// Any int is accepted; no range is enforced, and the value is stored as given.
      /// </summary>
      public Builder SetIsUserSignedIn(int value) { PrepareBuilder(); result.hasIsUserSignedIn = true; result.isUserSignedIn_ = value; return this; }
      public Builder ClearIsUserSignedIn() { PrepareBuilder(); result.hasIsUserSignedIn = false; result.isUserSignedIn_ = 0; return this; }
    }
    /// <summary>
    /// Forces Protocol's static setup before this type's descriptor or accessor table is read.
    /// </summary>
    static NetworkStatusReply() { object.ReferenceEquals(global::PelvaVio.Client.Communications.Proto.Generated.Protocol.Descriptor, null); }
  }
  public sealed partial class LogonToken : pb::GeneratedMessage<LogonToken, LogonToken.Builder> {
    /// <summary>
    /// Message with three optional strings, numbers 1 to 3. All three setters reject null, and
    /// unset fields read as the empty string.
    /// </summary>
    private LogonToken() { }
    private static readonly LogonToken defaultInstance = new LogonToken().MakeReadOnly();
    /// <summary>
    /// The sorted names put domain_prefix first, so the tags read 26 (field 3), 10 (field 1) and 18
    /// (field 2). Each is the field number &lt;&lt; 3 | 2, for a length-delimited string.
    /// </summary>
    private static readonly string[] _logonTokenFieldNames = new string[] { "domain_prefix", "email", "token" };
    private static readonly uint[] _logonTokenFieldTags = new uint[] { 26, 10, 18 };
    public static LogonToken DefaultInstance { get { return defaultInstance; } }
    public override LogonToken DefaultInstanceForType { get { return DefaultInstance; } }
    protected override LogonToken ThisMessage { get { return this; } }
    public static pbd::MessageDescriptor Descriptor { get { return global::PelvaVio.Client.Communications.Proto.Generated.Protocol.internal__static_PelvaVio_Client_ProtoBuffers_LogonToken__Descriptor; } }
    protected override pb::FieldAccess.FieldAccessorTable<LogonToken, LogonToken.Builder> InternalFieldAccessors { get { return global::PelvaVio.Client.Communications.Proto.Generated.Protocol.internal__static_PelvaVio_Client_ProtoBuffers_LogonToken__FieldAccessorTable; } }
    public const int EmailFieldNumber = 1;
    private bool hasEmail;
    private string email_ = "";
    public bool HasEmail { get { return hasEmail; } }
    public string Email { get { return email_; } }
    public const int TokenFieldNumber = 2;
    private bool hasToken;
    private string token_ = "";
    public bool HasToken { get { return hasToken; } }
    public string Token { get { return token_; } }
    public const int DomainPrefixFieldNumber = 3;
    private bool hasDomainPrefix;
    private string domainPrefix_ = "";
    public bool HasDomainPrefix { get { return hasDomainPrefix; } }
    public string DomainPrefix { get { return domainPrefix_; } }
    public override bool IsInitialized { get {
      return true; } }
    /// <summary>
    /// Strings go out in field order 1, 2, 3, taking their names from indices 1, 2 and 0 of the
    /// sorted array.
    /// </summary>
    public override void WriteTo(pb::ICodedOutputStream output) {
      int size = SerializedSize;
      string[] field_names = _logonTokenFieldNames;
      if (hasEmail) { output.WriteString(1, field_names[1], Email); }
      if (hasToken) { output.WriteString(2, field_names[2], Token); }
      if (hasDomainPrefix) { output.WriteString(3, field_names[0], DomainPrefix); }
      UnknownFields.WriteTo(output);
    }
    private int memoizedSerializedSize = -1;
    public override int SerializedSize { get {
      int size = memoizedSerializedSize;
      if (size != -1) return size;
      size = 0;
      // Example: Email "a@b" (3 bytes) and a 20-byte Token, with DomainPrefix unset, gives (1 + 1
      // + 3) + (1 + 1 + 20) = 27 bytes.
      if (hasEmail) { size += pb::CodedOutputStream.ComputeStringSize(1, Email); }
      if (hasToken) { size += pb::CodedOutputStream.ComputeStringSize(2, Token); }
      if (hasDomainPrefix) { size += pb::CodedOutputStream.ComputeStringSize(3, DomainPrefix); }
      size += UnknownFields.SerializedSize;
      memoizedSerializedSize = size;
      return size; } }
    public static LogonToken ParseFrom(pb::ByteString data) { return ((Builder) CreateBuilder().MergeFrom(data)).BuildParsed(); }
    public static LogonToken ParseFrom(pb::ByteString data, pb::ExtensionRegistry extensionRegistry) { return ((Builder) CreateBuilder().MergeFrom(data, extensionRegistry)).BuildParsed(); }
    public static LogonToken ParseFrom(byte[] data) { return ((Builder) CreateBuilder().MergeFrom(data)).BuildParsed(); }
    public static LogonToken ParseFrom(byte[] data, pb::ExtensionRegistry extensionRegistry) { return ((Builder) CreateBuilder().MergeFrom(data, extensionRegistry)).BuildParsed(); }
    public static LogonToken ParseFrom(global::System.IO.Stream input) { return ((Builder) CreateBuilder().MergeFrom(input)).BuildParsed(); }
    public static LogonToken ParseFrom(global::System.IO.Stream input, pb::ExtensionRegistry extensionRegistry) { return ((Builder) CreateBuilder().MergeFrom(input, extensionRegistry)).BuildParsed(); }
    public static LogonToken ParseFrom(pb::ICodedInputStream input) { return ((Builder) CreateBuilder().MergeFrom(input)).BuildParsed(); }
    public static LogonToken ParseFrom(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) { return ((Builder) CreateBuilder().MergeFrom(input, extensionRegistry)).BuildParsed(); }
    public static LogonToken ParseDelimitedFrom(global::System.IO.Stream input) { return CreateBuilder().MergeDelimitedFrom(input).BuildParsed(); }
    public static LogonToken ParseDelimitedFrom(global::System.IO.Stream input, pb::ExtensionRegistry extensionRegistry) { return CreateBuilder().MergeDelimitedFrom(input, extensionRegistry).BuildParsed(); }
    private LogonToken MakeReadOnly() {
      return this; }
    public static Builder CreateBuilder() { return new Builder(); }
    public override Builder ToBuilder() { return CreateBuilder(this); }
    public override Builder CreateBuilderForType() { return new Builder(); }
    public static Builder CreateBuilder(LogonToken prototype) { return new Builder(prototype); }
    public sealed partial class Builder : pb::GeneratedBuilder<LogonToken, Builder> {
      protected override Builder ThisBuilder { get { return this; } }
      public Builder() { result = DefaultInstance; resultIsReadOnly = true; }
      internal Builder(LogonToken cloneFrom) { result = cloneFrom; resultIsReadOnly = true; }
      private bool resultIsReadOnly;
      private LogonToken result;
      private LogonToken PrepareBuilder() {
        if (resultIsReadOnly) { LogonToken original = result; result = new LogonToken(); resultIsReadOnly = false; MergeFrom(original); }
        return result; }
      public override bool IsInitialized { get { return result.IsInitialized; } }
      protected override LogonToken MessageBeingBuilt { get { return PrepareBuilder(); } }
      public override Builder Clear() { result = DefaultInstance; resultIsReadOnly = true; return this; }
      public override Builder Clone() { if (resultIsReadOnly) { return new Builder(result); } else { return new Builder().MergeFrom(result); } }
      public override pbd::MessageDescriptor DescriptorForType { get { return global::PelvaVio.Client.Communications.Proto.LogonToken.Descriptor; } }
      public override LogonToken DefaultInstanceForType { get { return global::PelvaVio.Client.Communications.Proto.LogonToken.DefaultInstance; } }
      public override LogonToken BuildPartial() { if (resultIsReadOnly) { return result; } resultIsReadOnly = true; return result.MakeReadOnly(); }
      public override Builder MergeFrom(pb::IMessage other) { if (other is LogonToken) { return MergeFrom((LogonToken) other); } else { base.MergeFrom(other); return this; } }
      public override Builder MergeFrom(LogonToken other) {
        if (other == global::PelvaVio.Client.Communications.Proto.LogonToken.DefaultInstance) return this;
        PrepareBuilder();
        // Each present string in other replaces the one here through the public setters, so the
        // same null check applies during a merge.
        if (other.HasEmail) { Email = other.Email; }
        if (other.HasToken) { Token = other.Token; }
        if (other.HasDomainPrefix) { DomainPrefix = other.DomainPrefix; }
        this.MergeUnknownFields(other.UnknownFields);
        return this; }
      public override Builder MergeFrom(pb::ICodedInputStream input) { return MergeFrom(input, pb::ExtensionRegistry.Empty); }
      public override Builder MergeFrom(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
        PrepareBuilder();
        pb::UnknownFieldSet.Builder unknownFields = null;
        uint tag;
        string field_name;
        // Decoded values are written straight into result's private fields rather than through the
        // setters, which skips their null checks. PrepareBuilder at the top of the method has
        // already made result private to this builder, so this does not touch a built message.
        while (input.ReadTag(out tag, out field_name)) {
          if(tag == 0 && field_name != null) {
            int field_ordinal = global::System.Array.BinarySearch(_logonTokenFieldNames, field_name, global::System.StringComparer.Ordinal);
            if(field_ordinal >= 0) tag = _logonTokenFieldTags[field_ordinal];
            else {
              if (unknownFields == null) { unknownFields = pb::UnknownFieldSet.CreateBuilder(this.UnknownFields); }
              ParseUnknownField(input, unknownFields, extensionRegistry, tag, field_name);
              continue;
            }
          }
          switch (tag) {
            case 0: { throw pb::InvalidProtocolBufferException.InvalidTag(); }
            default: {
              if (pb::WireFormat.IsEndGroupTag(tag)) { if (unknownFields != null) { this.UnknownFields = unknownFields.Build(); } return this; }
              if (unknownFields == null) { unknownFields = pb::UnknownFieldSet.CreateBuilder(this.UnknownFields); }
              ParseUnknownField(input, unknownFields, extensionRegistry, tag, field_name);
              break; }
            case 10: { result.hasEmail = input.ReadString(ref result.email_); break; }
            case 18: { result.hasToken = input.ReadString(ref result.token_); break; }
            case 26: { result.hasDomainPrefix = input.ReadString(ref result.domainPrefix_); break; }
          }
        }
        if (unknownFields != null) { this.UnknownFields = unknownFields.Build(); }
        return this; }
      public bool HasEmail { get { return result.hasEmail; } }
      public string Email { get { return result.Email; } set { SetEmail(value); } }
      /// <summary>
      /// ThrowIfNull runs before PrepareBuilder, so passing null throws without triggering a copy
      /// or leaving partial changes behind.
      /// </summary>
      public Builder SetEmail(string value) { pb::ThrowHelper.ThrowIfNull(value, "value"); PrepareBuilder(); result.hasEmail = true; result.email_ = value; return this; }
      public Builder ClearEmail() { PrepareBuilder(); result.hasEmail = false; result.email_ = ""; return this; }
      public bool HasToken { get { return result.hasToken; } }
      public string Token { get { return result.Token; } set { SetToken(value); } }
      public Builder SetToken(string value) { pb::ThrowHelper.ThrowIfNull(value, "value"); PrepareBuilder(); result.hasToken = true; result.token_ = value; return this; }
      public Builder ClearToken() { PrepareBuilder(); result.hasToken = false; result.token_ = ""; return this; }
      public bool HasDomainPrefix { get { return result.hasDomainPrefix; } }
      public string DomainPrefix { get { return result.DomainPrefix; } set { SetDomainPrefix(value); } }
      public Builder SetDomainPrefix(string value) { pb::ThrowHelper.ThrowIfNull(value, "value"); PrepareBuilder(); result.hasDomainPrefix = true; result.domainPrefix_ = value; return this; }
      /// <summary>
      /// Clearing resets both the flag and the value: HasDomainPrefix turns false and DomainPrefix
      /// reads as the empty string.
      /// </summary>
      public Builder ClearDomainPrefix() { PrepareBuilder(); result.hasDomainPrefix = false; result.domainPrefix_ = ""; return this; }
    }
    /// <summary>
    /// Forces Protocol's static setup before the descriptor slot for this type is used.
    /// </summary>
    static LogonToken() { object.ReferenceEquals(global::PelvaVio.Client.Communications.Proto.Generated.Protocol.Descriptor, null); }
  }
  public sealed partial class ServerInfoRequest : pb::GeneratedMessage<ServerInfoRequest, ServerInfoRequest.Builder> {
    /// <summary>
    /// Request with no fields at all. Its serialized form holds only unknown fields: a freshly
    /// created instance is zero bytes long, while one parsed from input carrying extra fields
    /// writes them back unchanged.
    /// </summary>
    private ServerInfoRequest() { }
    private static readonly ServerInfoRequest defaultInstance = new ServerInfoRequest().MakeReadOnly();
    /// <summary>
    /// Empty name and tag arrays. BinarySearch on an empty array returns a negative number, so
    /// every field the input names goes to the unknown set.
    /// </summary>
    private static readonly string[] _serverInfoRequestFieldNames = new string[] {  };
    private static readonly uint[] _serverInfoRequestFieldTags = new uint[] {  };
    public static ServerInfoRequest DefaultInstance { get { return defaultInstance; } }
    public override ServerInfoRequest DefaultInstanceForType { get { return DefaultInstance; } }
    protected override ServerInfoRequest ThisMessage { get { return this; } }
    public static pbd::MessageDescriptor Descriptor { get { return global::PelvaVio.Client.Communications.Proto.Generated.Protocol.internal__static_PelvaVio_Client_ProtoBuffers_ServerInfoRequest__Descriptor; } }
    protected override pb::FieldAccess.FieldAccessorTable<ServerInfoRequest, ServerInfoRequest.Builder> InternalFieldAccessors { get { return global::PelvaVio.Client.Communications.Proto.Generated.Protocol.internal__static_PelvaVio_Client_ProtoBuffers_ServerInfoRequest__FieldAccessorTable; } }
    public override bool IsInitialized { get {
      return true; } }
    public override void WriteTo(pb::ICodedOutputStream output) {
      int size = SerializedSize;
      string[] field_names = _serverInfoRequestFieldNames;
      // Only unknown fields are written, since the type declares none of its own.
      UnknownFields.WriteTo(output);
    }
    private int memoizedSerializedSize = -1;
    public override int SerializedSize { get {
      int size = memoizedSerializedSize;
      if (size != -1) return size;
      size = 0;
      // The size equals the unknown fields' size, which is 0 for a freshly created instance.
      size += UnknownFields.SerializedSize;
      memoizedSerializedSize = size;
      return size; } }
    public static ServerInfoRequest ParseFrom(pb::ByteString data) { return ((Builder) CreateBuilder().MergeFrom(data)).BuildParsed(); }
    public static ServerInfoRequest ParseFrom(pb::ByteString data, pb::ExtensionRegistry extensionRegistry) { return ((Builder) CreateBuilder().MergeFrom(data, extensionRegistry)).BuildParsed(); }
    public static ServerInfoRequest ParseFrom(byte[] data) { return ((Builder) CreateBuilder().MergeFrom(data)).BuildParsed(); }
    public static ServerInfoRequest ParseFrom(byte[] data, pb::ExtensionRegistry extensionRegistry) { return ((Builder) CreateBuilder().MergeFrom(data, extensionRegistry)).BuildParsed(); }
    public static ServerInfoRequest ParseFrom(global::System.IO.Stream input) { return ((Builder) CreateBuilder().MergeFrom(input)).BuildParsed(); }
    public static ServerInfoRequest ParseFrom(global::System.IO.Stream input, pb::ExtensionRegistry extensionRegistry) { return ((Builder) CreateBuilder().MergeFrom(input, extensionRegistry)).BuildParsed(); }
    public static ServerInfoRequest ParseFrom(pb::ICodedInputStream input) { return ((Builder) CreateBuilder().MergeFrom(input)).BuildParsed(); }
    public static ServerInfoRequest ParseFrom(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) { return ((Builder) CreateBuilder().MergeFrom(input, extensionRegistry)).BuildParsed(); }
    public static ServerInfoRequest ParseDelimitedFrom(global::System.IO.Stream input) { return CreateBuilder().MergeDelimitedFrom(input).BuildParsed(); }
    public static ServerInfoRequest ParseDelimitedFrom(global::System.IO.Stream input, pb::ExtensionRegistry extensionRegistry) { return CreateBuilder().MergeDelimitedFrom(input, extensionRegistry).BuildParsed(); }
    private ServerInfoRequest MakeReadOnly() {
      return this; }
    public static Builder CreateBuilder() { return new Builder(); }
    public override Builder ToBuilder() { return CreateBuilder(this); }
    public override Builder CreateBuilderForType() { return new Builder(); }
    public static Builder CreateBuilder(ServerInfoRequest prototype) { return new Builder(prototype); }
    public sealed partial class Builder : pb::GeneratedBuilder<ServerInfoRequest, Builder> {
      protected override Builder ThisBuilder { get { return this; } }
      public Builder() { result = DefaultInstance; resultIsReadOnly = true; }
      internal Builder(ServerInfoRequest cloneFrom) { result = cloneFrom; resultIsReadOnly = true; }
      private bool resultIsReadOnly;
      private ServerInfoRequest result;
      private ServerInfoRequest PrepareBuilder() {
        if (resultIsReadOnly) { ServerInfoRequest original = result; result = new ServerInfoRequest(); resultIsReadOnly = false; MergeFrom(original); }
        return result; }
      public override bool IsInitialized { get { return result.IsInitialized; } }
      protected override ServerInfoRequest MessageBeingBuilt { get { return PrepareBuilder(); } }
      public override Builder Clear() { result = DefaultInstance; resultIsReadOnly = true; return this; }
      public override Builder Clone() { if (resultIsReadOnly) { return new Builder(result); } else { return new Builder().MergeFrom(result); } }
      public override pbd::MessageDescriptor DescriptorForType { get { return global::PelvaVio.Client.Communications.Proto.ServerInfoRequest.Descriptor; } }
      public override ServerInfoRequest DefaultInstanceForType { get { return global::PelvaVio.Client.Communications.Proto.ServerInfoRequest.DefaultInstance; } }
      public override ServerInfoRequest BuildPartial() { if (resultIsReadOnly) { return result; } resultIsReadOnly = true; return result.MakeReadOnly(); }
      public override Builder MergeFrom(pb::IMessage other) { if (other is ServerInfoRequest) { return MergeFrom((ServerInfoRequest) other); } else { base.MergeFrom(other); return this; } }
      public override Builder MergeFrom(ServerInfoRequest other) {
        // Nothing but unknown fields can be carried over, as no fields are declared.
        if (other == global::PelvaVio.Client.Communications.Proto.ServerInfoRequest.DefaultInstance) return this;
        PrepareBuilder();
        this.MergeUnknownFields(other.UnknownFields);
        return this; }
      public override Builder MergeFrom(pb::ICodedInputStream input) { return MergeFrom(input, pb::ExtensionRegistry.Empty); }
      public override Builder MergeFrom(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
        PrepareBuilder();
        pb::UnknownFieldSet.Builder unknownFields = null;
        uint tag;
        string field_name;
        // With no known tags, every non-zero tag that is not an end-group tag falls to the default
        // branch and is stored as unknown.
        while (input.ReadTag(out tag, out field_name)) {
          if(tag == 0 && field_name != null) {
            int field_ordinal = global::System.Array.BinarySearch(_serverInfoRequestFieldNames, field_name, global::System.StringComparer.Ordinal);
            if(field_ordinal >= 0) tag = _serverInfoRequestFieldTags[field_ordinal];
            else {
              if (unknownFields == null) { unknownFields = pb::UnknownFieldSet.CreateBuilder(this.UnknownFields); }
              ParseUnknownField(input, unknownFields, extensionRegistry, tag, field_name);
              continue;
            }
          }
          switch (tag) {
            case 0: { throw pb::InvalidProtocolBufferException.InvalidTag(); }
            default: {
              if (pb::WireFormat.IsEndGroupTag(tag)) { if (unknownFields != null) { this.UnknownFields = unknownFields.Build(); } return this; }
              if (unknownFields == null) { unknownFields = pb::UnknownFieldSet.CreateBuilder(this.UnknownFields); }
              ParseUnknownField(input, unknownFields, extensionRegistry, tag, field_name);
              break; }
          }
        }
        if (unknownFields != null) { this.UnknownFields = unknownFields.Build(); }
        return this; }
    }
    /// <summary>
    /// Forces Protocol's static setup before this type's descriptor slot is read.
    /// </summary>
    static ServerInfoRequest() { object.ReferenceEquals(global::PelvaVio.Client.Communications.Proto.Generated.Protocol.Descriptor, null); }
  }
  public sealed partial class ServerInfoReply : pb::GeneratedMessage<ServerInfoReply, ServerInfoReply.Builder> {
    /// <summary>
    /// Reply with an int64, an int32, a string and a nested UserInfo message, numbers 1 to 4.
    /// Because of the nested field, IsInitialized and merging depend on UserInfo as well.
    /// </summary>
    private ServerInfoReply() { }
    private static readonly ServerInfoReply defaultInstance = new ServerInfoReply().MakeReadOnly();
    /// <summary>
    /// The sorted names happen to match field order here. Tags 8 and 16 are varints for the int64
    /// and the int32; 26 and 34 are length-delimited, for the string and the nested message.
    /// </summary>
    private static readonly string[] _serverInfoReplyFieldNames = new string[] { "max_file_size", "recommended_file_chunking", "server_version", "user_info" };
    private static readonly uint[] _serverInfoReplyFieldTags = new uint[] { 8, 16, 26, 34 };
    public static ServerInfoReply DefaultInstance { get { return defaultInstance; } }
    public override ServerInfoReply DefaultInstanceForType { get { return DefaultInstance; } }
    protected override ServerInfoReply ThisMessage { get { return this; } }
    public static pbd::MessageDescriptor Descriptor { get { return global::PelvaVio.Client.Communications.Proto.Generated.Protocol.internal__static_PelvaVio_Client_ProtoBuffers_ServerInfoReply__Descriptor; } }
    protected override pb::FieldAccess.FieldAccessorTable<ServerInfoReply, ServerInfoReply.Builder> InternalFieldAccessors { get { return global::PelvaVio.Client.Communications.Proto.Generated.Protocol.internal__static_PelvaVio_Client_ProtoBuffers_ServerInfoReply__FieldAccessorTable; } }
    public const int MaxFileSizeFieldNumber = 1;
    private bool hasMaxFileSize;
    private long maxFileSize_ = 0L;
    public bool HasMaxFileSize { get { return hasMaxFileSize; } }
    public long MaxFileSize { get { return maxFileSize_; } }
    public const int RecommendedFileChunkingFieldNumber = 2;
    private bool hasRecommendedFileChunking;
    private int recommendedFileChunking_ = 0;
    public bool HasRecommendedFileChunking { get { return hasRecommendedFileChunking; } }
    public int RecommendedFileChunking { get { return recommendedFileChunking_; } }
    public const int ServerVersionFieldNumber = 3;
    private bool hasServerVersion;
    private string serverVersion_ = "";
    public bool HasServerVersion { get { return hasServerVersion; } }
    public string ServerVersion { get { return serverVersion_; } }
    public const int UserInfoFieldNumber = 4;
    private bool hasUserInfo;
    /// <summary>
    /// Holds null until set. The UserInfo getter substitutes UserInfo.DefaultInstance for null, so
    /// readers get an empty message; HasUserInfo is how to tell that the field is absent.
    /// </summary>
    private global::PelvaVio.Client.Communications.Proto.UserInfo userInfo_;
    public bool HasUserInfo { get { return hasUserInfo; } }
    public global::PelvaVio.Client.Communications.Proto.UserInfo UserInfo { get { return userInfo_ ?? global::PelvaVio.Client.Communications.Proto.UserInfo.DefaultInstance; } }
    public override bool IsInitialized { get {
      // Checks the nested message only when it is present. UserInfo.IsInitialized returns true
      // unconditionally, so this property also returns true in every case as long as that stays
      // so.
      if (HasUserInfo) { if (!UserInfo.IsInitialized) return false; }
      return true; } }
    public override void WriteTo(pb::ICodedOutputStream output) {
      int size = SerializedSize;
      string[] field_names = _serverInfoReplyFieldNames;
      if (hasMaxFileSize) { output.WriteInt64(1, field_names[0], MaxFileSize); }
      if (hasRecommendedFileChunking) { output.WriteInt32(2, field_names[1], RecommendedFileChunking); }
      if (hasServerVersion) { output.WriteString(3, field_names[2], ServerVersion); }
      // WriteMessage puts out the tag, then the nested message's length, then the nested bytes.
      if (hasUserInfo) { output.WriteMessage(4, field_names[3], UserInfo); }
      UnknownFields.WriteTo(output);
    }
    private int memoizedSerializedSize = -1;
    public override int SerializedSize { get {
      int size = memoizedSerializedSize;
      if (size != -1) return size;
      size = 0;
      // ComputeInt64Size counts a varint. MaxFileSize 1048576 (2^20) needs 21 bits, which is 3
      // varint bytes, so with the tag the field takes 4 bytes.
      if (hasMaxFileSize) { size += pb::CodedOutputStream.ComputeInt64Size(1, MaxFileSize); }
      if (hasRecommendedFileChunking) { size += pb::CodedOutputStream.ComputeInt32Size(2, RecommendedFileChunking); }
      if (hasServerVersion) { size += pb::CodedOutputStream.ComputeStringSize(3, ServerVersion); }
      // ComputeMessageSize is tag + length prefix + nested size. A UserInfo with only UserId "u1"
      // has size 1 + 1 + 2 = 4, so this field adds 1 + 1 + 4 = 6.
      if (hasUserInfo) { size += pb::CodedOutputStream.ComputeMessageSize(4, UserInfo); }
      size += UnknownFields.SerializedSize;
      memoizedSerializedSize = size;
      return size; } }
    public static ServerInfoReply ParseFrom(pb::ByteString data) { return ((Builder) CreateBuilder().MergeFrom(data)).BuildParsed(); }
    public static ServerInfoReply ParseFrom(pb::ByteString data, pb::ExtensionRegistry extensionRegistry) { return ((Builder) CreateBuilder().MergeFrom(data, extensionRegistry)).BuildParsed(); }
    public static ServerInfoReply ParseFrom(byte[] data) { return ((Builder) CreateBuilder().MergeFrom(data)).BuildParsed(); }
    public static ServerInfoReply ParseFrom(byte[] data, pb::ExtensionRegistry extensionRegistry) { return ((Builder) CreateBuilder().MergeFrom(data, extensionRegistry)).BuildParsed(); }
    public static ServerInfoReply ParseFrom(global::System.IO.Stream input) { return ((Builder) CreateBuilder().MergeFrom(input)).BuildParsed(); }
    public static ServerInfoReply ParseFrom(global::System.IO.Stream input, pb::ExtensionRegistry extensionRegistry) { return ((Builder) CreateBuilder().MergeFrom(input, extensionRegistry)).BuildParsed(); }
    public static ServerInfoReply ParseFrom(pb::ICodedInputStream input) { return ((Builder) CreateBuilder().MergeFrom(input)).BuildParsed(); }
    public static ServerInfoReply ParseFrom(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) { return ((Builder) CreateBuilder().MergeFrom(input, extensionRegistry)).BuildParsed(); }
    public static ServerInfoReply ParseDelimitedFrom(global::System.IO.Stream input) { return CreateBuilder().MergeDelimitedFrom(input).BuildParsed(); }
    public static ServerInfoReply ParseDelimitedFrom(global::System.IO.Stream input, pb::ExtensionRegistry extensionRegistry) { return CreateBuilder().MergeDelimitedFrom(input, extensionRegistry).BuildParsed(); }
    private ServerInfoReply MakeReadOnly() {
      return this; }
    public static Builder CreateBuilder() { return new Builder(); }
    public override Builder ToBuilder() { return CreateBuilder(this); }
    public override Builder CreateBuilderForType() { return new Builder(); }
    public static Builder CreateBuilder(ServerInfoReply prototype) { return new Builder(prototype); }
    public sealed partial class Builder : pb::GeneratedBuilder<ServerInfoReply, Builder> {
      protected override Builder ThisBuilder { get { return this; } }
      public Builder() { result = DefaultInstance; resultIsReadOnly = true; }
      internal Builder(ServerInfoReply cloneFrom) { result = cloneFrom; resultIsReadOnly = true; }
      private bool resultIsReadOnly;
      private ServerInfoReply result;
      private ServerInfoReply PrepareBuilder() {
        if (resultIsReadOnly) { ServerInfoReply original = result; result = new ServerInfoReply(); resultIsReadOnly = false; MergeFrom(original); }
        return result; }
      public override bool IsInitialized { get { return result.IsInitialized; } }
      protected override ServerInfoReply MessageBeingBuilt { get { return PrepareBuilder(); } }
      public override Builder Clear() { result = DefaultInstance; resultIsReadOnly = true; return this; }
      public override Builder Clone() { if (resultIsReadOnly) { return new Builder(result); } else { return new Builder().MergeFrom(result); } }
      public override pbd::MessageDescriptor DescriptorForType { get { return global::PelvaVio.Client.Communications.Proto.ServerInfoReply.Descriptor; } }
      public override ServerInfoReply DefaultInstanceForType { get { return global::PelvaVio.Client.Communications.Proto.ServerInfoReply.DefaultInstance; } }
      public override ServerInfoReply BuildPartial() { if (resultIsReadOnly) { return result; } resultIsReadOnly = true; return result.MakeReadOnly(); }
      public override Builder MergeFrom(pb::IMessage other) { if (other is ServerInfoReply) { return MergeFrom((ServerInfoReply) other); } else { base.MergeFrom(other); return this; } }
      public override Builder MergeFrom(ServerInfoReply other) {
        if (other == global::PelvaVio.Client.Communications.Proto.ServerInfoReply.DefaultInstance) return this;
        PrepareBuilder();
        if (other.HasMaxFileSize) { MaxFileSize = other.MaxFileSize; }
        if (other.HasRecommendedFileChunking) { RecommendedFileChunking = other.RecommendedFileChunking; }
        if (other.HasServerVersion) { ServerVersion = other.ServerVersion; }
        // The nested message is merged rather than replaced. MergeUserInfo combines it field by
        // field, so a UserId already here survives if other's UserInfo carries only Email.
        if (other.HasUserInfo) { MergeUserInfo(other.UserInfo); }
        this.MergeUnknownFields(other.UnknownFields);
        return this; }
      public override Builder MergeFrom(pb::ICodedInputStream input) { return MergeFrom(input, pb::ExtensionRegistry.Empty); }
      public override Builder MergeFrom(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
        PrepareBuilder();
        pb::UnknownFieldSet.Builder unknownFields = null;
        uint tag;
        string field_name;
        while (input.ReadTag(out tag, out field_name)) {
          if(tag == 0 && field_name != null) {
            int field_ordinal = global::System.Array.BinarySearch(_serverInfoReplyFieldNames, field_name, global::System.StringComparer.Ordinal);
            if(field_ordinal >= 0) tag = _serverInfoReplyFieldTags[field_ordinal];
            else {
              if (unknownFields == null) { unknownFields = pb::UnknownFieldSet.CreateBuilder(this.UnknownFields); }
              ParseUnknownField(input, unknownFields, extensionRegistry, tag, field_name);
              continue;
            }
          }
          switch (tag) {
            case 0: { throw pb::InvalidProtocolBufferException.InvalidTag(); }
            default: {
              if (pb::WireFormat.IsEndGroupTag(tag)) { if (unknownFields != null) { this.UnknownFields = unknownFields.Build(); } return this; }
              if (unknownFields == null) { unknownFields = pb::UnknownFieldSet.CreateBuilder(this.UnknownFields); }
              ParseUnknownField(input, unknownFields, extensionRegistry, tag, field_name);
              break; }
            case 8: { result.hasMaxFileSize = input.ReadInt64(ref result.maxFileSize_); break; }
            case 16: { result.hasRecommendedFileChunking = input.ReadInt32(ref result.recommendedFileChunking_); break; }
            case 26: { result.hasServerVersion = input.ReadString(ref result.serverVersion_); break; }
            // For a nested message field, the decoder seeds a sub-builder with any UserInfo
            // already present, reads the embedded bytes into it, then stores the result. Two
            // occurrences of field 4 on the wire therefore merge, as protobuf requires for
            // singular message fields. Assigning through the UserInfo property goes through
            // SetUserInfo, which also sets the presence flag.
            case 34: { global::PelvaVio.Client.Communications.Proto.UserInfo.Builder subBuilder = global::PelvaVio.Client.Communications.Proto.UserInfo.CreateBuilder(); if (result.hasUserInfo) { subBuilder.MergeFrom(UserInfo); } input.ReadMessage(subBuilder, extensionRegistry); UserInfo = subBuilder.BuildPartial(); break; }
          }
        }
        if (unknownFields != null) { this.UnknownFields = unknownFields.Build(); }
        return this; }
      public bool HasMaxFileSize { get { return result.hasMaxFileSize; } }
      public long MaxFileSize { get { return result.MaxFileSize; } set { SetMaxFileSize(value); } }
      public Builder SetMaxFileSize(long value) { PrepareBuilder(); result.hasMaxFileSize = true; result.maxFileSize_ = value; return this; }
      public Builder ClearMaxFileSize() { PrepareBuilder(); result.hasMaxFileSize = false; result.maxFileSize_ = 0L; return this; }
      public bool HasRecommendedFileChunking { get { return result.hasRecommendedFileChunking; } }
      public int RecommendedFileChunking { get { return result.RecommendedFileChunking; } set { SetRecommendedFileChunking(value); } }
      public Builder SetRecommendedFileChunking(int value) { PrepareBuilder(); result.hasRecommendedFileChunking = true; result.recommendedFileChunking_ = value; return this; }
      public Builder ClearRecommendedFileChunking() { PrepareBuilder(); result.hasRecommendedFileChunking = false; result.recommendedFileChunking_ = 0; return this; }
      public bool HasServerVersion { get { return result.hasServerVersion; } }
      public string ServerVersion { get { return result.ServerVersion; } set { SetServerVersion(value); } }
      public Builder SetServerVersion(string value) { pb::ThrowHelper.ThrowIfNull(value, "value"); PrepareBuilder(); result.hasServerVersion = true; result.serverVersion_ = value; return this; }
      public Builder ClearServerVersion() { PrepareBuilder(); result.hasServerVersion = false; result.serverVersion_ = ""; return this; }
      public bool HasUserInfo { get { return result.hasUserInfo; } }
      public global::PelvaVio.Client.Communications.Proto.UserInfo UserInfo { get { return result.UserInfo; } set { SetUserInfo(value); } }
      /// <summary>
      /// Stores the given instance itself; the reference is kept, not copied. Built messages are
      /// not changed afterwards, so sharing them is sound.
      /// </summary>
      public Builder SetUserInfo(global::PelvaVio.Client.Communications.Proto.UserInfo value) { pb::ThrowHelper.ThrowIfNull(value, "value"); PrepareBuilder(); result.hasUserInfo = true; result.userInfo_ = value; return this; }
      /// <summary>
      /// Calls Build on the given builder and stores the result. Later changes to that builder do
      /// not reach this field, because its next setter copies before writing.
      /// </summary>
      public Builder SetUserInfo(global::PelvaVio.Client.Communications.Proto.UserInfo.Builder builderForValue) { pb::ThrowHelper.ThrowIfNull(builderForValue, "builderForValue"); PrepareBuilder(); result.hasUserInfo = true; result.userInfo_ = builderForValue.Build(); return this; }
      /// <summary>
      /// Merges field by field only when a UserInfo other than the default instance is already set;
      /// otherwise it just takes value. Example: an existing {UserId="7"} merged with {Email="x"}
      /// gives {UserId="7", Email="x"}. The merged result is a new instance, so neither input is
      /// modified.
      /// </summary>
      public Builder MergeUserInfo(global::PelvaVio.Client.Communications.Proto.UserInfo value) { pb::ThrowHelper.ThrowIfNull(value, "value"); PrepareBuilder(); if (result.hasUserInfo && result.userInfo_ != global::PelvaVio.Client.Communications.Proto.UserInfo.DefaultInstance) { result.userInfo_ = global::PelvaVio.Client.Communications.Proto.UserInfo.CreateBuilder(result.userInfo_).MergeFrom(value).BuildPartial(); } else { result.userInfo_ = value; } result.hasUserInfo = true; return this; }
      /// <summary>
      /// Sets the field back to null, which the getter maps to UserInfo.DefaultInstance.
      /// </summary>
      public Builder ClearUserInfo() { PrepareBuilder(); result.hasUserInfo = false; result.userInfo_ = null; return this; }
    }
    /// <summary>
    /// Forces Protocol's static setup before the descriptor slot for this type is read.
    /// </summary>
    static ServerInfoReply() { object.ReferenceEquals(global::PelvaVio.Client.Communications.Proto.Generated.Protocol.Descriptor, null); }
  }
  public sealed partial class UserInfo : pb::GeneratedMessage<UserInfo, UserInfo.Builder> {
    /// <summary>
    /// Three optional strings, numbers 1 to 3, carried inside ServerInfoReply as field 4. It has no
    /// nested or repeated fields, so its IsInitialized is constant.
    /// </summary>
    private UserInfo() { }
    private static readonly UserInfo defaultInstance = new UserInfo().MakeReadOnly();
    /// <summary>
    /// Sorted order reverses the field order here, so the tags read 26, 18, 10: display_name is
    /// field 3 and user_id is field 1.
    /// </summary>
    private static readonly string[] _userInfoFieldNames = new string[] { "display_name", "email", "user_id" };
    private static readonly uint[] _userInfoFieldTags = new uint[] { 26, 18, 10 };
    public static UserInfo DefaultInstance { get { return defaultInstance; } }
    public override UserInfo DefaultInstanceForType { get { return DefaultInstance; } }
    protected override UserInfo ThisMessage { get { return this; } }
    public static pbd::MessageDescriptor Descriptor { get { return global::PelvaVio.Client.Communications.Proto.Generated.Protocol.internal__static_PelvaVio_Client_ProtoBuffers_UserInfo__Descriptor; } }
    protected override pb::FieldAccess.FieldAccessorTable<UserInfo, UserInfo.Builder> InternalFieldAccessors { get { return global::PelvaVio.Client.Communications.Proto.Generated.Protocol.internal__static_PelvaVio_Client_ProtoBuffers_UserInfo__FieldAccessorTable; } }
    public const int UserIdFieldNumber = 1;
    private bool hasUserId;
    private string userId_ = "";
    public bool HasUserId { get { return hasUserId; } }
    public string UserId { get { return userId_; } }
    public const int EmailFieldNumber = 2;
    private bool hasEmail;
    private string email_ = "";
    public bool HasEmail { get { return hasEmail; } }
    public string Email { get { return email_; } }
    public const int DisplayNameFieldNumber = 3;
    private bool hasDisplayName;
    private string displayName_ = "";
    public bool HasDisplayName { get { return hasDisplayName; } }
    public string DisplayName { get { return displayName_; } }
    public override bool IsInitialized { get {
      return true; } }
    public override void WriteTo(pb::ICodedOutputStream output) {
      int size = SerializedSize;
      string[] field_names = _userInfoFieldNames;
      // Written in field order 1, 2, 3, with names taken from indices 2, 1 and 0.
      if (hasUserId) { output.WriteString(1, field_names[2], UserId); }
      if (hasEmail) { output.WriteString(2, field_names[1], Email); }
      if (hasDisplayName) { output.WriteString(3, field_names[0], DisplayName); }
      UnknownFields.WriteTo(output);
    }
    private int memoizedSerializedSize = -1;
    public override int SerializedSize { get {
      int size = memoizedSerializedSize;
      if (size != -1) return size;
      size = 0;
      // UserId "u1" alone gives 1 + 1 + 2 = 4 bytes. That is the nested size ServerInfoReply adds,
      // with its own tag and length prefix, when it carries this message.
      if (hasUserId) { size += pb::CodedOutputStream.ComputeStringSize(1, UserId); }
      if (hasEmail) { size += pb::CodedOutputStream.ComputeStringSize(2, Email); }
      if (hasDisplayName) { size += pb::CodedOutputStream.ComputeStringSize(3, DisplayName); }
      size += UnknownFields.SerializedSize;
      memoizedSerializedSize = size;
      return size; } }
    public static UserInfo ParseFrom(pb::ByteString data) { return ((Builder) CreateBuilder().MergeFrom(data)).BuildParsed(); }
    public static UserInfo ParseFrom(pb::ByteString data, pb::ExtensionRegistry extensionRegistry) { return ((Builder) CreateBuilder().MergeFrom(data, extensionRegistry)).BuildParsed(); }
    public static UserInfo ParseFrom(byte[] data) { return ((Builder) CreateBuilder().MergeFrom(data)).BuildParsed(); }
    public static UserInfo ParseFrom(byte[] data, pb::ExtensionRegistry extensionRegistry) { return ((Builder) CreateBuilder().MergeFrom(data, extensionRegistry)).BuildParsed(); }
    public static UserInfo ParseFrom(global::System.IO.Stream input) { return ((Builder) CreateBuilder().MergeFrom(input)).BuildParsed(); }
    public static UserInfo ParseFrom(global::System.IO.Stream input, pb::ExtensionRegistry extensionRegistry) { return ((Builder) CreateBuilder().MergeFrom(input, extensionRegistry)).BuildParsed(); }
    public static UserInfo ParseFrom(pb::ICodedInputStream input) { return ((Builder) CreateBuilder().MergeFrom(input)).BuildParsed(); }
    public static UserInfo ParseFrom(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) { return ((Builder) CreateBuilder().MergeFrom(input, extensionRegistry)).BuildParsed(); }
    public static UserInfo ParseDelimitedFrom(global::System.IO.Stream input) { return CreateBuilder().MergeDelimitedFrom(input).BuildParsed(); }
    public static UserInfo ParseDelimitedFrom(global::System.IO.Stream input, pb::ExtensionRegistry extensionRegistry) { return CreateBuilder().MergeDelimitedFrom(input, extensionRegistry).BuildParsed(); }
    private UserInfo MakeReadOnly() {
      return this; }
    public static Builder CreateBuilder() { return new Builder(); }
    public override Builder ToBuilder() { return CreateBuilder(this); }
    public override Builder CreateBuilderForType() { return new Builder(); }
    public static Builder CreateBuilder(UserInfo prototype) { return new Builder(prototype); }
    public sealed partial class Builder : pb::GeneratedBuilder<UserInfo, Builder> {
      protected override Builder ThisBuilder { get { return this; } }
      public Builder() { result = DefaultInstance; resultIsReadOnly = true; }
      internal Builder(UserInfo cloneFrom) { result = cloneFrom; resultIsReadOnly = true; }
      private bool resultIsReadOnly;
      private UserInfo result;
      private UserInfo PrepareBuilder() {
        if (resultIsReadOnly) { UserInfo original = result; result = new UserInfo(); resultIsReadOnly = false; MergeFrom(original); }
        return result; }
      public override bool IsInitialized { get { return result.IsInitialized; } }
      protected override UserInfo MessageBeingBuilt { get { return PrepareBuilder(); } }
      public override Builder Clear() { result = DefaultInstance; resultIsReadOnly = true; return this; }
      public override Builder Clone() { if (resultIsReadOnly) { return new Builder(result); } else { return new Builder().MergeFrom(result); } }
      public override pbd::MessageDescriptor DescriptorForType { get { return global::PelvaVio.Client.Communications.Proto.UserInfo.Descriptor; } }
      public override UserInfo DefaultInstanceForType { get { return global::PelvaVio.Client.Communications.Proto.UserInfo.DefaultInstance; } }
      public override UserInfo BuildPartial() { if (resultIsReadOnly) { return result; } resultIsReadOnly = true; return result.MakeReadOnly(); }
      public override Builder MergeFrom(pb::IMessage other) { if (other is UserInfo) { return MergeFrom((UserInfo) other); } else { base.MergeFrom(other); return this; } }
      public override Builder MergeFrom(UserInfo other) {
        if (other == global::PelvaVio.Client.Communications.Proto.UserInfo.DefaultInstance) return this;
        PrepareBuilder();
        // Present fields in other overwrite; absent ones leave the existing values. MergeUserInfo
        // in ServerInfoReply relies on this to combine two records.
        if (other.HasUserId) { UserId = other.UserId; }
        if (other.HasEmail) { Email = other.Email; }
        if (other.HasDisplayName) { DisplayName = other.DisplayName; }
        this.MergeUnknownFields(other.UnknownFields);
        return this; }
      public override Builder MergeFrom(pb::ICodedInputStream input) { return MergeFrom(input, pb::ExtensionRegistry.Empty); }
      public override Builder MergeFrom(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
        PrepareBuilder();
        pb::UnknownFieldSet.Builder unknownFields = null;
        uint tag;
        string field_name;
        while (input.ReadTag(out tag, out field_name)) {
          if(tag == 0 && field_name != null) {
            int field_ordinal = global::System.Array.BinarySearch(_userInfoFieldNames, field_name, global::System.StringComparer.Ordinal);
            if(field_ordinal >= 0) tag = _userInfoFieldTags[field_ordinal];
            else {
              if (unknownFields == null) { unknownFields = pb::UnknownFieldSet.CreateBuilder(this.UnknownFields); }
              ParseUnknownField(input, unknownFields, extensionRegistry, tag, field_name);
              continue;
            }
          }
          switch (tag) {
            case 0: { throw pb::InvalidProtocolBufferException.InvalidTag(); }
            default: {
              if (pb::WireFormat.IsEndGroupTag(tag)) { if (unknownFields != null) { this.UnknownFields = unknownFields.Build(); } return this; }
              if (unknownFields == null) { unknownFields = pb::UnknownFieldSet.CreateBuilder(this.UnknownFields); }
              ParseUnknownField(input, unknownFields, extensionRegistry, tag, field_name);
              break; }
            // Tags 10, 18 and 26 map to fields 1, 2 and 3. A later occurrence of the same tag
            // overwrites the earlier value.
            case 10: { result.hasUserId = input.ReadString(ref result.userId_); break; }
            case 18: { result.hasEmail = input.ReadString(ref result.email_); break; }
            case 26: { result.hasDisplayName = input.ReadString(ref result.displayName_); break; }
          }
        }
        if (unknownFields != null) { this.UnknownFields = unknownFields.Build(); }
        return this; }
      public bool HasUserId { get { return result.hasUserId; } }
      public string UserId { get { return result.UserId; } set { SetUserId(value); } }
      /// <summary>
      /// Null is rejected before PrepareBuilder, so a failed call neither copies nor changes
      /// anything.
      /// </summary>
      public Builder SetUserId(string value) { pb::ThrowHelper.ThrowIfNull(value, "value"); PrepareBuilder(); result.hasUserId = true; result.userId_ = value; return this; }
      public Builder ClearUserId() { PrepareBuilder(); result.hasUserId = false; result.userId_ = ""; return this; }
      public bool HasEmail { get { return result.hasEmail; } }
      public string Email { get { return result.Email; } set { SetEmail(value); } }
      public Builder SetEmail(string value) { pb::ThrowHelper.ThrowIfNull(value, "value"); PrepareBuilder(); result.hasEmail = true; result.email_ = value; return this; }
      public Builder ClearEmail() { PrepareBuilder(); result.hasEmail = false; result.email_ = ""; return this; }
      public bool HasDisplayName { get { return result.hasDisplayName; } }
      public string DisplayName { get { return result.DisplayName; } set { SetDisplayName(value); } }
      public Builder SetDisplayName(string value) { pb::ThrowHelper.ThrowIfNull(value, "value"); PrepareBuilder(); result.hasDisplayName = true; result.displayName_ = value; return this; }
      public Builder ClearDisplayName() { PrepareBuilder(); result.hasDisplayName = false; result.displayName_ = ""; return this; }
    }
    /// <summary>
    /// Forces Protocol's static setup before the descriptor slot for this type is read.
    /// </summary>
    static UserInfo() { object.ReferenceEquals(global::PelvaVio.Client.Communications.Proto.Generated.Protocol.Descriptor, null); }
  }
  public sealed partial class ResumeTransferRequest : pb::GeneratedMessage<ResumeTransferRequest, ResumeTransferRequest.Builder> {
    /// <summary>
    /// Message with an optional string at field 1 and an optional bool at field 2.
    /// </summary>
    private ResumeTransferRequest() { }
    private static readonly ResumeTransferRequest defaultInstance = new ResumeTransferRequest().MakeReadOnly();
    /// <summary>
    /// Sorted, silent comes before upload_id, so the tags are 16 (field 2, varint) and 10 (field 1,
    /// length-delimited).
    /// </summary>
    private static readonly string[] _resumeTransferRequestFieldNames = new string[] { "silent", "upload_id" };
    private static readonly uint[] _resumeTransferRequestFieldTags = new uint[] { 16, 10 };
    public static ResumeTransferRequest DefaultInstance { get { return defaultInstance; } }
    public override ResumeTransferRequest DefaultInstanceForType { get { return DefaultInstance; } }
    protected override ResumeTransferRequest ThisMessage { get { return this; } }
    public static pbd::MessageDescriptor Descriptor { get { return global::PelvaVio.Client.Communications.Proto.Generated.Protocol.internal__static_PelvaVio_Client_ProtoBuffers_ResumeTransferRequest__Descriptor; } }
    protected override pb::FieldAccess.FieldAccessorTable<ResumeTransferRequest, ResumeTransferRequest.Builder> InternalFieldAccessors { get { return global::PelvaVio.Client.Communications.Proto.Generated.Protocol.internal__static_PelvaVio_Client_ProtoBuffers_ResumeTransferRequest__FieldAccessorTable; } }
    public const int UploadIdFieldNumber = 1;
    private bool hasUploadId;
    private string uploadId_ = "";
    public bool HasUploadId { get { return hasUploadId; } }
    public string UploadId { get { return uploadId_; } }
    public const int SilentFieldNumber = 2;
    private bool hasSilent;
    private bool silent_ = false;
    public bool HasSilent { get { return hasSilent; } }
    public bool Silent { get { return silent_; } }
    public override bool IsInitialized { get {
      return true; } }
    public override void WriteTo(pb::ICodedOutputStream output) {
      int size = SerializedSize;
      string[] field_names = _resumeTransferRequestFieldNames;
      // Field 1 takes its name from index 1 and field 2 from index 0 of the sorted array.
      if (hasUploadId) { output.WriteString(1, field_names[1], UploadId); }
      if (hasSilent) { output.WriteBool(2, field_names[0], Silent); }
      UnknownFields.WriteTo(output);
    }
    private int memoizedSerializedSize = -1;
    public override int SerializedSize { get {
      int size = memoizedSerializedSize;
      if (size != -1) return size;
      size = 0;
      if (hasUploadId) { size += pb::CodedOutputStream.ComputeStringSize(1, UploadId); }
      // Example: a 36-byte UploadId with Silent set gives (1 + 1 + 36) + 2 = 40 bytes.
      if (hasSilent) { size += pb::CodedOutputStream.ComputeBoolSize(2, Silent); }
      size += UnknownFields.SerializedSize;
      memoizedSerializedSize = size;
      return size; } }
    public static ResumeTransferRequest ParseFrom(pb::ByteString data) { return ((Builder) CreateBuilder().MergeFrom(data)).BuildParsed(); }
    public static ResumeTransferRequest ParseFrom(pb::ByteString data, pb::ExtensionRegistry extensionRegistry) { return ((Builder) CreateBuilder().MergeFrom(data, extensionRegistry)).BuildParsed(); }
    public static ResumeTransferRequest ParseFrom(byte[] data) { return ((Builder) CreateBuilder().MergeFrom(data)).BuildParsed(); }
    public static ResumeTransferRequest ParseFrom(byte[] data, pb::ExtensionRegistry extensionRegistry) { return ((Builder) CreateBuilder().MergeFrom(data, extensionRegistry)).BuildParsed(); }
    public static ResumeTransferRequest ParseFrom(global::System.IO.Stream input) { return ((Builder) CreateBuilder().MergeFrom(input)).BuildParsed(); }
    public static ResumeTransferRequest ParseFrom(global::System.IO.Stream input, pb::ExtensionRegistry extensionRegistry) { return ((Builder) CreateBuilder().MergeFrom(input, extensionRegistry)).BuildParsed(); }
    public static ResumeTransferRequest ParseFrom(pb::ICodedInputStream input) { return ((Builder) CreateBuilder().MergeFrom(input)).BuildParsed(); }
    public static ResumeTransferRequest ParseFrom(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) { return ((Builder) CreateBuilder().MergeFrom(input, extensionRegistry)).BuildParsed(); }
    public static ResumeTransferRequest ParseDelimitedFrom(global::System.IO.Stream input) { return CreateBuilder().MergeDelimitedFrom(input).BuildParsed(); }
    public static ResumeTransferRequest ParseDelimitedFrom(global::System.IO.Stream input, pb::ExtensionRegistry extensionRegistry) { return CreateBuilder().MergeDelimitedFrom(input, extensionRegistry).BuildParsed(); }
    private ResumeTransferRequest MakeReadOnly() {
      return this; }
    public static Builder CreateBuilder() { return new Builder(); }
    public override Builder ToBuilder() { return CreateBuilder(this); }
    public override Builder CreateBuilderForType() { return new Builder(); }
    public static Builder CreateBuilder(ResumeTransferRequest prototype) { return new Builder(prototype); }
    public sealed partial class Builder : pb::GeneratedBuilder<ResumeTransferRequest, Builder> {
      protected override Builder ThisBuilder { get { return this; } }
      public Builder() { result = DefaultInstance; resultIsReadOnly = true; }
      internal Builder(ResumeTransferRequest cloneFrom) { result = cloneFrom; resultIsReadOnly = true; }
      private bool resultIsReadOnly;
      private ResumeTransferRequest result;
      private ResumeTransferRequest PrepareBuilder() {
        if (resultIsReadOnly) { ResumeTransferRequest original = result; result = new ResumeTransferRequest(); resultIsReadOnly = false; MergeFrom(original); }
        return result; }
      public override bool IsInitialized { get { return result.IsInitialized; } }
      protected override ResumeTransferRequest MessageBeingBuilt { get { return PrepareBuilder(); } }
      public override Builder Clear() { result = DefaultInstance; resultIsReadOnly = true; return this; }
      public override Builder Clone() { if (resultIsReadOnly) { return new Builder(result); } else { return new Builder().MergeFrom(result); } }
      public override pbd::MessageDescriptor DescriptorForType { get { return global::PelvaVio.Client.Communications.Proto.ResumeTransferRequest.Descriptor; } }
      public override ResumeTransferRequest DefaultInstanceForType { get { return global::PelvaVio.Client.Communications.Proto.ResumeTransferRequest.DefaultInstance; } }
      public override ResumeTransferRequest BuildPartial() { if (resultIsReadOnly) { return result; } resultIsReadOnly = true; return result.MakeReadOnly(); }
      public override Builder MergeFrom(pb::IMessage other) { if (other is ResumeTransferRequest) { return MergeFrom((ResumeTransferRequest) other); } else { base.MergeFrom(other); return this; } }
      public override Builder MergeFrom(ResumeTransferRequest other) {
        if (other == global::PelvaVio.Client.Communications.Proto.ResumeTransferRequest.DefaultInstance) return this;
        PrepareBuilder();
        if (other.HasUploadId) { UploadId = other.UploadId; }
        // Silent merges on presence, so an explicit false from other overrides a true here.
        if (other.HasSilent) { Silent = other.Silent; }
        this.MergeUnknownFields(other.UnknownFields);
        return this; }
      public override Builder MergeFrom(pb::ICodedInputStream input) { return MergeFrom(input, pb::ExtensionRegistry.Empty); }
      public override Builder MergeFrom(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
        PrepareBuilder();
        pb::UnknownFieldSet.Builder unknownFields = null;
        uint tag;
        string field_name;
        while (input.ReadTag(out tag, out field_name)) {
          if(tag == 0 && field_name != null) {
            int field_ordinal = global::System.Array.BinarySearch(_resumeTransferRequestFieldNames, field_name, global::System.StringComparer.Ordinal);
            if(field_ordinal >= 0) tag = _resumeTransferRequestFieldTags[field_ordinal];
            else {
              if (unknownFields == null) { unknownFields = pb::UnknownFieldSet.CreateBuilder(this.UnknownFields); }
              ParseUnknownField(input, unknownFields, extensionRegistry, tag, field_name);
              continue;
            }
          }
          switch (tag) {
            case 0: { throw pb::InvalidProtocolBufferException.InvalidTag(); }
            default: {
              if (pb::WireFormat.IsEndGroupTag(tag)) { if (unknownFields != null) { this.UnknownFields = unknownFields.Build(); } return this; }
              if (unknownFields == null) { unknownFields = pb::UnknownFieldSet.CreateBuilder(this.UnknownFields); }
              ParseUnknownField(input, unknownFields, extensionRegistry, tag, field_name);
              break; }
            case 10: { result.hasUploadId = input.ReadString(ref result.uploadId_); break; }
            // Tag 16 is 2 << 3 | 0. A repeated occurrence replaces the earlier value.
            case 16: { result.hasSilent = input.ReadBool(ref result.silent_); break; }
          }
        }
        if (unknownFields != null) { this.UnknownFields = unknownFields.Build(); }
        return this; }
      public bool HasUploadId { get { return result.hasUploadId; } }
      public string UploadId { get { return result.UploadId; } set { SetUploadId(value); } }
      /// <summary>
      /// Rejects null before copying. ClearUploadId is the way to unset the field.
      /// </summary>
      public Builder SetUploadId(string value) { pb::ThrowHelper.ThrowIfNull(value, "value"); PrepareBuilder(); result.hasUploadId = true; result.uploadId_ = value; return this; }
      public Builder ClearUploadId() { PrepareBuilder(); result.hasUploadId = false; result.uploadId_ = ""; return this; }
      public bool HasSilent { get { return result.hasSilent; } }
      public bool Silent { get { return result.Silent; } set { SetSilent(value); } }
      /// <summary>
      /// Setting false still marks the field present, so it will be written.
      /// </summary>
      public Builder SetSilent(bool value) { PrepareBuilder(); result.hasSilent = true; result.silent_ = value; return this; }
      public Builder ClearSilent() { PrepareBuilder(); result.hasSilent = false; result.silent_ = false; return this; }
    }
    /// <summary>
    /// Forces Protocol's static setup before the descriptor slot for this type is read.
    /// </summary>
    static ResumeTransferRequest() { object.ReferenceEquals(global::PelvaVio.Client.Communications.Proto.Generated.Protocol.Descriptor, null); }
  }
  public sealed partial class Void : pb::GeneratedMessage<Void, Void.Builder> {
    /// <summary>
    /// Message with no fields, the second such type in this file after ServerInfoRequest. It
    /// carries only unknown fields, if the input holds any.
    /// </summary>
    private Void() { }
    /// <summary>
    /// The default instance is a complete message object, so a caller needing an empty payload can
    /// pass Void.DefaultInstance instead of building one.
    /// </summary>
    private static readonly Void defaultInstance = new Void().MakeReadOnly();
    private static readonly string[] _voidFieldNames = new string[] {  };
    private static readonly uint[] _voidFieldTags = new uint[] {  };
    public static Void DefaultInstance { get { return defaultInstance; } }
    public override Void DefaultInstanceForType { get { return DefaultInstance; } }
    protected override Void ThisMessage { get { return this; } }
    public static pbd::MessageDescriptor Descriptor { get { return global::PelvaVio.Client.Communications.Proto.Generated.Protocol.internal__static_PelvaVio_Client_ProtoBuffers_Void__Descriptor; } }
    protected override pb::FieldAccess.FieldAccessorTable<Void, Void.Builder> InternalFieldAccessors { get { return global::PelvaVio.Client.Communications.Proto.Generated.Protocol.internal__static_PelvaVio_Client_ProtoBuffers_Void__FieldAccessorTable; } }
    public override bool IsInitialized { get {
      return true; } }
    /// <summary>
    /// Writes nothing but unknown fields, so an instance built from scratch serializes to zero
    /// bytes.
    /// </summary>
    public override void WriteTo(pb::ICodedOutputStream output) {
      int size = SerializedSize;
      string[] field_names = _voidFieldNames;
      UnknownFields.WriteTo(output);
    }
    private int memoizedSerializedSize = -1;
    public override int SerializedSize { get {
      int size = memoizedSerializedSize;
      if (size != -1) return size;
      size = 0;
      size += UnknownFields.SerializedSize;
      memoizedSerializedSize = size;
      return size; } }
    public static Void ParseFrom(pb::ByteString data) { return ((Builder) CreateBuilder().MergeFrom(data)).BuildParsed(); }
    public static Void ParseFrom(pb::ByteString data, pb::ExtensionRegistry extensionRegistry) { return ((Builder) CreateBuilder().MergeFrom(data, extensionRegistry)).BuildParsed(); }
    public static Void ParseFrom(byte[] data) { return ((Builder) CreateBuilder().MergeFrom(data)).BuildParsed(); }
    public static Void ParseFrom(byte[] data, pb::ExtensionRegistry extensionRegistry) { return ((Builder) CreateBuilder().MergeFrom(data, extensionRegistry)).BuildParsed(); }
    public static Void ParseFrom(global::System.IO.Stream input) { return ((Builder) CreateBuilder().MergeFrom(input)).BuildParsed(); }
    public static Void ParseFrom(global::System.IO.Stream input, pb::ExtensionRegistry extensionRegistry) { return ((Builder) CreateBuilder().MergeFrom(input, extensionRegistry)).BuildParsed(); }
    public static Void ParseFrom(pb::ICodedInputStream input) { return ((Builder) CreateBuilder().MergeFrom(input)).BuildParsed(); }
    public static Void ParseFrom(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) { return ((Builder) CreateBuilder().MergeFrom(input, extensionRegistry)).BuildParsed(); }
    public static Void ParseDelimitedFrom(global::System.IO.Stream input) { return CreateBuilder().MergeDelimitedFrom(input).BuildParsed(); }
    public static Void ParseDelimitedFrom(global::System.IO.Stream input, pb::ExtensionRegistry extensionRegistry) { return CreateBuilder().MergeDelimitedFrom(input, extensionRegistry).BuildParsed(); }
    private Void MakeReadOnly() {
      return this; }
    public static Builder CreateBuilder() { return new Builder(); }
    public override Builder ToBuilder() { return CreateBuilder(this); }
    public override Builder CreateBuilderForType() { return new Builder(); }
    public static Builder CreateBuilder(Void prototype) { return new Builder(prototype); }
    public sealed partial class Builder : pb::GeneratedBuilder<Void, Builder> {
      protected override Builder ThisBuilder { get { return this; } }
      public Builder() { result = DefaultInstance; resultIsReadOnly = true; }
      internal Builder(Void cloneFrom) { result = cloneFrom; resultIsReadOnly = true; }
      private bool resultIsReadOnly;
      private Void result;
      private Void PrepareBuilder() {
        if (resultIsReadOnly) { Void original = result; result = new Void(); resultIsReadOnly = false; MergeFrom(original); }
        return result; }
      public override bool IsInitialized { get { return result.IsInitialized; } }
      protected override Void MessageBeingBuilt { get { return PrepareBuilder(); } }
      public override Builder Clear() { result = DefaultInstance; resultIsReadOnly = true; return this; }
      public override Builder Clone() { if (resultIsReadOnly) { return new Builder(result); } else { return new Builder().MergeFrom(result); } }
      public override pbd::MessageDescriptor DescriptorForType { get { return global::PelvaVio.Client.Communications.Proto.Void.Descriptor; } }
      public override Void DefaultInstanceForType { get { return global::PelvaVio.Client.Communications.Proto.Void.DefaultInstance; } }
      public override Void BuildPartial() { if (resultIsReadOnly) { return result; } resultIsReadOnly = true; return result.MakeReadOnly(); }
      public override Builder MergeFrom(pb::IMessage other) { if (other is Void) { return MergeFrom((Void) other); } else { base.MergeFrom(other); return this; } }
      public override Builder MergeFrom(Void other) {
        // Merging the default instance is a no-op. Merging anything else can only add unknown
        // fields.
        if (other == global::PelvaVio.Client.Communications.Proto.Void.DefaultInstance) return this;
        PrepareBuilder();
        this.MergeUnknownFields(other.UnknownFields);
        return this; }
      public override Builder MergeFrom(pb::ICodedInputStream input) { return MergeFrom(input, pb::ExtensionRegistry.Empty); }
      /// <summary>
      /// PrepareBuilder runs before reading, so parsing even an empty byte array returns a new
      /// instance, not the shared default. A reference comparison with DefaultInstance is false for
      /// a parsed result.
      /// </summary>
      public override Builder MergeFrom(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
        PrepareBuilder();
        pb::UnknownFieldSet.Builder unknownFields = null;
        uint tag;
        string field_name;
        while (input.ReadTag(out tag, out field_name)) {
          if(tag == 0 && field_name != null) {
            int field_ordinal = global::System.Array.BinarySearch(_voidFieldNames, field_name, global::System.StringComparer.Ordinal);
            if(field_ordinal >= 0) tag = _voidFieldTags[field_ordinal];
            else {
              if (unknownFields == null) { unknownFields = pb::UnknownFieldSet.CreateBuilder(this.UnknownFields); }
              ParseUnknownField(input, unknownFields, extensionRegistry, tag, field_name);
              continue;
            }
          }
          switch (tag) {
            case 0: { throw pb::InvalidProtocolBufferException.InvalidTag(); }
            default: {
              if (pb::WireFormat.IsEndGroupTag(tag)) { if (unknownFields != null) { this.UnknownFields = unknownFields.Build(); } return this; }
              if (unknownFields == null) { unknownFields = pb::UnknownFieldSet.CreateBuilder(this.UnknownFields); }
              ParseUnknownField(input, unknownFields, extensionRegistry, tag, field_name);
              break; }
          }
        }
        if (unknownFields != null) { this.UnknownFields = unknownFields.Build(); }
        return this; }
    }
    /// <summary>
    /// Forces Protocol's static setup before the descriptor slot for this type is read.
    /// </summary>
    static Void() { object.ReferenceEquals(global::PelvaVio.Client.Communications.Proto.Generated.Protocol.Descriptor, null); }
  }
  public sealed partial class BrowserRequest : pb::GeneratedMessage<BrowserRequest, BrowserRequest.Builder> {
    /// <summary>
    /// Request with one optional string, parent_id, at field 1.
    /// </summary>
    private BrowserRequest() { }
    private static readonly BrowserRequest defaultInstance = new BrowserRequest().MakeReadOnly();
    /// <summary>
    /// One name and one tag: 10 is field 1 with the length-delimited wire type.
    /// </summary>
    private static readonly string[] _browserRequestFieldNames = new string[] { "parent_id" };
    private static readonly uint[] _browserRequestFieldTags = new uint[] { 10 };
    public static BrowserRequest DefaultInstance { get { return defaultInstance; } }
    public override BrowserRequest DefaultInstanceForType { get { return DefaultInstance; } }
    protected override BrowserRequest ThisMessage { get { return this; } }
    public static pbd::MessageDescriptor Descriptor { get { return global::PelvaVio.Client.Communications.Proto.Generated.Protocol.internal__static_PelvaVio_Client_ProtoBuffers_BrowserRequest__Descriptor; } }
    protected override pb::FieldAccess.FieldAccessorTable<BrowserRequest, BrowserRequest.Builder> InternalFieldAccessors { get { return global::PelvaVio.Client.Communications.Proto.Generated.Protocol.internal__static_PelvaVio_Client_ProtoBuffers_BrowserRequest__FieldAccessorTable; } }
    public const int ParentIdFieldNumber = 1;
    private bool hasParentId;
    private string parentId_ = "";
    /// <summary>
    /// An unset ParentId and one set to the empty string read the same. HasParentId tells them
    /// apart, and only the set one reaches the wire, as two bytes: the tag and a zero length.
    /// </summary>
    public bool HasParentId { get { return hasParentId; } }
    public string ParentId { get { return parentId_; } }
    public override bool IsInitialized { get {
      return true; } }
    public override void WriteTo(pb::ICodedOutputStream output) {
      int size = SerializedSize;
      string[] field_names = _browserRequestFieldNames;
      if (hasParentId) { output.WriteString(1, field_names[0], ParentId); }
      UnknownFields.WriteTo(output);
    }
    private int memoizedSerializedSize = -1;
    public override int SerializedSize { get {
      int size = memoizedSerializedSize;
      if (size != -1) return size;
      size = 0;
      if (hasParentId) { size += pb::CodedOutputStream.ComputeStringSize(1, ParentId); }
      size += UnknownFields.SerializedSize;
      memoizedSerializedSize = size;
      return size; } }
    public static BrowserRequest ParseFrom(pb::ByteString data) { return ((Builder) CreateBuilder().MergeFrom(data)).BuildParsed(); }
    public static BrowserRequest ParseFrom(pb::ByteString data, pb::ExtensionRegistry extensionRegistry) { return ((Builder) CreateBuilder().MergeFrom(data, extensionRegistry)).BuildParsed(); }
    public static BrowserRequest ParseFrom(byte[] data) { return ((Builder) CreateBuilder().MergeFrom(data)).BuildParsed(); }
    public static BrowserRequest ParseFrom(byte[] data, pb::ExtensionRegistry extensionRegistry) { return ((Builder) CreateBuilder().MergeFrom(data, extensionRegistry)).BuildParsed(); }
    public static BrowserRequest ParseFrom(global::System.IO.Stream input) { return ((Builder) CreateBuilder().MergeFrom(input)).BuildParsed(); }
    public static BrowserRequest ParseFrom(global::System.IO.Stream input, pb::ExtensionRegistry extensionRegistry) { return ((Builder) CreateBuilder().MergeFrom(input, extensionRegistry)).BuildParsed(); }
    public static BrowserRequest ParseFrom(pb::ICodedInputStream input) { return ((Builder) CreateBuilder().MergeFrom(input)).BuildParsed(); }
    public static BrowserRequest ParseFrom(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) { return ((Builder) CreateBuilder().MergeFrom(input, extensionRegistry)).BuildParsed(); }
    public static BrowserRequest ParseDelimitedFrom(global::System.IO.Stream input) { return CreateBuilder().MergeDelimitedFrom(input).BuildParsed(); }
    public static BrowserRequest ParseDelimitedFrom(global::System.IO.Stream input, pb::ExtensionRegistry extensionRegistry) { return CreateBuilder().MergeDelimitedFrom(input, extensionRegistry).BuildParsed(); }
    private BrowserRequest MakeReadOnly() {
      return this; }
    public static Builder CreateBuilder() { return new Builder(); }
    public override Builder ToBuilder() { return CreateBuilder(this); }
    public override Builder CreateBuilderForType() { return new Builder(); }
    public static Builder CreateBuilder(BrowserRequest prototype) { return new Builder(prototype); }
    public sealed partial class Builder : pb::GeneratedBuilder<BrowserRequest, Builder> {
      protected override Builder ThisBuilder { get { return this; } }
      public Builder() { result = DefaultInstance; resultIsReadOnly = true; }
      internal Builder(BrowserRequest cloneFrom) { result = cloneFrom; resultIsReadOnly = true; }
      private bool resultIsReadOnly;
      private BrowserRequest result;
      private BrowserRequest PrepareBuilder() {
        if (resultIsReadOnly) { BrowserRequest original = result; result = new BrowserRequest(); resultIsReadOnly = false; MergeFrom(original); }
        return result; }
      public override bool IsInitialized { get { return result.IsInitialized; } }
      protected override BrowserRequest MessageBeingBuilt { get { return PrepareBuilder(); } }
      public override Builder Clear() { result = DefaultInstance; resultIsReadOnly = true; return this; }
      public override Builder Clone() { if (resultIsReadOnly) { return new Builder(result); } else { return new Builder().MergeFrom(result); } }
      public override pbd::MessageDescriptor DescriptorForType { get { return global::PelvaVio.Client.Communications.Proto.BrowserRequest.Descriptor; } }
      public override BrowserRequest DefaultInstanceForType { get { return global::PelvaVio.Client.Communications.Proto.BrowserRequest.DefaultInstance; } }
      public override BrowserRequest BuildPartial() { if (resultIsReadOnly) { return result; } resultIsReadOnly = true; return result.MakeReadOnly(); }
      public override Builder MergeFrom(pb::IMessage other) { if (other is BrowserRequest) { return MergeFrom((BrowserRequest) other); } else { base.MergeFrom(other); return this; } }
      public override Builder MergeFrom(BrowserRequest other) {
        if (other == global::PelvaVio.Client.Communications.Proto.BrowserRequest.DefaultInstance) return this;
        PrepareBuilder();
        // Copies ParentId only when other has it set; the setter's null check applies.
        if (other.HasParentId) { ParentId = other.ParentId; }
        this.MergeUnknownFields(other.UnknownFields);
        return this; }
      public override Builder MergeFrom(pb::ICodedInputStream input) { return MergeFrom(input, pb::ExtensionRegistry.Empty); }
      public override Builder MergeFrom(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
        PrepareBuilder();
        pb::UnknownFieldSet.Builder unknownFields = null;
        uint tag;
        string field_name;
        while (input.ReadTag(out tag, out field_name)) {
          if(tag == 0 && field_name != null) {
            int field_ordinal = global::System.Array.BinarySearch(_browserRequestFieldNames, field_name, global::System.StringComparer.Ordinal);
            if(field_ordinal >= 0) tag = _browserRequestFieldTags[field_ordinal];
            else {
              if (unknownFields == null) { unknownFields = pb::UnknownFieldSet.CreateBuilder(this.UnknownFields); }
              ParseUnknownField(input, unknownFields, extensionRegistry, tag, field_name);
              continue;
            }
          }
          switch (tag) {
            case 0: { throw pb::InvalidProtocolBufferException.InvalidTag(); }
            default: {
              if (pb::WireFormat.IsEndGroupTag(tag)) { if (unknownFields != null) { this.UnknownFields = unknownFields.Build(); } return this; }
              if (unknownFields == null) { unknownFields = pb::UnknownFieldSet.CreateBuilder(this.UnknownFields); }
              ParseUnknownField(input, unknownFields, extensionRegistry, tag, field_name);
              break; }
            // Tag 10 reads the string into result directly. A second occurrence replaces the
            // first.
            case 10: { result.hasParentId = input.ReadString(ref result.parentId_); break; }
          }
        }
        if (unknownFields != null) { this.UnknownFields = unknownFields.Build(); }
        return this; }
      public bool HasParentId { get { return result.hasParentId; } }
      public string ParentId { get { return result.ParentId; } set { SetParentId(value); } }
      /// <summary>
      /// Rejects null before copying. Use ClearParentId to unset the field.
      /// </summary>
      public Builder SetParentId(string value) { pb::ThrowHelper.ThrowIfNull(value, "value"); PrepareBuilder(); result.hasParentId = true; result.parentId_ = value; return this; }
      public Builder ClearParentId() { PrepareBuilder(); result.hasParentId = false; result.parentId_ = ""; return this; }
    }
    /// <summary>
    /// Forces Protocol's static setup before the descriptor slot for this type is read.
    /// </summary>
    static BrowserRequest() { object.ReferenceEquals(global::PelvaVio.Client.Communications.Proto.Generated.Protocol.Descriptor, null); }
  }
  public sealed partial class BrowserInfoReply : pb::GeneratedMessage<BrowserInfoReply, BrowserInfoReply.Builder> {
    /// <summary>
    /// Reply with an optional ContentLocation at field 1 and a repeated list of ContentLocation
    /// children at field 2. The list stays writable while a Builder owns the instance and is made
    /// read-only when the message is built.
    /// </summary>
    private BrowserInfoReply() { }
    private static readonly BrowserInfoReply defaultInstance = new BrowserInfoReply().MakeReadOnly();
    /// <summary>
    /// Sorted names give tag 18 for children (field 2) and 10 for location (field 1), both
    /// length-delimited.
    /// </summary>
    private static readonly string[] _browserInfoReplyFieldNames = new string[] { "children", "location" };
    private static readonly uint[] _browserInfoReplyFieldTags = new uint[] { 18, 10 };
    public static BrowserInfoReply DefaultInstance { get { return defaultInstance; } }
    public override BrowserInfoReply DefaultInstanceForType { get { return DefaultInstance; } }
    protected override BrowserInfoReply ThisMessage { get { return this; } }
    public static pbd::MessageDescriptor Descriptor { get { return global::PelvaVio.Client.Communications.Proto.Generated.Protocol.internal__static_PelvaVio_Client_ProtoBuffers_BrowserInfoReply__Descriptor; } }
    protected override pb::FieldAccess.FieldAccessorTable<BrowserInfoReply, BrowserInfoReply.Builder> InternalFieldAccessors { get { return global::PelvaVio.Client.Communications.Proto.Generated.Protocol.internal__static_PelvaVio_Client_ProtoBuffers_BrowserInfoReply__FieldAccessorTable; } }
    public const int LocationFieldNumber = 1;
    private bool hasLocation;
    private global::PelvaVio.Client.Communications.Proto.ContentLocation location_;
    public bool HasLocation { get { return hasLocation; } }
    /// <summary>
    /// Location falls back to ContentLocation.DefaultInstance when the field is null. Check
    /// HasLocation to know whether it was actually sent.
    /// </summary>
    public global::PelvaVio.Client.Communications.Proto.ContentLocation Location { get { return location_ ?? global::PelvaVio.Client.Communications.Proto.ContentLocation.DefaultInstance; } }
    public const int ChildrenFieldNumber = 2;
    /// <summary>
    /// Starts as an empty list rather than null, so counts and loops work on an instance that was
    /// never given children.
    /// </summary>
    private pbc::PopsicleList<global::PelvaVio.Client.Communications.Proto.ContentLocation> children_ = new pbc::PopsicleList<global::PelvaVio.Client.Communications.Proto.ContentLocation>();
    /// <summary>
    /// Callers get a read-only wrapper. Edits go through the Builder's ChildrenList instead.
    /// </summary>
    public scg::IList<global::PelvaVio.Client.Communications.Proto.ContentLocation> ChildrenList { get { return pbc::Lists.AsReadOnly(children_); } }
    public int ChildrenCount { get { return children_.Count; } }
    public global::PelvaVio.Client.Communications.Proto.ContentLocation GetChildren(int index) { return children_[index]; }
    public override bool IsInitialized { get {
      if (HasLocation) { if (!Location.IsInitialized) return false; }
      // Every child must be initialized, as well as the location. One failing child makes the
      // whole reply uninitialized.
      foreach (global::PelvaVio.Client.Communications.Proto.ContentLocation element in ChildrenList) { if (!element.IsInitialized) return false; }
      return true; } }
    public override void WriteTo(pb::ICodedOutputStream output) {
      int size = SerializedSize;
      string[] field_names = _browserInfoReplyFieldNames;
      if (hasLocation) { output.WriteMessage(1, field_names[1], Location); }
      // Nothing is written for an empty list. Otherwise each child goes out as its own field 2
      // entry, with its tag and length prefix.
      if (children_.Count > 0) { output.WriteMessageArray(2, field_names[0], children_); }
      UnknownFields.WriteTo(output);
    }
    private int memoizedSerializedSize = -1;
    public override int SerializedSize { get {
      int size = memoizedSerializedSize;
      if (size != -1) return size;
      size = 0;
      if (hasLocation) { size += pb::CodedOutputStream.ComputeMessageSize(1, Location); }
      // The size loop mirrors that: for each child, tag + length prefix + child size. Three
      // children of 10 bytes each add 3 × (1 + 1 + 10) = 36.
      foreach (global::PelvaVio.Client.Communications.Proto.ContentLocation element in ChildrenList) { size += pb::CodedOutputStream.ComputeMessageSize(2, element); }
      size += UnknownFields.SerializedSize;
      memoizedSerializedSize = size;
      return size; } }
    public static BrowserInfoReply ParseFrom(pb::ByteString data) { return ((Builder) CreateBuilder().MergeFrom(data)).BuildParsed(); }
    public static BrowserInfoReply ParseFrom(pb::ByteString data, pb::ExtensionRegistry extensionRegistry) { return ((Builder) CreateBuilder().MergeFrom(data, extensionRegistry)).BuildParsed(); }
    public static BrowserInfoReply ParseFrom(byte[] data) { return ((Builder) CreateBuilder().MergeFrom(data)).BuildParsed(); }
    public static BrowserInfoReply ParseFrom(byte[] data, pb::ExtensionRegistry extensionRegistry) { return ((Builder) CreateBuilder().MergeFrom(data, extensionRegistry)).BuildParsed(); }
    public static BrowserInfoReply ParseFrom(global::System.IO.Stream input) { return ((Builder) CreateBuilder().MergeFrom(input)).BuildParsed(); }
    public static BrowserInfoReply ParseFrom(global::System.IO.Stream input, pb::ExtensionRegistry extensionRegistry) { return ((Builder) CreateBuilder().MergeFrom(input, extensionRegistry)).BuildParsed(); }
    public static BrowserInfoReply ParseFrom(pb::ICodedInputStream input) { return ((Builder) CreateBuilder().MergeFrom(input)).BuildParsed(); }
    public static BrowserInfoReply ParseFrom(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) { return ((Builder) CreateBuilder().MergeFrom(input, extensionRegistry)).BuildParsed(); }
    public static BrowserInfoReply ParseDelimitedFrom(global::System.IO.Stream input) { return CreateBuilder().MergeDelimitedFrom(input).BuildParsed(); }
    public static BrowserInfoReply ParseDelimitedFrom(global::System.IO.Stream input, pb::ExtensionRegistry extensionRegistry) { return CreateBuilder().MergeDelimitedFrom(input, extensionRegistry).BuildParsed(); }
    private BrowserInfoReply MakeReadOnly() {
      // Makes the children list read-only, so a built reply cannot be changed through it.
      // BuildPartial calls this before handing the instance out.
      children_.MakeReadOnly();
      return this; }
    public static Builder CreateBuilder() { return new Builder(); }
    public override Builder ToBuilder() { return CreateBuilder(this); }
    public override Builder CreateBuilderForType() { return new Builder(); }
    public static Builder CreateBuilder(BrowserInfoReply prototype) { return new Builder(prototype); }
    public sealed partial class Builder : pb::GeneratedBuilder<BrowserInfoReply, Builder> {
      protected override Builder ThisBuilder { get { return this; } }
      public Builder() { result = DefaultInstance; resultIsReadOnly = true; }
      internal Builder(BrowserInfoReply cloneFrom) { result = cloneFrom; resultIsReadOnly = true; }
      private bool resultIsReadOnly;
      private BrowserInfoReply result;
      private BrowserInfoReply PrepareBuilder() {
        if (resultIsReadOnly) { BrowserInfoReply original = result; result = new BrowserInfoReply(); resultIsReadOnly = false; MergeFrom(original); }
        return result; }
      public override bool IsInitialized { get { return result.IsInitialized; } }
      protected override BrowserInfoReply MessageBeingBuilt { get { return PrepareBuilder(); } }
      public override Builder Clear() { result = DefaultInstance; resultIsReadOnly = true; return this; }
      public override Builder Clone() { if (resultIsReadOnly) { return new Builder(result); } else { return new Builder().MergeFrom(result); } }
      public override pbd::MessageDescriptor DescriptorForType { get { return global::PelvaVio.Client.Communications.Proto.BrowserInfoReply.Descriptor; } }
      public override BrowserInfoReply DefaultInstanceForType { get { return global::PelvaVio.Client.Communications.Proto.BrowserInfoReply.DefaultInstance; } }
      public override BrowserInfoReply BuildPartial() { if (resultIsReadOnly) { return result; } resultIsReadOnly = true; return result.MakeReadOnly(); }
      public override Builder MergeFrom(pb::IMessage other) { if (other is BrowserInfoReply) { return MergeFrom((BrowserInfoReply) other); } else { base.MergeFrom(other); return this; } }
      public override Builder MergeFrom(BrowserInfoReply other) {
        if (other == global::PelvaVio.Client.Communications.Proto.BrowserInfoReply.DefaultInstance) return this;
        PrepareBuilder();
        // Location merges field by field through MergeLocation instead of being replaced.
        if (other.HasLocation) { MergeLocation(other.Location); }
        // Other's children are appended after the existing ones, with no merging or
        // de-duplication: 2 existing plus 3 from other gives 5.
        if (other.children_.Count != 0) { result.children_.Add(other.children_); }
        this.MergeUnknownFields(other.UnknownFields);
        return this; }
      public override Builder MergeFrom(pb::ICodedInputStream input) { return MergeFrom(input, pb::ExtensionRegistry.Empty); }
      public override Builder MergeFrom(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
        PrepareBuilder();
        pb::UnknownFieldSet.Builder unknownFields = null;
        uint tag;
        string field_name;
        while (input.ReadTag(out tag, out field_name)) {
          if(tag == 0 && field_name != null) {
            int field_ordinal = global::System.Array.BinarySearch(_browserInfoReplyFieldNames, field_name, global::System.StringComparer.Ordinal);
            if(field_ordinal >= 0) tag = _browserInfoReplyFieldTags[field_ordinal];
            else {
              if (unknownFields == null) { unknownFields = pb::UnknownFieldSet.CreateBuilder(this.UnknownFields); }
              ParseUnknownField(input, unknownFields, extensionRegistry, tag, field_name);
              continue;
            }
          }
          switch (tag) {
            case 0: { throw pb::InvalidProtocolBufferException.InvalidTag(); }
            default: {
              if (pb::WireFormat.IsEndGroupTag(tag)) { if (unknownFields != null) { this.UnknownFields = unknownFields.Build(); } return this; }
              if (unknownFields == null) { unknownFields = pb::UnknownFieldSet.CreateBuilder(this.UnknownFields); }
              ParseUnknownField(input, unknownFields, extensionRegistry, tag, field_name);
              break; }
            // A second location on the wire is merged into the first through a seeded sub-builder,
            // the same rule as for UserInfo in ServerInfoReply.
            case 10: { global::PelvaVio.Client.Communications.Proto.ContentLocation.Builder subBuilder = global::PelvaVio.Client.Communications.Proto.ContentLocation.CreateBuilder(); if (result.hasLocation) { subBuilder.MergeFrom(Location); } input.ReadMessage(subBuilder, extensionRegistry); Location = subBuilder.BuildPartial(); break; }
            // ReadMessageArray appends every child it finds, each parsed against
            // ContentLocation.DefaultInstance as prototype. Parsing into a builder that already
            // has children adds to them.
            case 18: { input.ReadMessageArray(tag, field_name, result.children_, global::PelvaVio.Client.Communications.Proto.ContentLocation.DefaultInstance, extensionRegistry); break; }
          }
        }
        if (unknownFields != null) { this.UnknownFields = unknownFields.Build(); }
        return this; }
      public bool HasLocation { get { return result.hasLocation; } }
      public global::PelvaVio.Client.Communications.Proto.ContentLocation Location { get { return result.Location; } set { SetLocation(value); } }
      public Builder SetLocation(global::PelvaVio.Client.Communications.Proto.ContentLocation value) { pb::ThrowHelper.ThrowIfNull(value, "value"); PrepareBuilder(); result.hasLocation = true; result.location_ = value; return this; }
      public Builder SetLocation(global::PelvaVio.Client.Communications.Proto.ContentLocation.Builder builderForValue) { pb::ThrowHelper.ThrowIfNull(builderForValue, "builderForValue"); PrepareBuilder(); result.hasLocation = true; result.location_ = builderForValue.Build(); return this; }
      /// <summary>
      /// Merges field by field only when a location other than the default instance is already set;
      /// otherwise it stores value itself. The merged result is a new instance, so neither input
      /// changes.
      /// </summary>
      public Builder MergeLocation(global::PelvaVio.Client.Communications.Proto.ContentLocation value) { pb::ThrowHelper.ThrowIfNull(value, "value"); PrepareBuilder(); if (result.hasLocation && result.location_ != global::PelvaVio.Client.Communications.Proto.ContentLocation.DefaultInstance) { result.location_ = global::PelvaVio.Client.Communications.Proto.ContentLocation.CreateBuilder(result.location_).MergeFrom(value).BuildPartial(); } else { result.location_ = value; } result.hasLocation = true; return this; }
      public Builder ClearLocation() { PrepareBuilder(); result.hasLocation = false; result.location_ = null; return this; }
      /// <summary>
      /// Returns this builder's own mutable list after PrepareBuilder. Additions made through it
      /// land in this builder only, not in a reply built earlier.
      /// </summary>
      public pbc::IPopsicleList<global::PelvaVio.Client.Communications.Proto.ContentLocation> ChildrenList { get { return PrepareBuilder().children_; } }
      public int ChildrenCount { get { return result.ChildrenCount; } }
      public global::PelvaVio.Client.Communications.Proto.ContentLocation GetChildren(int index) { return result.GetChildren(index); }
      /// <summary>
      /// Replaces the child at index; that index must already exist in the list.
      /// </summary>
      public Builder SetChildren(int index, global::PelvaVio.Client.Communications.Proto.ContentLocation value) { pb::ThrowHelper.ThrowIfNull(value, "value"); PrepareBuilder(); result.children_[index] = value; return this; }
      public Builder AddChildren(global::PelvaVio.Client.Communications.Proto.ContentLocation value) { pb::ThrowHelper.ThrowIfNull(value, "value"); PrepareBuilder(); result.children_.Add(value); return this; }
      public Builder SetChildren(int index, global::PelvaVio.Client.Communications.Proto.ContentLocation.Builder builderForValue) { pb::ThrowHelper.ThrowIfNull(builderForValue, "builderForValue"); PrepareBuilder(); result.children_[index] = builderForValue.Build(); return this; }
      public Builder AddChildren(global::PelvaVio.Client.Communications.Proto.ContentLocation.Builder builderForValue) { pb::ThrowHelper.ThrowIfNull(builderForValue, "builderForValue"); PrepareBuilder(); result.children_.Add(builderForValue.Build()); return this; }
      /// <summary>
      /// Adds every element of values, in order.
      /// </summary>
      public Builder AddRangeChildren(scg::IEnumerable<global::PelvaVio.Client.Communications.Proto.ContentLocation> values) { PrepareBuilder(); result.children_.Add(values); return this; }
      /// <summary>
      /// Empties the list of this builder's own instance. A reply built earlier keeps its children,
      /// because PrepareBuilder copied them into a new list first.
      /// </summary>
      public Builder ClearChildren() { PrepareBuilder(); result.children_.Clear(); return this; }
    }
    /// <summary>
    /// Forces Protocol's static setup before the descriptor slot for this type is read.
    /// </summary>
    static BrowserInfoReply() { object.ReferenceEquals(global::PelvaVio.Client.Communications.Proto.Generated.Protocol.Descriptor, null); }
  }
  public sealed partial class DocumentInfo : pb::GeneratedMessage<DocumentInfo, DocumentInfo.Builder> {
    /// <summary>
    /// Record of seven optional fields, numbers 1 to 7: six strings and one int64. It is the
    /// element type of the document lists in CreateDocumentsRequest, UpdateDocumentsRequest and
    /// DocumentInfosReply.
    /// </summary>
    private DocumentInfo() { }
    private static readonly DocumentInfo defaultInstance = new DocumentInfo().MakeReadOnly();
    /// <summary>
    /// Sorted names give tags 34, 42, 10, 48, 18, 58, 26. All are length-delimited strings (wire
    /// type 2) except length, whose tag 48 = 6 &lt;&lt; 3 | 0 marks a varint.
    /// </summary>
    private static readonly string[] _documentInfoFieldNames = new string[] { "description", "file_extension", "id", "length", "location_id", "md5_check_sum", "name" };
    private static readonly uint[] _documentInfoFieldTags = new uint[] { 34, 42, 10, 48, 18, 58, 26 };
    public static DocumentInfo DefaultInstance { get { return defaultInstance; } }
    public override DocumentInfo DefaultInstanceForType { get { return DefaultInstance; } }
    protected override DocumentInfo ThisMessage { get { return this; } }
    public static pbd::MessageDescriptor Descriptor { get { return global::PelvaVio.Client.Communications.Proto.Generated.Protocol.internal__static_PelvaVio_Client_ProtoBuffers_DocumentInfo__Descriptor; } }
    protected override pb::FieldAccess.FieldAccessorTable<DocumentInfo, DocumentInfo.Builder> InternalFieldAccessors { get { return global::PelvaVio.Client.Communications.Proto.Generated.Protocol.internal__static_PelvaVio_Client_ProtoBuffers_DocumentInfo__FieldAccessorTable; } }
    public const int IdFieldNumber = 1;
    private bool hasId;
    private string id_ = "";
    public bool HasId { get { return hasId; } }
    public string Id { get { return id_; } }
    public const int LocationIdFieldNumber = 2;
    private bool hasLocationId;
    private string locationId_ = "";
    public bool HasLocationId { get { return hasLocationId; } }
    public string LocationId { get { return locationId_; } }
    public const int NameFieldNumber = 3;
    private bool hasName;
    private string name_ = "";
    public bool HasName { get { return hasName; } }
    public string Name { get { return name_; } }
    public const int DescriptionFieldNumber = 4;
    private bool hasDescription;
    private string description_ = "";
    public bool HasDescription { get { return hasDescription; } }
    public string Description { get { return description_; } }
    public const int FileExtensionFieldNumber = 5;
    private bool hasFileExtension;
    private string fileExtension_ = "";
    public bool HasFileExtension { get { return hasFileExtension; } }
    public string FileExtension { get { return fileExtension_; } }
    public const int LengthFieldNumber = 6;
    private bool hasLength;
    /// <summary>
    /// The only numeric field; it defaults to 0 and is stored as a 64-bit value.
    /// </summary>
    private long length_ = 0L;
    public bool HasLength { get { return hasLength; } }
    public long Length { get { return length_; } }
    public const int Md5CheckSumFieldNumber = 7;
    private bool hasMd5CheckSum;
    private string md5CheckSum_ = "";
    public bool HasMd5CheckSum { get { return hasMd5CheckSum; } }
    public string Md5CheckSum { get { return md5CheckSum_; } }
    public override bool IsInitialized { get {
      return true; } }
    public override void WriteTo(pb::ICodedOutputStream output) {
      int size = SerializedSize;
      string[] field_names = _documentInfoFieldNames;
      // Written in field order 1 to 7. The name indices jump around (2, 4, 6, 0, 1, 3, 5) because
      // the name array is sorted, so the two arrays must change together.
      if (hasId) { output.WriteString(1, field_names[2], Id); }
      if (hasLocationId) { output.WriteString(2, field_names[4], LocationId); }
      if (hasName) { output.WriteString(3, field_names[6], Name); }
      if (hasDescription) { output.WriteString(4, field_names[0], Description); }
      if (hasFileExtension) { output.WriteString(5, field_names[1], FileExtension); }
      if (hasLength) { output.WriteInt64(6, field_names[3], Length); }
      if (hasMd5CheckSum) { output.WriteString(7, field_names[5], Md5CheckSum); }
      UnknownFields.WriteTo(output);
    }
    private int memoizedSerializedSize = -1;
    public override int SerializedSize { get {
      int size = memoizedSerializedSize;
      if (size != -1) return size;
      size = 0;
      if (hasId) { size += pb::CodedOutputStream.ComputeStringSize(1, Id); }
      if (hasLocationId) { size += pb::CodedOutputStream.ComputeStringSize(2, LocationId); }
      if (hasName) { size += pb::CodedOutputStream.ComputeStringSize(3, Name); }
      if (hasDescription) { size += pb::CodedOutputStream.ComputeStringSize(4, Description); }
      if (hasFileExtension) { size += pb::CodedOutputStream.ComputeStringSize(5, FileExtension); }
      // Length 1048576 takes 3 varint bytes plus 1 tag byte, 4 in all. A negative Length, which
      // the type does not forbid, takes 10 varint bytes.
      if (hasLength) { size += pb::CodedOutputStream.ComputeInt64Size(6, Length); }
      // Md5CheckSum is counted as a string like the others: a 32-character value costs 1 + 1 + 32
      // = 34 bytes.
      if (hasMd5CheckSum) { size += pb::CodedOutputStream.ComputeStringSize(7, Md5CheckSum); }
      size += UnknownFields.SerializedSize;
      memoizedSerializedSize = size;
      return size; } }
    public static DocumentInfo ParseFrom(pb::ByteString data) { return ((Builder) CreateBuilder().MergeFrom(data)).BuildParsed(); }
    public static DocumentInfo ParseFrom(pb::ByteString data, pb::ExtensionRegistry extensionRegistry) { return ((Builder) CreateBuilder().MergeFrom(data, extensionRegistry)).BuildParsed(); }
    public static DocumentInfo ParseFrom(byte[] data) { return ((Builder) CreateBuilder().MergeFrom(data)).BuildParsed(); }
    public static DocumentInfo ParseFrom(byte[] data, pb::ExtensionRegistry extensionRegistry) { return ((Builder) CreateBuilder().MergeFrom(data, extensionRegistry)).BuildParsed(); }
    public static DocumentInfo ParseFrom(global::System.IO.Stream input) { return ((Builder) CreateBuilder().MergeFrom(input)).BuildParsed(); }
    public static DocumentInfo ParseFrom(global::System.IO.Stream input, pb::ExtensionRegistry extensionRegistry) { return ((Builder) CreateBuilder().MergeFrom(input, extensionRegistry)).BuildParsed(); }
    public static DocumentInfo ParseFrom(pb::ICodedInputStream input) { return ((Builder) CreateBuilder().MergeFrom(input)).BuildParsed(); }
    public static DocumentInfo ParseFrom(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) { return ((Builder) CreateBuilder().MergeFrom(input, extensionRegistry)).BuildParsed(); }
    public static DocumentInfo ParseDelimitedFrom(global::System.IO.Stream input) { return CreateBuilder().MergeDelimitedFrom(input).BuildParsed(); }
    public static DocumentInfo ParseDelimitedFrom(global::System.IO.Stream input, pb::ExtensionRegistry extensionRegistry) { return CreateBuilder().MergeDelimitedFrom(input, extensionRegistry).BuildParsed(); }
    private DocumentInfo MakeReadOnly() {
      return this; }
    public static Builder CreateBuilder() { return new Builder(); }
    public override Builder ToBuilder() { return CreateBuilder(this); }
    public override Builder CreateBuilderForType() { return new Builder(); }
    public static Builder CreateBuilder(DocumentInfo prototype) { return new Builder(prototype); }
    public sealed partial class Builder : pb::GeneratedBuilder<DocumentInfo, Builder> {
      protected override Builder ThisBuilder { get { return this; } }
      public Builder() { result = DefaultInstance; resultIsReadOnly = true; }
      internal Builder(DocumentInfo cloneFrom) { result = cloneFrom; resultIsReadOnly = true; }
      private bool resultIsReadOnly;
      private DocumentInfo result;
      private DocumentInfo PrepareBuilder() {
        if (resultIsReadOnly) { DocumentInfo original = result; result = new DocumentInfo(); resultIsReadOnly = false; MergeFrom(original); }
        return result; }
      public override bool IsInitialized { get { return result.IsInitialized; } }
      protected override DocumentInfo MessageBeingBuilt { get { return PrepareBuilder(); } }
      public override Builder Clear() { result = DefaultInstance; resultIsReadOnly = true; return this; }
      public override Builder Clone() { if (resultIsReadOnly) { return new Builder(result); } else { return new Builder().MergeFrom(result); } }
      public override pbd::MessageDescriptor DescriptorForType { get { return global::PelvaVio.Client.Communications.Proto.DocumentInfo.Descriptor; } }
      public override DocumentInfo DefaultInstanceForType { get { return global::PelvaVio.Client.Communications.Proto.DocumentInfo.DefaultInstance; } }
      public override DocumentInfo BuildPartial() { if (resultIsReadOnly) { return result; } resultIsReadOnly = true; return result.MakeReadOnly(); }
      public override Builder MergeFrom(pb::IMessage other) { if (other is DocumentInfo) { return MergeFrom((DocumentInfo) other); } else { base.MergeFrom(other); return this; } }
      public override Builder MergeFrom(DocumentInfo other) {
        if (other == global::PelvaVio.Client.Communications.Proto.DocumentInfo.DefaultInstance) return this;
        PrepareBuilder();
        if (other.HasId) { Id = other.Id; }
        if (other.HasLocationId) { LocationId = other.LocationId; }
        if (other.HasName) { Name = other.Name; }
        if (other.HasDescription) { Description = other.Description; }
        if (other.HasFileExtension) { FileExtension = other.FileExtension; }
        if (other.HasLength) { Length = other.Length; }
        // Each present field in other overwrites; absent ones are left alone, so a partial record
        // can fill in only the fields it carries.
        if (other.HasMd5CheckSum) { Md5CheckSum = other.Md5CheckSum; }
        this.MergeUnknownFields(other.UnknownFields);
        return this; }
      public override Builder MergeFrom(pb::ICodedInputStream input) { return MergeFrom(input, pb::ExtensionRegistry.Empty); }
      public override Builder MergeFrom(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
        PrepareBuilder();
        pb::UnknownFieldSet.Builder unknownFields = null;
        uint tag;
        string field_name;
        while (input.ReadTag(out tag, out field_name)) {
          if(tag == 0 && field_name != null) {
            int field_ordinal = global::System.Array.BinarySearch(_documentInfoFieldNames, field_name, global::System.StringComparer.Ordinal);
            if(field_ordinal >= 0) tag = _documentInfoFieldTags[field_ordinal];
            else {
              if (unknownFields == null) { unknownFields = pb::UnknownFieldSet.CreateBuilder(this.UnknownFields); }
              ParseUnknownField(input, unknownFields, extensionRegistry, tag, field_name);
              continue;
            }
          }
          switch (tag) {
            case 0: { throw pb::InvalidProtocolBufferException.InvalidTag(); }
            default: {
              if (pb::WireFormat.IsEndGroupTag(tag)) { if (unknownFields != null) { this.UnknownFields = unknownFields.Build(); } return this; }
              if (unknownFields == null) { unknownFields = pb::UnknownFieldSet.CreateBuilder(this.UnknownFields); }
              ParseUnknownField(input, unknownFields, extensionRegistry, tag, field_name);
              break; }
            case 10: { result.hasId = input.ReadString(ref result.id_); break; }
            case 18: { result.hasLocationId = input.ReadString(ref result.locationId_); break; }
            case 26: { result.hasName = input.ReadString(ref result.name_); break; }
            case 34: { result.hasDescription = input.ReadString(ref result.description_); break; }
            case 42: { result.hasFileExtension = input.ReadString(ref result.fileExtension_); break; }
            // Tag 48 reads the int64 length. Tag 58 (7 << 3 | 2) below reads the checksum string.
            case 48: { result.hasLength = input.ReadInt64(ref result.length_); break; }
            case 58: { result.hasMd5CheckSum = input.ReadString(ref result.md5CheckSum_); break; }
          }
        }
        if (unknownFields != null) { this.UnknownFields = unknownFields.Build(); }
        return this; }
      public bool HasId { get { return result.hasId; } }
      public string Id { get { return result.Id; } set { SetId(value); } }
      public Builder SetId(string value) { pb::ThrowHelper.ThrowIfNull(value, "value"); PrepareBuilder(); result.hasId = true; result.id_ = value; return this; }
      public Builder ClearId() { PrepareBuilder(); result.hasId = false; result.id_ = ""; return this; }
      public bool HasLocationId { get { return result.hasLocationId; } }
      public string LocationId { get { return result.LocationId; } set { SetLocationId(value); } }
      public Builder SetLocationId(string value) { pb::ThrowHelper.ThrowIfNull(value, "value"); PrepareBuilder(); result.hasLocationId = true; result.locationId_ = value; return this; }
      public Builder ClearLocationId() { PrepareBuilder(); result.hasLocationId = false; result.locationId_ = ""; return this; }
      public bool HasName { get { return result.hasName; } }
      public string Name { get { return result.Name; } set { SetName(value); } }
      public Builder SetName(string value) { pb::ThrowHelper.ThrowIfNull(value, "value"); PrepareBuilder(); result.hasName = true; result.name_ = value; return this; }
      public Builder ClearName() { PrepareBuilder(); result.hasName = false; result.name_ = ""; return this; }
      public bool HasDescription { get { return result.hasDescription; } }
      public string Description { get { return result.Description; } set { SetDescription(value); } }
      public Builder SetDescription(string value) { pb::ThrowHelper.ThrowIfNull(value, "value"); PrepareBuilder(); result.hasDescription = true; result.description_ = value; return this; }
      public Builder ClearDescription() { PrepareBuilder(); result.hasDescription = false; result.description_ = ""; return this; }
      public bool HasFileExtension { get { return result.hasFileExtension; } }
      public string FileExtension { get { return result.FileExtension; } set { SetFileExtension(value); } }
      public Builder SetFileExtension(string value) { pb::ThrowHelper.ThrowIfNull(value, "value"); PrepareBuilder(); result.hasFileExtension = true; result.fileExtension_ = value; return this; }
      public Builder ClearFileExtension() { PrepareBuilder(); result.hasFileExtension = false; result.fileExtension_ = ""; return this; }
      public bool HasLength { get { return result.hasLength; } }
      public long Length { get { return result.Length; } set { SetLength(value); } }
      /// <summary>
      /// No range check: zero and negative lengths are stored as given.
      /// </summary>
      public Builder SetLength(long value) { PrepareBuilder(); result.hasLength = true; result.length_ = value; return this; }
      public Builder ClearLength() { PrepareBuilder(); result.hasLength = false; result.length_ = 0L; return this; }
      public bool HasMd5CheckSum { get { return result.hasMd5CheckSum; } }
      public string Md5CheckSum { get { return result.Md5CheckSum; } set { SetMd5CheckSum(value); } }
      /// <summary>
      /// Rejects null before copying. ClearMd5CheckSum is the way to unset the field.
      /// </summary>
      public Builder SetMd5CheckSum(string value) { pb::ThrowHelper.ThrowIfNull(value, "value"); PrepareBuilder(); result.hasMd5CheckSum = true; result.md5CheckSum_ = value; return this; }
      public Builder ClearMd5CheckSum() { PrepareBuilder(); result.hasMd5CheckSum = false; result.md5CheckSum_ = ""; return this; }
    }
    /// <summary>
    /// Forces Protocol's static setup before the descriptor slot for this type is read.
    /// </summary>
    static DocumentInfo() { object.ReferenceEquals(global::PelvaVio.Client.Communications.Proto.Generated.Protocol.Descriptor, null); }
  }
  public sealed partial class CreateDocumentsRequest : pb::GeneratedMessage<CreateDocumentsRequest, CreateDocumentsRequest.Builder> {
    /// <summary>
    /// Request with an optional location_id string at field 1 and a repeated DocumentInfo list at
    /// field 2.
    /// </summary>
    private CreateDocumentsRequest() { }
    private static readonly CreateDocumentsRequest defaultInstance = new CreateDocumentsRequest().MakeReadOnly();
    /// <summary>
    /// Sorted names give tag 18 for documents (field 2) and 10 for location_id (field 1).
    /// </summary>
    private static readonly string[] _createDocumentsRequestFieldNames = new string[] { "documents", "location_id" };
    private static readonly uint[] _createDocumentsRequestFieldTags = new uint[] { 18, 10 };
    public static CreateDocumentsRequest DefaultInstance { get { return defaultInstance; } }
    public override CreateDocumentsRequest DefaultInstanceForType { get { return DefaultInstance; } }
    protected override CreateDocumentsRequest ThisMessage { get { return this; } }
    public static pbd::MessageDescriptor Descriptor { get { return global::PelvaVio.Client.Communications.Proto.Generated.Protocol.internal__static_PelvaVio_Client_ProtoBuffers_CreateDocumentsRequest__Descriptor; } }
    protected override pb::FieldAccess.FieldAccessorTable<CreateDocumentsRequest, CreateDocumentsRequest.Builder> InternalFieldAccessors { get { return global::PelvaVio.Client.Communications.Proto.Generated.Protocol.internal__static_PelvaVio_Client_ProtoBuffers_CreateDocumentsRequest__FieldAccessorTable; } }
    public const int LocationIdFieldNumber = 1;
    private bool hasLocationId;
    private string locationId_ = "";
    public bool HasLocationId { get { return hasLocationId; } }
    public string LocationId { get { return locationId_; } }
    public const int DocumentsFieldNumber = 2;
    /// <summary>
    /// Starts empty rather than null. MakeReadOnly makes it read-only when the message is built.
    /// </summary>
    private pbc::PopsicleList<global::PelvaVio.Client.Communications.Proto.DocumentInfo> documents_ = new pbc::PopsicleList<global::PelvaVio.Client.Communications.Proto.DocumentInfo>();
    public scg::IList<global::PelvaVio.Client.Communications.Proto.DocumentInfo> DocumentsList { get { return pbc::Lists.AsReadOnly(documents_); } }
    public int DocumentsCount { get { return documents_.Count; } }
    public global::PelvaVio.Client.Communications.Proto.DocumentInfo GetDocuments(int index) { return documents_[index]; }
    public override bool IsInitialized { get {
      // Checks each document. DocumentInfo.IsInitialized returns true unconditionally, so this
      // also returns true for any list.
      foreach (global::PelvaVio.Client.Communications.Proto.DocumentInfo element in DocumentsList) { if (!element.IsInitialized) return false; }
      return true; } }
    public override void WriteTo(pb::ICodedOutputStream output) {
      int size = SerializedSize;
      string[] field_names = _createDocumentsRequestFieldNames;
      if (hasLocationId) { output.WriteString(1, field_names[1], LocationId); }
      // An empty documents list writes nothing for field 2. Each present document becomes one
      // tagged, length-prefixed entry.
      if (documents_.Count > 0) { output.WriteMessageArray(2, field_names[0], documents_); }
      UnknownFields.WriteTo(output);
    }
    private int memoizedSerializedSize = -1;
    public override int SerializedSize { get {
      int size = memoizedSerializedSize;
      if (size != -1) return size;
      size = 0;
      if (hasLocationId) { size += pb::CodedOutputStream.ComputeStringSize(1, LocationId); }
      // Example: LocationId of 10 bytes and two documents of 20 and 30 bytes give (1 + 1 + 10) +
      // (1 + 1 + 20) + (1 + 1 + 30) = 66.
      foreach (global::PelvaVio.Client.Communications.Proto.DocumentInfo element in DocumentsList) { size += pb::CodedOutputStream.ComputeMessageSize(2, element); }
      size += UnknownFields.SerializedSize;
      memoizedSerializedSize = size;
      return size; } }
    public static CreateDocumentsRequest ParseFrom(pb::ByteString data) { return ((Builder) CreateBuilder().MergeFrom(data)).BuildParsed(); }
    public static CreateDocumentsRequest ParseFrom(pb::ByteString data, pb::ExtensionRegistry extensionRegistry) { return ((Builder) CreateBuilder().MergeFrom(data, extensionRegistry)).BuildParsed(); }
    public static CreateDocumentsRequest ParseFrom(byte[] data) { return ((Builder) CreateBuilder().MergeFrom(data)).BuildParsed(); }
    public static CreateDocumentsRequest ParseFrom(byte[] data, pb::ExtensionRegistry extensionRegistry) { return ((Builder) CreateBuilder().MergeFrom(data, extensionRegistry)).BuildParsed(); }
    public static CreateDocumentsRequest ParseFrom(global::System.IO.Stream input) { return ((Builder) CreateBuilder().MergeFrom(input)).BuildParsed(); }
    public static CreateDocumentsRequest ParseFrom(global::System.IO.Stream input, pb::ExtensionRegistry extensionRegistry) { return ((Builder) CreateBuilder().MergeFrom(input, extensionRegistry)).BuildParsed(); }
    public static CreateDocumentsRequest ParseFrom(pb::ICodedInputStream input) { return ((Builder) CreateBuilder().MergeFrom(input)).BuildParsed(); }
    public static CreateDocumentsRequest ParseFrom(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) { return ((Builder) CreateBuilder().MergeFrom(input, extensionRegistry)).BuildParsed(); }
    public static CreateDocumentsRequest ParseDelimitedFrom(global::System.IO.Stream input) { return CreateBuilder().MergeDelimitedFrom(input).BuildParsed(); }
    public static CreateDocumentsRequest ParseDelimitedFrom(global::System.IO.Stream input, pb::ExtensionRegistry extensionRegistry) { return CreateBuilder().MergeDelimitedFrom(input, extensionRegistry).BuildParsed(); }
    private CreateDocumentsRequest MakeReadOnly() {
      // Makes the list read-only so a built request cannot be changed through it.
      documents_.MakeReadOnly();
      return this; }
    public static Builder CreateBuilder() { return new Builder(); }
    public override Builder ToBuilder() { return CreateBuilder(this); }
    public override Builder CreateBuilderForType() { return new Builder(); }
    public static Builder CreateBuilder(CreateDocumentsRequest prototype) { return new Builder(prototype); }
    public sealed partial class Builder : pb::GeneratedBuilder<CreateDocumentsRequest, Builder> {
      protected override Builder ThisBuilder { get { return this; } }
      public Builder() { result = DefaultInstance; resultIsReadOnly = true; }
      internal Builder(CreateDocumentsRequest cloneFrom) { result = cloneFrom; resultIsReadOnly = true; }
      private bool resultIsReadOnly;
      private CreateDocumentsRequest result;
      private CreateDocumentsRequest PrepareBuilder() {
        if (resultIsReadOnly) { CreateDocumentsRequest original = result; result = new CreateDocumentsRequest(); resultIsReadOnly = false; MergeFrom(original); }
        return result; }
      public override bool IsInitialized { get { return result.IsInitialized; } }
      protected override CreateDocumentsRequest MessageBeingBuilt { get { return PrepareBuilder(); } }
      public override Builder Clear() { result = DefaultInstance; resultIsReadOnly = true; return this; }
      public override Builder Clone() { if (resultIsReadOnly) { return new Builder(result); } else { return new Builder().MergeFrom(result); } }
      public override pbd::MessageDescriptor DescriptorForType { get { return global::PelvaVio.Client.Communications.Proto.CreateDocumentsRequest.Descriptor; } }
      public override CreateDocumentsRequest DefaultInstanceForType { get { return global::PelvaVio.Client.Communications.Proto.CreateDocumentsRequest.DefaultInstance; } }
      public override CreateDocumentsRequest BuildPartial() { if (resultIsReadOnly) { return result; } resultIsReadOnly = true; return result.MakeReadOnly(); }
      public override Builder MergeFrom(pb::IMessage other) { if (other is CreateDocumentsRequest) { return MergeFrom((CreateDocumentsRequest) other); } else { base.MergeFrom(other); return this; } }
      public override Builder MergeFrom(CreateDocumentsRequest other) {
        if (other == global::PelvaVio.Client.Communications.Proto.CreateDocumentsRequest.DefaultInstance) return this;
        PrepareBuilder();
        if (other.HasLocationId) { LocationId = other.LocationId; }
        // Other's documents are appended, not matched by id, so a document present in both ends up
        // twice.
        if (other.documents_.Count != 0) { result.documents_.Add(other.documents_); }
        this.MergeUnknownFields(other.UnknownFields);
        return this; }
      public override Builder MergeFrom(pb::ICodedInputStream input) { return MergeFrom(input, pb::ExtensionRegistry.Empty); }
      public override Builder MergeFrom(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
        PrepareBuilder();
        pb::UnknownFieldSet.Builder unknownFields = null;
        uint tag;
        string field_name;
        while (input.ReadTag(out tag, out field_name)) {
          if(tag == 0 && field_name != null) {
            int field_ordinal = global::System.Array.BinarySearch(_createDocumentsRequestFieldNames, field_name, global::System.StringComparer.Ordinal);
            if(field_ordinal >= 0) tag = _createDocumentsRequestFieldTags[field_ordinal];
            else {
              if (unknownFields == null) { unknownFields = pb::UnknownFieldSet.CreateBuilder(this.UnknownFields); }
              ParseUnknownField(input, unknownFields, extensionRegistry, tag, field_name);
              continue;
            }
          }
          switch (tag) {
            case 0: { throw pb::InvalidProtocolBufferException.InvalidTag(); }
            default: {
              if (pb::WireFormat.IsEndGroupTag(tag)) { if (unknownFields != null) { this.UnknownFields = unknownFields.Build(); } return this; }
              if (unknownFields == null) { unknownFields = pb::UnknownFieldSet.CreateBuilder(this.UnknownFields); }
              ParseUnknownField(input, unknownFields, extensionRegistry, tag, field_name);
              break; }
            case 10: { result.hasLocationId = input.ReadString(ref result.locationId_); break; }
            // Each field 2 entry appends one DocumentInfo. Parsing into a builder that already has
            // documents adds to them.
            case 18: { input.ReadMessageArray(tag, field_name, result.documents_, global::PelvaVio.Client.Communications.Proto.DocumentInfo.DefaultInstance, extensionRegistry); break; }
          }
        }
        if (unknownFields != null) { this.UnknownFields = unknownFields.Build(); }
        return this; }
      public bool HasLocationId { get { return result.hasLocationId; } }
      public string LocationId { get { return result.LocationId; } set { SetLocationId(value); } }
      public Builder SetLocationId(string value) { pb::ThrowHelper.ThrowIfNull(value, "value"); PrepareBuilder(); result.hasLocationId = true; result.locationId_ = value; return this; }
      public Builder ClearLocationId() { PrepareBuilder(); result.hasLocationId = false; result.locationId_ = ""; return this; }
      /// <summary>
      /// Hands out this builder's own mutable list after PrepareBuilder, so changes through it do
      /// not reach a request built earlier.
      /// </summary>
      public pbc::IPopsicleList<global::PelvaVio.Client.Communications.Proto.DocumentInfo> DocumentsList { get { return PrepareBuilder().documents_; } }
      public int DocumentsCount { get { return result.DocumentsCount; } }
      public global::PelvaVio.Client.Communications.Proto.DocumentInfo GetDocuments(int index) { return result.GetDocuments(index); }
      public Builder SetDocuments(int index, global::PelvaVio.Client.Communications.Proto.DocumentInfo value) { pb::ThrowHelper.ThrowIfNull(value, "value"); PrepareBuilder(); result.documents_[index] = value; return this; }
      public Builder AddDocuments(global::PelvaVio.Client.Communications.Proto.DocumentInfo value) { pb::ThrowHelper.ThrowIfNull(value, "value"); PrepareBuilder(); result.documents_.Add(value); return this; }
      public Builder SetDocuments(int index, global::PelvaVio.Client.Communications.Proto.DocumentInfo.Builder builderForValue) { pb::ThrowHelper.ThrowIfNull(builderForValue, "builderForValue"); PrepareBuilder(); result.documents_[index] = builderForValue.Build(); return this; }
      public Builder AddDocuments(global::PelvaVio.Client.Communications.Proto.DocumentInfo.Builder builderForValue) { pb::ThrowHelper.ThrowIfNull(builderForValue, "builderForValue"); PrepareBuilder(); result.documents_.Add(builderForValue.Build()); return this; }
      /// <summary>
      /// Appends all of values in order.
      /// </summary>
      public Builder AddRangeDocuments(scg::IEnumerable<global::PelvaVio.Client.Communications.Proto.DocumentInfo> values) { PrepareBuilder(); result.documents_.Add(values); return this; }
      public Builder ClearDocuments() { PrepareBuilder(); result.documents_.Clear(); return this; }
    }
    /// <summary>
    /// Forces Protocol's static setup before the descriptor slot for this type is read.
    /// </summary>
    static CreateDocumentsRequest() { object.ReferenceEquals(global::PelvaVio.Client.Communications.Proto.Generated.Protocol.Descriptor, null); }
  }
  public sealed partial class UpdateDocumentsRequest : pb::GeneratedMessage<UpdateDocumentsRequest, UpdateDocumentsRequest.Builder> {
    /// <summary>
    /// Request carrying only a repeated DocumentInfo list, at field 1. Unlike
    /// CreateDocumentsRequest it has no location id field.
    /// </summary>
    private UpdateDocumentsRequest() { }
    private static readonly UpdateDocumentsRequest defaultInstance = new UpdateDocumentsRequest().MakeReadOnly();
    private static readonly string[] _updateDocumentsRequestFieldNames = new string[] { "documents" };
    /// <summary>
    /// Tag 10 here is field 1 holding embedded messages. It is the same key value a string field 1
    /// uses elsewhere, because wire type 2 covers both.
    /// </summary>
    private static readonly uint[] _updateDocumentsRequestFieldTags = new uint[] { 10 };
    public static UpdateDocumentsRequest DefaultInstance { get { return defaultInstance; } }
    public override UpdateDocumentsRequest DefaultInstanceForType { get { return DefaultInstance; } }
    protected override UpdateDocumentsRequest ThisMessage { get { return this; } }
    public static pbd::MessageDescriptor Descriptor { get { return global::PelvaVio.Client.Communications.Proto.Generated.Protocol.internal__static_PelvaVio_Client_ProtoBuffers_UpdateDocumentsRequest__Descriptor; } }
    protected override pb::FieldAccess.FieldAccessorTable<UpdateDocumentsRequest, UpdateDocumentsRequest.Builder> InternalFieldAccessors { get { return global::PelvaVio.Client.Communications.Proto.Generated.Protocol.internal__static_PelvaVio_Client_ProtoBuffers_UpdateDocumentsRequest__FieldAccessorTable; } }
    public const int DocumentsFieldNumber = 1;
    private pbc::PopsicleList<global::PelvaVio.Client.Communications.Proto.DocumentInfo> documents_ = new pbc::PopsicleList<global::PelvaVio.Client.Communications.Proto.DocumentInfo>();
    public scg::IList<global::PelvaVio.Client.Communications.Proto.DocumentInfo> DocumentsList { get { return pbc::Lists.AsReadOnly(documents_); } }
    public int DocumentsCount { get { return documents_.Count; } }
    public global::PelvaVio.Client.Communications.Proto.DocumentInfo GetDocuments(int index) { return documents_[index]; }
    public override bool IsInitialized { get {
      foreach (global::PelvaVio.Client.Communications.Proto.DocumentInfo element in DocumentsList) { if (!element.IsInitialized) return false; }
      return true; } }
    public override void WriteTo(pb::ICodedOutputStream output) {
      int size = SerializedSize;
      string[] field_names = _updateDocumentsRequestFieldNames;
      if (documents_.Count > 0) { output.WriteMessageArray(1, field_names[0], documents_); }
      UnknownFields.WriteTo(output);
    }
    private int memoizedSerializedSize = -1;
    public override int SerializedSize { get {
      int size = memoizedSerializedSize;
      if (size != -1) return size;
      size = 0;
      // Example: two documents of 20 and 30 bytes give (1 + 1 + 20) + (1 + 1 + 30) = 54.
      foreach (global::PelvaVio.Client.Communications.Proto.DocumentInfo element in DocumentsList) { size += pb::CodedOutputStream.ComputeMessageSize(1, element); }
      size += UnknownFields.SerializedSize;
      memoizedSerializedSize = size;
      return size; } }
    public static UpdateDocumentsRequest ParseFrom(pb::ByteString data) { return ((Builder) CreateBuilder().MergeFrom(data)).BuildParsed(); }
    public static UpdateDocumentsRequest ParseFrom(pb::ByteString data, pb::ExtensionRegistry extensionRegistry) { return ((Builder) CreateBuilder().MergeFrom(data, extensionRegistry)).BuildParsed(); }
    public static UpdateDocumentsRequest ParseFrom(byte[] data) { return ((Builder) CreateBuilder().MergeFrom(data)).BuildParsed(); }
    public static UpdateDocumentsRequest ParseFrom(byte[] data, pb::ExtensionRegistry extensionRegistry) { return ((Builder) CreateBuilder().MergeFrom(data, extensionRegistry)).BuildParsed(); }
    public static UpdateDocumentsRequest ParseFrom(global::System.IO.Stream input) { return ((Builder) CreateBuilder().MergeFrom(input)).BuildParsed(); }
    public static UpdateDocumentsRequest ParseFrom(global::System.IO.Stream input, pb::ExtensionRegistry extensionRegistry) { return ((Builder) CreateBuilder().MergeFrom(input, extensionRegistry)).BuildParsed(); }
    public static UpdateDocumentsRequest ParseFrom(pb::ICodedInputStream input) { return ((Builder) CreateBuilder().MergeFrom(input)).BuildParsed(); }
    public static UpdateDocumentsRequest ParseFrom(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) { return ((Builder) CreateBuilder().MergeFrom(input, extensionRegistry)).BuildParsed(); }
    public static UpdateDocumentsRequest ParseDelimitedFrom(global::System.IO.Stream input) { return CreateBuilder().MergeDelimitedFrom(input).BuildParsed(); }
    public static UpdateDocumentsRequest ParseDelimitedFrom(global::System.IO.Stream input, pb::ExtensionRegistry extensionRegistry) { return CreateBuilder().MergeDelimitedFrom(input, extensionRegistry).BuildParsed(); }
    private UpdateDocumentsRequest MakeReadOnly() {
      // Makes the list read-only so a built request cannot be changed through it.
      documents_.MakeReadOnly();
      return this; }
    public static Builder CreateBuilder() { return new Builder(); }
    public override Builder ToBuilder() { return CreateBuilder(this); }
    public override Builder CreateBuilderForType() { return new Builder(); }
    public static Builder CreateBuilder(UpdateDocumentsRequest prototype) { return new Builder(prototype); }
    public sealed partial class Builder : pb::GeneratedBuilder<UpdateDocumentsRequest, Builder> {
      protected override Builder ThisBuilder { get { return this; } }
      public Builder() { result = DefaultInstance; resultIsReadOnly = true; }
      internal Builder(UpdateDocumentsRequest cloneFrom) { result = cloneFrom; resultIsReadOnly = true; }
      private bool resultIsReadOnly;
      private UpdateDocumentsRequest result;
      private UpdateDocumentsRequest PrepareBuilder() {
        if (resultIsReadOnly) { UpdateDocumentsRequest original = result; result = new UpdateDocumentsRequest(); resultIsReadOnly = false; MergeFrom(original); }
        return result; }
      public override bool IsInitialized { get { return result.IsInitialized; } }
      protected override UpdateDocumentsRequest MessageBeingBuilt { get { return PrepareBuilder(); } }
      public override Builder Clear() { result = DefaultInstance; resultIsReadOnly = true; return this; }
      public override Builder Clone() { if (resultIsReadOnly) { return new Builder(result); } else { return new Builder().MergeFrom(result); } }
      public override pbd::MessageDescriptor DescriptorForType { get { return global::PelvaVio.Client.Communications.Proto.UpdateDocumentsRequest.Descriptor; } }
      public override UpdateDocumentsRequest DefaultInstanceForType { get { return global::PelvaVio.Client.Communications.Proto.UpdateDocumentsRequest.DefaultInstance; } }
      public override UpdateDocumentsRequest BuildPartial() { if (resultIsReadOnly) { return result; } resultIsReadOnly = true; return result.MakeReadOnly(); }
      public override Builder MergeFrom(pb::IMessage other) { if (other is UpdateDocumentsRequest) { return MergeFrom((UpdateDocumentsRequest) other); } else { base.MergeFrom(other); return this; } }
      public override Builder MergeFrom(UpdateDocumentsRequest other) {
        if (other == global::PelvaVio.Client.Communications.Proto.UpdateDocumentsRequest.DefaultInstance) return this;
        PrepareBuilder();
        // Appends other's documents after the existing ones; nothing is replaced or de-duplicated.
        if (other.documents_.Count != 0) { result.documents_.Add(other.documents_); }
        this.MergeUnknownFields(other.UnknownFields);
        return this; }
      public override Builder MergeFrom(pb::ICodedInputStream input) { return MergeFrom(input, pb::ExtensionRegistry.Empty); }
      public override Builder MergeFrom(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
        PrepareBuilder();
        pb::UnknownFieldSet.Builder unknownFields = null;
        uint tag;
        string field_name;
        while (input.ReadTag(out tag, out field_name)) {
          if(tag == 0 && field_name != null) {
            int field_ordinal = global::System.Array.BinarySearch(_updateDocumentsRequestFieldNames, field_name, global::System.StringComparer.Ordinal);
            if(field_ordinal >= 0) tag = _updateDocumentsRequestFieldTags[field_ordinal];
            else {
              if (unknownFields == null) { unknownFields = pb::UnknownFieldSet.CreateBuilder(this.UnknownFields); }
              ParseUnknownField(input, unknownFields, extensionRegistry, tag, field_name);
              continue;
            }
          }
          switch (tag) {
            case 0: { throw pb::InvalidProtocolBufferException.InvalidTag(); }
            default: {
              if (pb::WireFormat.IsEndGroupTag(tag)) { if (unknownFields != null) { this.UnknownFields = unknownFields.Build(); } return this; }
              if (unknownFields == null) { unknownFields = pb::UnknownFieldSet.CreateBuilder(this.UnknownFields); }
              ParseUnknownField(input, unknownFields, extensionRegistry, tag, field_name);
              break; }
            // Each field 1 entry appends one DocumentInfo parsed against
            // DocumentInfo.DefaultInstance as prototype.
            case 10: { input.ReadMessageArray(tag, field_name, result.documents_, global::PelvaVio.Client.Communications.Proto.DocumentInfo.DefaultInstance, extensionRegistry); break; }
          }
        }
        if (unknownFields != null) { this.UnknownFields = unknownFields.Build(); }
        return this; }
      public pbc::IPopsicleList<global::PelvaVio.Client.Communications.Proto.DocumentInfo> DocumentsList { get { return PrepareBuilder().documents_; } }
      public int DocumentsCount { get { return result.DocumentsCount; } }
      public global::PelvaVio.Client.Communications.Proto.DocumentInfo GetDocuments(int index) { return result.GetDocuments(index); }
      public Builder SetDocuments(int index, global::PelvaVio.Client.Communications.Proto.DocumentInfo value) { pb::ThrowHelper.ThrowIfNull(value, "value"); PrepareBuilder(); result.documents_[index] = value; return this; }
      /// <summary>
      /// Rejects null, then appends to this builder's own list after PrepareBuilder.
      /// </summary>
      public Builder AddDocuments(global::PelvaVio.Client.Communications.Proto.DocumentInfo value) { pb::ThrowHelper.ThrowIfNull(value, "value"); PrepareBuilder(); result.documents_.Add(value); return this; }
      public Builder SetDocuments(int index, global::PelvaVio.Client.Communications.Proto.DocumentInfo.Builder builderForValue) { pb::ThrowHelper.ThrowIfNull(builderForValue, "builderForValue"); PrepareBuilder(); result.documents_[index] = builderForValue.Build(); return this; }
      public Builder AddDocuments(global::PelvaVio.Client.Communications.Proto.DocumentInfo.Builder builderForValue) { pb::ThrowHelper.ThrowIfNull(builderForValue, "builderForValue"); PrepareBuilder(); result.documents_.Add(builderForValue.Build()); return this; }
      public Builder AddRangeDocuments(scg::IEnumerable<global::PelvaVio.Client.Communications.Proto.DocumentInfo> values) { PrepareBuilder(); result.documents_.Add(values); return this; }
      /// <summary>
      /// Empties only this builder's list. A request built earlier keeps its documents.
      /// </summary>
      public Builder ClearDocuments() { PrepareBuilder(); result.documents_.Clear(); return this; }
    }
    /// <summary>
    /// Forces Protocol's static setup before the descriptor slot for this type is read.
    /// </summary>
    static UpdateDocumentsRequest() { object.ReferenceEquals(global::PelvaVio.Client.Communications.Proto.Generated.Protocol.Descriptor, null); }
  }
  public sealed partial class DeleteDocumentsRequest : pb::GeneratedMessage<DeleteDocumentsRequest, DeleteDocumentsRequest.Builder> {
    /// <summary>
    /// Request holding a repeated list of document id strings at field 1.
    /// </summary>
    private DeleteDocumentsRequest() { }
    private static readonly DeleteDocumentsRequest defaultInstance = new DeleteDocumentsRequest().MakeReadOnly();
    private static readonly string[] _deleteDocumentsRequestFieldNames = new string[] { "document_id" };
    private static readonly uint[] _deleteDocumentsRequestFieldTags = new uint[] { 10 };
    public static DeleteDocumentsRequest DefaultInstance { get { return defaultInstance; } }
    public override DeleteDocumentsRequest DefaultInstanceForType { get { return DefaultInstance; } }
    protected override DeleteDocumentsRequest ThisMessage { get { return this; } }
    public static pbd::MessageDescriptor Descriptor { get { return global::PelvaVio.Client.Communications.Proto.Generated.Protocol.internal__static_PelvaVio_Client_ProtoBuffers_DeleteDocumentsRequest__Descriptor; } }
    protected override pb::FieldAccess.FieldAccessorTable<DeleteDocumentsRequest, DeleteDocumentsRequest.Builder> InternalFieldAccessors { get { return global::PelvaVio.Client.Communications.Proto.Generated.Protocol.internal__static_PelvaVio_Client_ProtoBuffers_DeleteDocumentsRequest__FieldAccessorTable; } }
    public const int DocumentIdFieldNumber = 1;
    /// <summary>
    /// Starts empty. Ids are plain strings, not wrapped in a message.
    /// </summary>
    private pbc::PopsicleList<string> documentId_ = new pbc::PopsicleList<string>();
    public scg::IList<string> DocumentIdList { get { return pbc::Lists.AsReadOnly(documentId_); } }
    public int DocumentIdCount { get { return documentId_.Count; } }
    public string GetDocumentId(int index) { return documentId_[index]; }
    public override bool IsInitialized { get {
      return true; } }
    public override void WriteTo(pb::ICodedOutputStream output) {
      int size = SerializedSize;
      string[] field_names = _deleteDocumentsRequestFieldNames;
      // Each id goes out as its own tag, length prefix and bytes. Nothing is written when the list
      // is empty.
      if (documentId_.Count > 0) { output.WriteStringArray(1, field_names[0], documentId_); }
      UnknownFields.WriteTo(output);
    }
    private int memoizedSerializedSize = -1;
    public override int SerializedSize { get {
      int size = memoizedSerializedSize;
      if (size != -1) return size;
      size = 0;
      { int dataSize = 0;
        // The size is built in two parts. dataSize sums each id's length prefix and bytes; then
        // one tag byte per id is added, because tag 10 fits in one byte. Ids "ab" and "xyz": (1 +
        // 2) + (1 + 3) = 7, plus 2 tag bytes = 9.
        foreach (string element in DocumentIdList) { dataSize += pb::CodedOutputStream.ComputeStringSizeNoTag(element); }
        size += dataSize; size += 1 * documentId_.Count; }
      size += UnknownFields.SerializedSize;
      memoizedSerializedSize = size;
      return size; } }
    public static DeleteDocumentsRequest ParseFrom(pb::ByteString data) { return ((Builder) CreateBuilder().MergeFrom(data)).BuildParsed(); }
    public static DeleteDocumentsRequest ParseFrom(pb::ByteString data, pb::ExtensionRegistry extensionRegistry) { return ((Builder) CreateBuilder().MergeFrom(data, extensionRegistry)).BuildParsed(); }
    public static DeleteDocumentsRequest ParseFrom(byte[] data) { return ((Builder) CreateBuilder().MergeFrom(data)).BuildParsed(); }
    public static DeleteDocumentsRequest ParseFrom(byte[] data, pb::ExtensionRegistry extensionRegistry) { return ((Builder) CreateBuilder().MergeFrom(data, extensionRegistry)).BuildParsed(); }
    public static DeleteDocumentsRequest ParseFrom(global::System.IO.Stream input) { return ((Builder) CreateBuilder().MergeFrom(input)).BuildParsed(); }
    public static DeleteDocumentsRequest ParseFrom(global::System.IO.Stream input, pb::ExtensionRegistry extensionRegistry) { return ((Builder) CreateBuilder().MergeFrom(input, extensionRegistry)).BuildParsed(); }
    public static DeleteDocumentsRequest ParseFrom(pb::ICodedInputStream input) { return ((Builder) CreateBuilder().MergeFrom(input)).BuildParsed(); }
    public static DeleteDocumentsRequest ParseFrom(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) { return ((Builder) CreateBuilder().MergeFrom(input, extensionRegistry)).BuildParsed(); }
    public static DeleteDocumentsRequest ParseDelimitedFrom(global::System.IO.Stream input) { return CreateBuilder().MergeDelimitedFrom(input).BuildParsed(); }
    public static DeleteDocumentsRequest ParseDelimitedFrom(global::System.IO.Stream input, pb::ExtensionRegistry extensionRegistry) { return CreateBuilder().MergeDelimitedFrom(input, extensionRegistry).BuildParsed(); }
    private DeleteDocumentsRequest MakeReadOnly() {
      // Makes the id list read-only so a built request cannot be changed through it.
      documentId_.MakeReadOnly();
      return this; }
    public static Builder CreateBuilder() { return new Builder(); }
    public override Builder ToBuilder() { return CreateBuilder(this); }
    public override Builder CreateBuilderForType() { return new Builder(); }
    public static Builder CreateBuilder(DeleteDocumentsRequest prototype) { return new Builder(prototype); }
    public sealed partial class Builder : pb::GeneratedBuilder<DeleteDocumentsRequest, Builder> {
      protected override Builder ThisBuilder { get { return this; } }
      public Builder() { result = DefaultInstance; resultIsReadOnly = true; }
      internal Builder(DeleteDocumentsRequest cloneFrom) { result = cloneFrom; resultIsReadOnly = true; }
      private bool resultIsReadOnly;
      private DeleteDocumentsRequest result;
      private DeleteDocumentsRequest PrepareBuilder() {
        if (resultIsReadOnly) { DeleteDocumentsRequest original = result; result = new DeleteDocumentsRequest(); resultIsReadOnly = false; MergeFrom(original); }
        return result; }
      public override bool IsInitialized { get { return result.IsInitialized; } }
      protected override DeleteDocumentsRequest MessageBeingBuilt { get { return PrepareBuilder(); } }
      public override Builder Clear() { result = DefaultInstance; resultIsReadOnly = true; return this; }
      public override Builder Clone() { if (resultIsReadOnly) { return new Builder(result); } else { return new Builder().MergeFrom(result); } }
      public override pbd::MessageDescriptor DescriptorForType { get { return global::PelvaVio.Client.Communications.Proto.DeleteDocumentsRequest.Descriptor; } }
      public override DeleteDocumentsRequest DefaultInstanceForType { get { return global::PelvaVio.Client.Communications.Proto.DeleteDocumentsRequest.DefaultInstance; } }
      public override DeleteDocumentsRequest BuildPartial() { if (resultIsReadOnly) { return result; } resultIsReadOnly = true; return result.MakeReadOnly(); }
      public override Builder MergeFrom(pb::IMessage other) { if (other is DeleteDocumentsRequest) { return MergeFrom((DeleteDocumentsRequest) other); } else { base.MergeFrom(other); return this; } }
      public override Builder MergeFrom(DeleteDocumentsRequest other) {
        if (other == global::PelvaVio.Client.Communications.Proto.DeleteDocumentsRequest.DefaultInstance) return this;
        PrepareBuilder();
        // Appends other's ids; the same id from both sides appears twice.
        if (other.documentId_.Count != 0) { result.documentId_.Add(other.documentId_); }
        this.MergeUnknownFields(other.UnknownFields);
        return this; }
      public override Builder MergeFrom(pb::ICodedInputStream input) { return MergeFrom(input, pb::ExtensionRegistry.Empty); }
      public override Builder MergeFrom(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
        PrepareBuilder();
        pb::UnknownFieldSet.Builder unknownFields = null;
        uint tag;
        string field_name;
        while (input.ReadTag(out tag, out field_name)) {
          if(tag == 0 && field_name != null) {
            int field_ordinal = global::System.Array.BinarySearch(_deleteDocumentsRequestFieldNames, field_name, global::System.StringComparer.Ordinal);
            if(field_ordinal >= 0) tag = _deleteDocumentsRequestFieldTags[field_ordinal];
            else {
              if (unknownFields == null) { unknownFields = pb::UnknownFieldSet.CreateBuilder(this.UnknownFields); }
              ParseUnknownField(input, unknownFields, extensionRegistry, tag, field_name);
              continue;
            }
          }
          switch (tag) {
            case 0: { throw pb::InvalidProtocolBufferException.InvalidTag(); }
            default: {
              if (pb::WireFormat.IsEndGroupTag(tag)) { if (unknownFields != null) { this.UnknownFields = unknownFields.Build(); } return this; }
              if (unknownFields == null) { unknownFields = pb::UnknownFieldSet.CreateBuilder(this.UnknownFields); }
              ParseUnknownField(input, unknownFields, extensionRegistry, tag, field_name);
              break; }
            // ReadStringArray appends every id found for tag 10. Parsing into a builder that
            // already has ids adds to them.
            case 10: { input.ReadStringArray(tag, field_name, result.documentId_); break; }
          }
        }
        if (unknownFields != null) { this.UnknownFields = unknownFields.Build(); }
        return this; }
      public pbc::IPopsicleList<string> DocumentIdList { get { return PrepareBuilder().documentId_; } }
      public int DocumentIdCount { get { return result.DocumentIdCount; } }
      public string GetDocumentId(int index) { return result.GetDocumentId(index); }
      /// <summary>
      /// Replaces the id at index; that index must already exist and value must not be null.
      /// </summary>
      public Builder SetDocumentId(int index, string value) { pb::ThrowHelper.ThrowIfNull(value, "value"); PrepareBuilder(); result.documentId_[index] = value; return this; }
      /// <summary>
      /// Rejects null, then appends to this builder's own list.
      /// </summary>
      public Builder AddDocumentId(string value) { pb::ThrowHelper.ThrowIfNull(value, "value"); PrepareBuilder(); result.documentId_.Add(value); return this; }
      public Builder AddRangeDocumentId(scg::IEnumerable<string> values) { PrepareBuilder(); result.documentId_.Add(values); return this; }
      /// <summary>
      /// Empties only this builder's list. A request built earlier keeps its ids.
      /// </summary>
      public Builder ClearDocumentId() { PrepareBuilder(); result.documentId_.Clear(); return this; }
    }
    /// <summary>
    /// Forces Protocol's static setup before the descriptor slot for this type is read.
    /// </summary>
    static DeleteDocumentsRequest() { object.ReferenceEquals(global::PelvaVio.Client.Communications.Proto.Generated.Protocol.Descriptor, null); }
  }
  public sealed partial class DocumentListRequest : pb::GeneratedMessage<DocumentListRequest, DocumentListRequest.Builder> {
    /// <summary>
    /// Request with one optional string, location_id, at field 1.
    /// </summary>
    private DocumentListRequest() { }
    private static readonly DocumentListRequest defaultInstance = new DocumentListRequest().MakeReadOnly();
    private static readonly string[] _documentListRequestFieldNames = new string[] { "location_id" };
    private static readonly uint[] _documentListRequestFieldTags = new uint[] { 10 };
    public static DocumentListRequest DefaultInstance { get { return defaultInstance; } }
    public override DocumentListRequest DefaultInstanceForType { get { return DefaultInstance; } }
    protected override DocumentListRequest ThisMessage { get { return this; } }
    public static pbd::MessageDescriptor Descriptor { get { return global::PelvaVio.Client.Communications.Proto.Generated.Protocol.internal__static_PelvaVio_Client_ProtoBuffers_DocumentListRequest__Descriptor; } }
    protected override pb::FieldAccess.FieldAccessorTable<DocumentListRequest, DocumentListRequest.Builder> InternalFieldAccessors { get { return global::PelvaVio.Client.Communications.Proto.Generated.Protocol.internal__static_PelvaVio_Client_ProtoBuffers_DocumentListRequest__FieldAccessorTable; } }
    public const int LocationIdFieldNumber = 1;
    private bool hasLocationId;
    private string locationId_ = "";
    /// <summary>
    /// An unset location id and an empty one read the same; only the flag decides whether the field
    /// is written.
    /// </summary>
    public bool HasLocationId { get { return hasLocationId; } }
    public string LocationId { get { return locationId_; } }
    public override bool IsInitialized { get {
      return true; } }
    public override void WriteTo(pb::ICodedOutputStream output) {
      int size = SerializedSize;
      string[] field_names = _documentListRequestFieldNames;
      if (hasLocationId) { output.WriteString(1, field_names[0], LocationId); }
      UnknownFields.WriteTo(output);
    }
    private int memoizedSerializedSize = -1;
    public override int SerializedSize { get {
      int size = memoizedSerializedSize;
      if (size != -1) return size;
      size = 0;
      // Example: a 10-byte LocationId gives 1 + 1 + 10 = 12 bytes.
      if (hasLocationId) { size += pb::CodedOutputStream.ComputeStringSize(1, LocationId); }
      size += UnknownFields.SerializedSize;
      memoizedSerializedSize = size;
      return size; } }
    public static DocumentListRequest ParseFrom(pb::ByteString data) { return ((Builder) CreateBuilder().MergeFrom(data)).BuildParsed(); }
    public static DocumentListRequest ParseFrom(pb::ByteString data, pb::ExtensionRegistry extensionRegistry) { return ((Builder) CreateBuilder().MergeFrom(data, extensionRegistry)).BuildParsed(); }
    public static DocumentListRequest ParseFrom(byte[] data) { return ((Builder) CreateBuilder().MergeFrom(data)).BuildParsed(); }
    public static DocumentListRequest ParseFrom(byte[] data, pb::ExtensionRegistry extensionRegistry) { return ((Builder) CreateBuilder().MergeFrom(data, extensionRegistry)).BuildParsed(); }
    public static DocumentListRequest ParseFrom(global::System.IO.Stream input) { return ((Builder) CreateBuilder().MergeFrom(input)).BuildParsed(); }
    public static DocumentListRequest ParseFrom(global::System.IO.Stream input, pb::ExtensionRegistry extensionRegistry) { return ((Builder) CreateBuilder().MergeFrom(input, extensionRegistry)).BuildParsed(); }
    public static DocumentListRequest ParseFrom(pb::ICodedInputStream input) { return ((Builder) CreateBuilder().MergeFrom(input)).BuildParsed(); }
    public static DocumentListRequest ParseFrom(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) { return ((Builder) CreateBuilder().MergeFrom(input, extensionRegistry)).BuildParsed(); }
    public static DocumentListRequest ParseDelimitedFrom(global::System.IO.Stream input) { return CreateBuilder().MergeDelimitedFrom(input).BuildParsed(); }
    public static DocumentListRequest ParseDelimitedFrom(global::System.IO.Stream input, pb::ExtensionRegistry extensionRegistry) { return CreateBuilder().MergeDelimitedFrom(input, extensionRegistry).BuildParsed(); }
    private DocumentListRequest MakeReadOnly() {
      return this; }
    public static Builder CreateBuilder() { return new Builder(); }
    public override Builder ToBuilder() { return CreateBuilder(this); }
    public override Builder CreateBuilderForType() { return new Builder(); }
    public static Builder CreateBuilder(DocumentListRequest prototype) { return new Builder(prototype); }
    public sealed partial class Builder : pb::GeneratedBuilder<DocumentListRequest, Builder> {
      protected override Builder ThisBuilder { get { return this; } }
      public Builder() { result = DefaultInstance; resultIsReadOnly = true; }
      internal Builder(DocumentListRequest cloneFrom) { result = cloneFrom; resultIsReadOnly = true; }
      private bool resultIsReadOnly;
      private DocumentListRequest result;
      private DocumentListRequest PrepareBuilder() {
        if (resultIsReadOnly) { DocumentListRequest original = result; result = new DocumentListRequest(); resultIsReadOnly = false; MergeFrom(original); }
        return result; }
      public override bool IsInitialized { get { return result.IsInitialized; } }
      protected override DocumentListRequest MessageBeingBuilt { get { return PrepareBuilder(); } }
      public override Builder Clear() { result = DefaultInstance; resultIsReadOnly = true; return this; }
      public override Builder Clone() { if (resultIsReadOnly) { return new Builder(result); } else { return new Builder().MergeFrom(result); } }
      public override pbd::MessageDescriptor DescriptorForType { get { return global::PelvaVio.Client.Communications.Proto.DocumentListRequest.Descriptor; } }
      public override DocumentListRequest DefaultInstanceForType { get { return global::PelvaVio.Client.Communications.Proto.DocumentListRequest.DefaultInstance; } }
      public override DocumentListRequest BuildPartial() { if (resultIsReadOnly) { return result; } resultIsReadOnly = true; return result.MakeReadOnly(); }
      public override Builder MergeFrom(pb::IMessage other) { if (other is DocumentListRequest) { return MergeFrom((DocumentListRequest) other); } else { base.MergeFrom(other); return this; } }
      public override Builder MergeFrom(DocumentListRequest other) {
        if (other == global::PelvaVio.Client.Communications.Proto.DocumentListRequest.DefaultInstance) return this;
        PrepareBuilder();
        // Copies LocationId only when other has it set.
        if (other.HasLocationId) { LocationId = other.LocationId; }
        this.MergeUnknownFields(other.UnknownFields);
        return this; }
      public override Builder MergeFrom(pb::ICodedInputStream input) { return MergeFrom(input, pb::ExtensionRegistry.Empty); }
      public override Builder MergeFrom(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
        PrepareBuilder();
        pb::UnknownFieldSet.Builder unknownFields = null;
        uint tag;
        string field_name;
        while (input.ReadTag(out tag, out field_name)) {
          if(tag == 0 && field_name != null) {
            int field_ordinal = global::System.Array.BinarySearch(_documentListRequestFieldNames, field_name, global::System.StringComparer.Ordinal);
            if(field_ordinal >= 0) tag = _documentListRequestFieldTags[field_ordinal];
            else {
              if (unknownFields == null) { unknownFields = pb::UnknownFieldSet.CreateBuilder(this.UnknownFields); }
              ParseUnknownField(input, unknownFields, extensionRegistry, tag, field_name);
              continue;
            }
          }
          switch (tag) {
            case 0: { throw pb::InvalidProtocolBufferException.InvalidTag(); }
            default: {
              if (pb::WireFormat.IsEndGroupTag(tag)) { if (unknownFields != null) { this.UnknownFields = unknownFields.Build(); } return this; }
              if (unknownFields == null) { unknownFields = pb::UnknownFieldSet.CreateBuilder(this.UnknownFields); }
              ParseUnknownField(input, unknownFields, extensionRegistry, tag, field_name);
              break; }
            // Tag 10 reads the string; a second occurrence replaces the first.
            case 10: { result.hasLocationId = input.ReadString(ref result.locationId_); break; }
          }
        }
        if (unknownFields != null) { this.UnknownFields = unknownFields.Build(); }
        return this; }
      public bool HasLocationId { get { return result.hasLocationId; } }
      public string LocationId { get { return result.LocationId; } set { SetLocationId(value); } }
      /// <summary>
      /// Rejects null before copying. ClearLocationId unsets the field.
      /// </summary>
      public Builder SetLocationId(string value) { pb::ThrowHelper.ThrowIfNull(value, "value"); PrepareBuilder(); result.hasLocationId = true; result.locationId_ = value; return this; }
      public Builder ClearLocationId() { PrepareBuilder(); result.hasLocationId = false; result.locationId_ = ""; return this; }
    }
    /// <summary>
    /// Forces Protocol's static setup before the descriptor slot for this type is read.
    /// </summary>
    static DocumentListRequest() { object.ReferenceEquals(global::PelvaVio.Client.Communications.Proto.Generated.Protocol.Descriptor, null); }
  }
  public sealed partial class DocumentInfosReply : pb::GeneratedMessage<DocumentInfosReply, DocumentInfosReply.Builder> {
    /// <summary>
    /// Reply carrying a repeated DocumentInfo list at field 1, the same layout as
    /// UpdateDocumentsRequest.
    /// </summary>
    private DocumentInfosReply() { }
    private static readonly DocumentInfosReply defaultInstance = new DocumentInfosReply().MakeReadOnly();
    private static readonly string[] _documentInfosReplyFieldNames = new string[] { "documents" };
    private static readonly uint[] _documentInfosReplyFieldTags = new uint[] { 10 };
    public static DocumentInfosReply DefaultInstance { get { return defaultInstance; } }
    public override DocumentInfosReply DefaultInstanceForType { get { return DefaultInstance; } }
    protected override DocumentInfosReply ThisMessage { get { return this; } }
    public static pbd::MessageDescriptor Descriptor { get { return global::PelvaVio.Client.Communications.Proto.Generated.Protocol.internal__static_PelvaVio_Client_ProtoBuffers_DocumentInfosReply__Descriptor; } }
    protected override pb::FieldAccess.FieldAccessorTable<DocumentInfosReply, DocumentInfosReply.Builder> InternalFieldAccessors { get { return global::PelvaVio.Client.Communications.Proto.Generated.Protocol.internal__static_PelvaVio_Client_ProtoBuffers_DocumentInfosReply__FieldAccessorTable; } }
    public const int DocumentsFieldNumber = 1;
    /// <summary>
    /// Starts empty, so a reply with no documents gives a count of 0 rather than a null list.
    /// </summary>
    private pbc::PopsicleList<global::PelvaVio.Client.Communications.Proto.DocumentInfo> documents_ = new pbc::PopsicleList<global::PelvaVio.Client.Communications.Proto.DocumentInfo>();
    public scg::IList<global::PelvaVio.Client.Communications.Proto.DocumentInfo> DocumentsList { get { return pbc::Lists.AsReadOnly(documents_); } }
    public int DocumentsCount { get { return documents_.Count; } }
    public global::PelvaVio.Client.Communications.Proto.DocumentInfo GetDocuments(int index) { return documents_[index]; }
    public override bool IsInitialized { get {
      // Checks each document. DocumentInfo.IsInitialized returns true unconditionally, so this
      // also returns true.
      foreach (global::PelvaVio.Client.Communications.Proto.DocumentInfo element in DocumentsList) { if (!element.IsInitialized) return false; }
      return true; } }
    public override void WriteTo(pb::ICodedOutputStream output) {
      int size = SerializedSize;
      string[] field_names = _documentInfosReplyFieldNames;
      // No bytes for an empty list. Otherwise each document is one tagged, length-prefixed entry.
      if (documents_.Count > 0) { output.WriteMessageArray(1, field_names[0], documents_); }
      UnknownFields.WriteTo(output);
    }
    private int memoizedSerializedSize = -1;
    public override int SerializedSize { get {
      int size = memoizedSerializedSize;
      if (size != -1) return size;
      size = 0;
      // Per document: 1 tag byte + length prefix + document size. Five documents of 25 bytes each
      // give 5 × 27 = 135.
      foreach (global::PelvaVio.Client.Communications.Proto.DocumentInfo element in DocumentsList) { size += pb::CodedOutputStream.ComputeMessageSize(1, element); }
      size += UnknownFields.SerializedSize;
      memoizedSerializedSize = size;
      return size; } }
    public static DocumentInfosReply ParseFrom(pb::ByteString data) { return ((Builder) CreateBuilder().MergeFrom(data)).BuildParsed(); }
    public static DocumentInfosReply ParseFrom(pb::ByteString data, pb::ExtensionRegistry extensionRegistry) { return ((Builder) CreateBuilder().MergeFrom(data, extensionRegistry)).BuildParsed(); }
    public static DocumentInfosReply ParseFrom(byte[] data) { return ((Builder) CreateBuilder().MergeFrom(data)).BuildParsed(); }
    public static DocumentInfosReply ParseFrom(byte[] data, pb::ExtensionRegistry extensionRegistry) { return ((Builder) CreateBuilder().MergeFrom(data, extensionRegistry)).BuildParsed(); }
    public static DocumentInfosReply ParseFrom(global::System.IO.Stream input) { return ((Builder) CreateBuilder().MergeFrom(input)).BuildParsed(); }
    public static DocumentInfosReply ParseFrom(global::System.IO.Stream input, pb::ExtensionRegistry extensionRegistry) { return ((Builder) CreateBuilder().MergeFrom(input, extensionRegistry)).BuildParsed(); }
    public static DocumentInfosReply ParseFrom(pb::ICodedInputStream input) { return ((Builder) CreateBuilder().MergeFrom(input)).BuildParsed(); }
    public static DocumentInfosReply ParseFrom(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) { return ((Builder) CreateBuilder().MergeFrom(input, extensionRegistry)).BuildParsed(); }
    public static DocumentInfosReply ParseDelimitedFrom(global::System.IO.Stream input) { return CreateBuilder().MergeDelimitedFrom(input).BuildParsed(); }
    public static DocumentInfosReply ParseDelimitedFrom(global::System.IO.Stream input, pb::ExtensionRegistry extensionRegistry) { return CreateBuilder().MergeDelimitedFrom(input, extensionRegistry).BuildParsed(); }
    private DocumentInfosReply MakeReadOnly() {
      // Makes the list read-only so a built reply cannot be changed through it.
      documents_.MakeReadOnly();
      return this; }
    public static Builder CreateBuilder() { return new Builder(); }
    public override Builder ToBuilder() { return CreateBuilder(this); }
    public override Builder CreateBuilderForType() { return new Builder(); }
    public static Builder CreateBuilder(DocumentInfosReply prototype) { return new Builder(prototype); }
    public sealed partial class Builder : pb::GeneratedBuilder<DocumentInfosReply, Builder> {
      protected override Builder ThisBuilder { get { return this; } }
      public Builder() { result = DefaultInstance; resultIsReadOnly = true; }
      internal Builder(DocumentInfosReply cloneFrom) { result = cloneFrom; resultIsReadOnly = true; }
      private bool resultIsReadOnly;
      private DocumentInfosReply result;
      private DocumentInfosReply PrepareBuilder() {
        if (resultIsReadOnly) { DocumentInfosReply original = result; result = new DocumentInfosReply(); resultIsReadOnly = false; MergeFrom(original); }
        return result; }
      public override bool IsInitialized { get { return result.IsInitialized; } }
      protected override DocumentInfosReply MessageBeingBuilt { get { return PrepareBuilder(); } }
      public override Builder Clear() { result = DefaultInstance; resultIsReadOnly = true; return this; }
      public override Builder Clone() { if (resultIsReadOnly) { return new Builder(result); } else { return new Builder().MergeFrom(result); } }
      public override pbd::MessageDescriptor DescriptorForType { get { return global::PelvaVio.Client.Communications.Proto.DocumentInfosReply.Descriptor; } }
      public override DocumentInfosReply DefaultInstanceForType { get { return global::PelvaVio.Client.Communications.Proto.DocumentInfosReply.DefaultInstance; } }
      public override DocumentInfosReply BuildPartial() { if (resultIsReadOnly) { return result; } resultIsReadOnly = true; return result.MakeReadOnly(); }
      public override Builder MergeFrom(pb::IMessage other) { if (other is DocumentInfosReply) { return MergeFrom((DocumentInfosReply) other); } else { base.MergeFrom(other); return this; } }
      public override Builder MergeFrom(DocumentInfosReply other) {
        if (other == global::PelvaVio.Client.Communications.Proto.DocumentInfosReply.DefaultInstance) return this;
        PrepareBuilder();
        // Appends other's documents after the existing ones.
        if (other.documents_.Count != 0) { result.documents_.Add(other.documents_); }
        this.MergeUnknownFields(other.UnknownFields);
        return this; }
      public override Builder MergeFrom(pb::ICodedInputStream input) { return MergeFrom(input, pb::ExtensionRegistry.Empty); }
      public override Builder MergeFrom(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
        PrepareBuilder();
        pb::UnknownFieldSet.Builder unknownFields = null;
        uint tag;
        string field_name;
        while (input.ReadTag(out tag, out field_name)) {
          if(tag == 0 && field_name != null) {
            int field_ordinal = global::System.Array.BinarySearch(_documentInfosReplyFieldNames, field_name, global::System.StringComparer.Ordinal);
            if(field_ordinal >= 0) tag = _documentInfosReplyFieldTags[field_ordinal];
            else {
              if (unknownFields == null) { unknownFields = pb::UnknownFieldSet.CreateBuilder(this.UnknownFields); }
              ParseUnknownField(input, unknownFields, extensionRegistry, tag, field_name);
              continue;
            }
          }
          switch (tag) {
            case 0: { throw pb::InvalidProtocolBufferException.InvalidTag(); }
            default: {
              if (pb::WireFormat.IsEndGroupTag(tag)) { if (unknownFields != null) { this.UnknownFields = unknownFields.Build(); } return this; }
              if (unknownFields == null) { unknownFields = pb::UnknownFieldSet.CreateBuilder(this.UnknownFields); }
              ParseUnknownField(input, unknownFields, extensionRegistry, tag, field_name);
              break; }
            // Each field 1 entry appends one DocumentInfo. Parsing again into the same builder
            // adds to the list rather than replacing it.
            case 10: { input.ReadMessageArray(tag, field_name, result.documents_, global::PelvaVio.Client.Communications.Proto.DocumentInfo.DefaultInstance, extensionRegistry); break; }
          }
        }
        if (unknownFields != null) { this.UnknownFields = unknownFields.Build(); }
        return this; }
      /// <summary>
      /// Hands out this builder's own mutable list after PrepareBuilder.
      /// </summary>
      public pbc::IPopsicleList<global::PelvaVio.Client.Communications.Proto.DocumentInfo> DocumentsList { get { return PrepareBuilder().documents_; } }
      public int DocumentsCount { get { return result.DocumentsCount; } }
      public global::PelvaVio.Client.Communications.Proto.DocumentInfo GetDocuments(int index) { return result.GetDocuments(index); }
      public Builder SetDocuments(int index, global::PelvaVio.Client.Communications.Proto.DocumentInfo value) { pb::ThrowHelper.ThrowIfNull(value, "value"); PrepareBuilder(); result.documents_[index] = value; return this; }
      public Builder AddDocuments(global::PelvaVio.Client.Communications.Proto.DocumentInfo value) { pb::ThrowHelper.ThrowIfNull(value, "value"); PrepareBuilder(); result.documents_.Add(value); return this; }
      public Builder SetDocuments(int index, global::PelvaVio.Client.Communications.Proto.DocumentInfo.Builder builderForValue) { pb::ThrowHelper.ThrowIfNull(builderForValue, "builderForValue"); PrepareBuilder(); result.documents_[index] = builderForValue.Build(); return this; }
      public Builder AddDocuments(global::PelvaVio.Client.Communications.Proto.DocumentInfo.Builder builderForValue) { pb::ThrowHelper.ThrowIfNull(builderForValue, "builderForValue"); PrepareBuilder(); result.documents_.Add(builderForValue.Build()); return this; }
      /// <summary>
      /// Appends all of values in order.
      /// </summary>
      public Builder AddRangeDocuments(scg::IEnumerable<global::PelvaVio.Client.Communications.Proto.DocumentInfo> values) { PrepareBuilder(); result.documents_.Add(values); return this; }
      public Builder ClearDocuments() { PrepareBuilder(); result.documents_.Clear(); return this; }
    }
    /// <summary>
    /// Forces Protocol's static setup before the descriptor slot for this type is read.
    /// </summary>
    static DocumentInfosReply() { object.ReferenceEquals(global::PelvaVio.Client.Communications.Proto.Generated.Protocol.Descriptor, null); }
  }
  public sealed partial class LocationRequest : pb::GeneratedMessage<LocationRequest, LocationRequest.Builder> {
    /// <summary>
    /// Request with one optional string, location_id, at field 1, the same layout as
    /// DocumentListRequest.
    /// </summary>
    private LocationRequest() { }
    private static readonly LocationRequest defaultInstance = new LocationRequest().MakeReadOnly();
    private static readonly string[] _locationRequestFieldNames = new string[] { "location_id" };
    private static readonly uint[] _locationRequestFieldTags = new uint[] { 10 };
    public static LocationRequest DefaultInstance { get { return defaultInstance; } }
    public override LocationRequest DefaultInstanceForType { get { return DefaultInstance; } }
    protected override LocationRequest ThisMessage { get { return this; } }
    public static pbd::MessageDescriptor Descriptor { get { return global::PelvaVio.Client.Communications.Proto.Generated.Protocol.internal__static_PelvaVio_Client_ProtoBuffers_LocationRequest__Descriptor; } }
    protected override pb::FieldAccess.FieldAccessorTable<LocationRequest, LocationRequest.Builder> InternalFieldAccessors { get { return global::PelvaVio.Client.Communications.Proto.Generated.Protocol.internal__static_PelvaVio_Client_ProtoBuffers_LocationRequest__FieldAccessorTable; } }
    public const int LocationIdFieldNumber = 1;
    private bool hasLocationId;
    private string locationId_ = "";
    /// <summary>
    /// HasLocationId separates an explicitly empty id from one that was never set.
    /// </summary>
    public bool HasLocationId { get { return hasLocationId; } }
    public string LocationId { get { return locationId_; } }
    public override bool IsInitialized { get {
      return true; } }
    public override void WriteTo(pb::ICodedOutputStream output) {
      int size = SerializedSize;
      string[] field_names = _locationRequestFieldNames;
      if (hasLocationId) { output.WriteString(1, field_names[0], LocationId); }
      UnknownFields.WriteTo(output);
    }
    private int memoizedSerializedSize = -1;
    public override int SerializedSize { get {
      int size = memoizedSerializedSize;
      if (size != -1) return size;
      size = 0;
      // Example: a 10-byte LocationId gives 1 + 1 + 10 = 12 bytes.
      if (hasLocationId) { size += pb::CodedOutputStream.ComputeStringSize(1, LocationId); }
      size += UnknownFields.SerializedSize;
      memoizedSerializedSize = size;
      return size; } }
    public static LocationRequest ParseFrom(pb::ByteString data) { return ((Builder) CreateBuilder().MergeFrom(data)).BuildParsed(); }
    public static LocationRequest ParseFrom(pb::ByteString data, pb::ExtensionRegistry extensionRegistry) { return ((Builder) CreateBuilder().MergeFrom(data, extensionRegistry)).BuildParsed(); }
    public static LocationRequest ParseFrom(byte[] data) { return ((Builder) CreateBuilder().MergeFrom(data)).BuildParsed(); }
    public static LocationRequest ParseFrom(byte[] data, pb::ExtensionRegistry extensionRegistry) { return ((Builder) CreateBuilder().MergeFrom(data, extensionRegistry)).BuildParsed(); }
    public static LocationRequest ParseFrom(global::System.IO.Stream input) { return ((Builder) CreateBuilder().MergeFrom(input)).BuildParsed(); }
    public static LocationRequest ParseFrom(global::System.IO.Stream input, pb::ExtensionRegistry extensionRegistry) { return ((Builder) CreateBuilder().MergeFrom(input, extensionRegistry)).BuildParsed(); }
    public static LocationRequest ParseFrom(pb::ICodedInputStream input) { return ((Builder) CreateBuilder().MergeFrom(input)).BuildParsed(); }
    public static LocationRequest ParseFrom(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) { return ((Builder) CreateBuilder().MergeFrom(input, extensionRegistry)).BuildParsed(); }
    public static LocationRequest ParseDelimitedFrom(global::System.IO.Stream input) { return CreateBuilder().MergeDelimitedFrom(input).BuildParsed(); }
    public static LocationRequest ParseDelimitedFrom(global::System.IO.Stream input, pb::ExtensionRegistry extensionRegistry) { return CreateBuilder().MergeDelimitedFrom(input, extensionRegistry).BuildParsed(); }
    private LocationRequest MakeReadOnly() {
      return this; }
    public static Builder CreateBuilder() { return new Builder(); }
    public override Builder ToBuilder() { return CreateBuilder(this); }
    public override Builder CreateBuilderForType() { return new Builder(); }
    public static Builder CreateBuilder(LocationRequest prototype) { return new Builder(prototype); }
    public sealed partial class Builder : pb::GeneratedBuilder<LocationRequest, Builder> {
      protected override Builder ThisBuilder { get { return this; } }
      public Builder() { result = DefaultInstance; resultIsReadOnly = true; }
      internal Builder(LocationRequest cloneFrom) { result = cloneFrom; resultIsReadOnly = true; }
      private bool resultIsReadOnly;
      private LocationRequest result;
      private LocationRequest PrepareBuilder() {
        if (resultIsReadOnly) { LocationRequest original = result; result = new LocationRequest(); resultIsReadOnly = false; MergeFrom(original); }
        return result; }
      public override bool IsInitialized { get { return result.IsInitialized; } }
      protected override LocationRequest MessageBeingBuilt { get { return PrepareBuilder(); } }
      public override Builder Clear() { result = DefaultInstance; resultIsReadOnly = true; return this; }
      public override Builder Clone() { if (resultIsReadOnly) { return new Builder(result); } else { return new Builder().MergeFrom(result); } }
      public override pbd::MessageDescriptor DescriptorForType { get { return global::PelvaVio.Client.Communications.Proto.LocationRequest.Descriptor; } }
      public override LocationRequest DefaultInstanceForType { get { return global::PelvaVio.Client.Communications.Proto.LocationRequest.DefaultInstance; } }
      public override LocationRequest BuildPartial() { if (resultIsReadOnly) { return result; } resultIsReadOnly = true; return result.MakeReadOnly(); }
      public override Builder MergeFrom(pb::IMessage other) { if (other is LocationRequest) { return MergeFrom((LocationRequest) other); } else { base.MergeFrom(other); return this; } }
      public override Builder MergeFrom(LocationRequest other) {
        if (other == global::PelvaVio.Client.Communications.Proto.LocationRequest.DefaultInstance) return this;
        PrepareBuilder();
        // Copies LocationId only when other has it set.
        if (other.HasLocationId) { LocationId = other.LocationId; }
        this.MergeUnknownFields(other.UnknownFields);
        return this; }
      public override Builder MergeFrom(pb::ICodedInputStream input) { return MergeFrom(input, pb::ExtensionRegistry.Empty); }
      public override Builder MergeFrom(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
        PrepareBuilder();
        pb::UnknownFieldSet.Builder unknownFields = null;
        uint tag;
        string field_name;
        while (input.ReadTag(out tag, out field_name)) {
          if(tag == 0 && field_name != null) {
            int field_ordinal = global::System.Array.BinarySearch(_locationRequestFieldNames, field_name, global::System.StringComparer.Ordinal);
            if(field_ordinal >= 0) tag = _locationRequestFieldTags[field_ordinal];
            else {
              if (unknownFields == null) { unknownFields = pb::UnknownFieldSet.CreateBuilder(this.UnknownFields); }
              ParseUnknownField(input, unknownFields, extensionRegistry, tag, field_name);
              continue;
            }
          }
          switch (tag) {
            case 0: { throw pb::InvalidProtocolBufferException.InvalidTag(); }
            default: {
              if (pb::WireFormat.IsEndGroupTag(tag)) { if (unknownFields != null) { this.UnknownFields = unknownFields.Build(); } return this; }
              if (unknownFields == null) { unknownFields = pb::UnknownFieldSet.CreateBuilder(this.UnknownFields); }
              ParseUnknownField(input, unknownFields, extensionRegistry, tag, field_name);
              break; }
            // Tag 10 reads the string; a second occurrence replaces the first.
            case 10: { result.hasLocationId = input.ReadString(ref result.locationId_); break; }
          }
        }
        if (unknownFields != null) { this.UnknownFields = unknownFields.Build(); }
        return this; }
      public bool HasLocationId { get { return result.hasLocationId; } }
      public string LocationId { get { return result.LocationId; } set { SetLocationId(value); } }
      /// <summary>
      /// Rejects null before copying. ClearLocationId unsets the field.
      /// </summary>
      public Builder SetLocationId(string value) { pb::ThrowHelper.ThrowIfNull(value, "value"); PrepareBuilder(); result.hasLocationId = true; result.locationId_ = value; return this; }
      public Builder ClearLocationId() { PrepareBuilder(); result.hasLocationId = false; result.locationId_ = ""; return this; }
    }
    /// <summary>
    /// Forces Protocol's static setup before the descriptor slot for this type is read.
    /// </summary>
    static LocationRequest() { object.ReferenceEquals(global::PelvaVio.Client.Communications.Proto.Generated.Protocol.Descriptor, null); }
  }
  public sealed partial class LocationSummaryResponse : pb::GeneratedMessage<LocationSummaryResponse, LocationSummaryResponse.Builder> {
    /// <summary>
    /// Reply with an optional ContentLocation at field 1, an int32 count at 2, a bool at 3 and two
    /// strings at 4 and 5.
    /// </summary>
    private LocationSummaryResponse() { }
    private static readonly LocationSummaryResponse defaultInstance = new LocationSummaryResponse().MakeReadOnly();
    /// <summary>
    /// Sorted names give tags 16, 10, 42, 34, 24. Tags 16 and 24 are varints (count and bool); 10,
    /// 34 and 42 are length-delimited (location, title, body).
    /// </summary>
    private static readonly string[] _locationSummaryResponseFieldNames = new string[] { "document_count", "location", "note_body", "note_title", "note_urgent" };
    private static readonly uint[] _locationSummaryResponseFieldTags = new uint[] { 16, 10, 42, 34, 24 };
    public static LocationSummaryResponse DefaultInstance { get { return defaultInstance; } }
    public override LocationSummaryResponse DefaultInstanceForType { get { return DefaultInstance; } }
    protected override LocationSummaryResponse ThisMessage { get { return this; } }
    public static pbd::MessageDescriptor Descriptor { get { return global::PelvaVio.Client.Communications.Proto.Generated.Protocol.internal__static_PelvaVio_Client_ProtoBuffers_LocationSummaryResponse__Descriptor; } }
    protected override pb::FieldAccess.FieldAccessorTable<LocationSummaryResponse, LocationSummaryResponse.Builder> InternalFieldAccessors { get { return global::PelvaVio.Client.Communications.Proto.Generated.Protocol.internal__static_PelvaVio_Client_ProtoBuffers_LocationSummaryResponse__FieldAccessorTable; } }
    public const int LocationFieldNumber = 1;
    private bool hasLocation;
    private global::PelvaVio.Client.Communications.Proto.ContentLocation location_;
    public bool HasLocation { get { return hasLocation; } }
    /// <summary>
    /// Falls back to ContentLocation.DefaultInstance when the field is null. HasLocation tells
    /// whether one was sent.
    /// </summary>
    public global::PelvaVio.Client.Communications.Proto.ContentLocation Location { get { return location_ ?? global::PelvaVio.Client.Communications.Proto.ContentLocation.DefaultInstance; } }
    public const int DocumentCountFieldNumber = 2;
    private bool hasDocumentCount;
    private int documentCount_ = 0;
    public bool HasDocumentCount { get { return hasDocumentCount; } }
    /// <summary>
    /// An int32: a negative count is accepted and encoded in 10 varint bytes.
    /// </summary>
    public int DocumentCount { get { return documentCount_; } }
    public const int NoteUrgentFieldNumber = 3;
    private bool hasNoteUrgent;
    private bool noteUrgent_ = false;
    public bool HasNoteUrgent { get { return hasNoteUrgent; } }
    public bool NoteUrgent { get { return noteUrgent_; } }
    public const int NoteTitleFieldNumber = 4;
    private bool hasNoteTitle;
    private string noteTitle_ = "";
    public bool HasNoteTitle { get { return hasNoteTitle; } }
    public string NoteTitle { get { return noteTitle_; } }
    public const int NoteBodyFieldNumber = 5;
    private bool hasNoteBody;
    private string noteBody_ = "";
    public bool HasNoteBody { get { return hasNoteBody; } }
    public string NoteBody { get { return noteBody_; } }
    public override bool IsInitialized { get {
      // Only the nested location can make this reply uninitialized, and only when it is present.
      if (HasLocation) { if (!Location.IsInitialized) return false; }
      return true; } }
    public override void WriteTo(pb::ICodedOutputStream output) {
      int size = SerializedSize;
      string[] field_names = _locationSummaryResponseFieldNames;
      // Written in field order 1 to 5, with names taken from indices 1, 0, 4, 3 and 2 of the
      // sorted array.
      if (hasLocation) { output.WriteMessage(1, field_names[1], Location); }
      if (hasDocumentCount) { output.WriteInt32(2, field_names[0], DocumentCount); }
      if (hasNoteUrgent) { output.WriteBool(3, field_names[4], NoteUrgent); }
      if (hasNoteTitle) { output.WriteString(4, field_names[3], NoteTitle); }
      if (hasNoteBody) { output.WriteString(5, field_names[2], NoteBody); }
      UnknownFields.WriteTo(output);
    }
    private int memoizedSerializedSize = -1;
    public override int SerializedSize { get {
      int size = memoizedSerializedSize;
      if (size != -1) return size;
      size = 0;
      if (hasLocation) { size += pb::CodedOutputStream.ComputeMessageSize(1, Location); }
      // Example: DocumentCount 300 needs 2 varint bytes, so with the tag it adds 3. NoteUrgent
      // adds 2, and a 5-byte NoteTitle adds 1 + 1 + 5 = 7.
      if (hasDocumentCount) { size += pb::CodedOutputStream.ComputeInt32Size(2, DocumentCount); }
      if (hasNoteUrgent) { size += pb::CodedOutputStream.ComputeBoolSize(3, NoteUrgent); }
      if (hasNoteTitle) { size += pb::CodedOutputStream.ComputeStringSize(4, NoteTitle); }
      if (hasNoteBody) { size += pb::CodedOutputStream.ComputeStringSize(5, NoteBody); }
      size += UnknownFields.SerializedSize;
      memoizedSerializedSize = size;
      return size; } }
    public static LocationSummaryResponse ParseFrom(pb::ByteString data) { return ((Builder) CreateBuilder().MergeFrom(data)).BuildParsed(); }
    public static LocationSummaryResponse ParseFrom(pb::ByteString data, pb::ExtensionRegistry extensionRegistry) { return ((Builder) CreateBuilder().MergeFrom(data, extensionRegistry)).BuildParsed(); }
    public static LocationSummaryResponse ParseFrom(byte[] data) { return ((Builder) CreateBuilder().MergeFrom(data)).BuildParsed(); }
    public static LocationSummaryResponse ParseFrom(byte[] data, pb::ExtensionRegistry extensionRegistry) { return ((Builder) CreateBuilder().MergeFrom(data, extensionRegistry)).BuildParsed(); }
    public static LocationSummaryResponse ParseFrom(global::System.IO.Stream input) { return ((Builder) CreateBuilder().MergeFrom(input)).BuildParsed(); }
    public static LocationSummaryResponse ParseFrom(global::System.IO.Stream input, pb::ExtensionRegistry extensionRegistry) { return ((Builder) CreateBuilder().MergeFrom(input, extensionRegistry)).BuildParsed(); }
    public static LocationSummaryResponse ParseFrom(pb::ICodedInputStream input) { return ((Builder) CreateBuilder().MergeFrom(input)).BuildParsed(); }
    public static LocationSummaryResponse ParseFrom(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) { return ((Builder) CreateBuilder().MergeFrom(input, extensionRegistry)).BuildParsed(); }
    public static LocationSummaryResponse ParseDelimitedFrom(global::System.IO.Stream input) { return CreateBuilder().MergeDelimitedFrom(input).BuildParsed(); }
    public static LocationSummaryResponse ParseDelimitedFrom(global::System.IO.Stream input, pb::ExtensionRegistry extensionRegistry) { return CreateBuilder().MergeDelimitedFrom(input, extensionRegistry).BuildParsed(); }
    private LocationSummaryResponse MakeReadOnly() {
      return this; }
    public static Builder CreateBuilder() { return new Builder(); }
    public override Builder ToBuilder() { return CreateBuilder(this); }
    public override Builder CreateBuilderForType() { return new Builder(); }
    public static Builder CreateBuilder(LocationSummaryResponse prototype) { return new Builder(prototype); }
    public sealed partial class Builder : pb::GeneratedBuilder<LocationSummaryResponse, Builder> {
      protected override Builder ThisBuilder { get { return this; } }
      public Builder() { result = DefaultInstance; resultIsReadOnly = true; }
      internal Builder(LocationSummaryResponse cloneFrom) { result = cloneFrom; resultIsReadOnly = true; }
      private bool resultIsReadOnly;
      private LocationSummaryResponse result;
      private LocationSummaryResponse PrepareBuilder() {
        if (resultIsReadOnly) { LocationSummaryResponse original = result; result = new LocationSummaryResponse(); resultIsReadOnly = false; MergeFrom(original); }
        return result; }
      public override bool IsInitialized { get { return result.IsInitialized; } }
      protected override LocationSummaryResponse MessageBeingBuilt { get { return PrepareBuilder(); } }
      public override Builder Clear() { result = DefaultInstance; resultIsReadOnly = true; return this; }
      public override Builder Clone() { if (resultIsReadOnly) { return new Builder(result); } else { return new Builder().MergeFrom(result); } }
      public override pbd::MessageDescriptor DescriptorForType { get { return global::PelvaVio.Client.Communications.Proto.LocationSummaryResponse.Descriptor; } }
      public override LocationSummaryResponse DefaultInstanceForType { get { return global::PelvaVio.Client.Communications.Proto.LocationSummaryResponse.DefaultInstance; } }
      public override LocationSummaryResponse BuildPartial() { if (resultIsReadOnly) { return result; } resultIsReadOnly = true; return result.MakeReadOnly(); }
      public override Builder MergeFrom(pb::IMessage other) { if (other is LocationSummaryResponse) { return MergeFrom((LocationSummaryResponse) other); } else { base.MergeFrom(other); return this; } }
      public override Builder MergeFrom(LocationSummaryResponse other) {
        if (other == global::PelvaVio.Client.Communications.Proto.LocationSummaryResponse.DefaultInstance) return this;
        PrepareBuilder();
        // Location merges field by field; the scalar and string fields are copied only when
        // present in other.
        if (other.HasLocation) { MergeLocation(other.Location); }
        if (other.HasDocumentCount) { DocumentCount = other.DocumentCount; }
        if (other.HasNoteUrgent) { NoteUrgent = other.NoteUrgent; }
        if (other.HasNoteTitle) { NoteTitle = other.NoteTitle; }
        if (other.HasNoteBody) { NoteBody = other.NoteBody; }
        this.MergeUnknownFields(other.UnknownFields);
        return this; }
      public override Builder MergeFrom(pb::ICodedInputStream input) { return MergeFrom(input, pb::ExtensionRegistry.Empty); }
      public override Builder MergeFrom(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
        PrepareBuilder();
        pb::UnknownFieldSet.Builder unknownFields = null;
        uint tag;
        string field_name;
        while (input.ReadTag(out tag, out field_name)) {
          if(tag == 0 && field_name != null) {
            int field_ordinal = global::System.Array.BinarySearch(_locationSummaryResponseFieldNames, field_name, global::System.StringComparer.Ordinal);
            if(field_ordinal >= 0) tag = _locationSummaryResponseFieldTags[field_ordinal];
            else {
              if (unknownFields == null) { unknownFields = pb::UnknownFieldSet.CreateBuilder(this.UnknownFields); }
              ParseUnknownField(input, unknownFields, extensionRegistry, tag, field_name);
              continue;
            }
          }
          switch (tag) {
            case 0: { throw pb::InvalidProtocolBufferException.InvalidTag(); }
            default: {
              if (pb::WireFormat.IsEndGroupTag(tag)) { if (unknownFields != null) { this.UnknownFields = unknownFields.Build(); } return this; }
              if (unknownFields == null) { unknownFields = pb::UnknownFieldSet.CreateBuilder(this.UnknownFields); }
              ParseUnknownField(input, unknownFields, extensionRegistry, tag, field_name);
              break; }
            // A second location on the wire is merged into the first through a seeded sub-builder,
            // the same rule as in BrowserInfoReply.
            case 10: { global::PelvaVio.Client.Communications.Proto.ContentLocation.Builder subBuilder = global::PelvaVio.Client.Communications.Proto.ContentLocation.CreateBuilder(); if (result.hasLocation) { subBuilder.MergeFrom(Location); } input.ReadMessage(subBuilder, extensionRegistry); Location = subBuilder.BuildPartial(); break; }
            case 16: { result.hasDocumentCount = input.ReadInt32(ref result.documentCount_); break; }
            // Tag 24 is 3 << 3 | 0. The flag is set even when the value read is false.
            case 24: { result.hasNoteUrgent = input.ReadBool(ref result.noteUrgent_); break; }
            case 34: { result.hasNoteTitle = input.ReadString(ref result.noteTitle_); break; }
            case 42: { result.hasNoteBody = input.ReadString(ref result.noteBody_); break; }
          }
        }
        if (unknownFields != null) { this.UnknownFields = unknownFields.Build(); }
        return this; }
      public bool HasLocation { get { return result.hasLocation; } }
      public global::PelvaVio.Client.Communications.Proto.ContentLocation Location { get { return result.Location; } set { SetLocation(value); } }
      public Builder SetLocation(global::PelvaVio.Client.Communications.Proto.ContentLocation value) { pb::ThrowHelper.ThrowIfNull(value, "value"); PrepareBuilder(); result.hasLocation = true; result.location_ = value; return this; }
      public Builder SetLocation(global::PelvaVio.Client.Communications.Proto.ContentLocation.Builder builderForValue) { pb::ThrowHelper.ThrowIfNull(builderForValue, "builderForValue"); PrepareBuilder(); result.hasLocation = true; result.location_ = builderForValue.Build(); return this; }
      /// <summary>
      /// Merges field by field only when a location other than the default instance is already set;
      /// otherwise it stores value itself. The merged result is a new instance.
      /// </summary>
      public Builder MergeLocation(global::PelvaVio.Client.Communications.Proto.ContentLocation value) { pb::ThrowHelper.ThrowIfNull(value, "value"); PrepareBuilder(); if (result.hasLocation && result.location_ != global::PelvaVio.Client.Communications.Proto.ContentLocation.DefaultInstance) { result.location_ = global::PelvaVio.Client.Communications.Proto.ContentLocation.CreateBuilder(result.location_).MergeFrom(value).BuildPartial(); } else { result.location_ = value; } result.hasLocation = true; return this; }
      public Builder ClearLocation() { PrepareBuilder(); result.hasLocation = false; result.location_ = null; return this; }
      public bool HasDocumentCount { get { return result.hasDocumentCount; } }
      public int DocumentCount { get { return result.DocumentCount; } set { SetDocumentCount(value); } }
      /// <summary>
      /// No range check; any int, including negative values, is stored.
      /// </summary>
      public Builder SetDocumentCount(int value) { PrepareBuilder(); result.hasDocumentCount = true; result.documentCount_ = value; return this; }
      public Builder ClearDocumentCount() { PrepareBuilder(); result.hasDocumentCount = false; result.documentCount_ = 0; return this; }
      public bool HasNoteUrgent { get { return result.hasNoteUrgent; } }
      public bool NoteUrgent { get { return result.NoteUrgent; } set { SetNoteUrgent(value); } }
      public Builder SetNoteUrgent(bool value) { PrepareBuilder(); result.hasNoteUrgent = true; result.noteUrgent_ = value; return this; }
      public Builder ClearNoteUrgent() { PrepareBuilder(); result.hasNoteUrgent = false; result.noteUrgent_ = false; return this; }
      public bool HasNoteTitle { get { return result.hasNoteTitle; } }
      public string NoteTitle { get { return result.NoteTitle; } set { SetNoteTitle(value); } }
      public Builder SetNoteTitle(string value) { pb::ThrowHelper.ThrowIfNull(value, "value"); PrepareBuilder(); result.hasNoteTitle = true; result.noteTitle_ = value; return this; }
      public Builder ClearNoteTitle() { PrepareBuilder(); result.hasNoteTitle = false; result.noteTitle_ = ""; return this; }
      public bool HasNoteBody { get { return result.hasNoteBody; } }
      public string NoteBody { get { return result.NoteBody; } set { SetNoteBody(value); } }
      public Builder SetNoteBody(string value) { pb::ThrowHelper.ThrowIfNull(value, "value"); PrepareBuilder(); result.hasNoteBody = true; result.noteBody_ = value; return this; }
      public Builder ClearNoteBody() { PrepareBuilder(); result.hasNoteBody = false; result.noteBody_ = ""; return this; }
    }
    /// <summary>
    /// Forces Protocol's static setup before the descriptor slot for this type is read.
    /// </summary>
    static LocationSummaryResponse() { object.ReferenceEquals(global::PelvaVio.Client.Communications.Proto.Generated.Protocol.Descriptor, null); }
  }
  public sealed partial class ChangeLocationRequest : pb::GeneratedMessage<ChangeLocationRequest, ChangeLocationRequest.Builder> {
    /// <summary>
    /// Request with three optional strings: location_id at 1, name at 2, parent_id at 3.
    /// </summary>
    private ChangeLocationRequest() { }
    private static readonly ChangeLocationRequest defaultInstance = new ChangeLocationRequest().MakeReadOnly();
    /// <summary>
    /// The sorted names happen to match field order, so the tags run 10, 18, 26 and WriteTo indexes
    /// the names 0 to 2 in sequence.
    /// </summary>
    private static readonly string[] _changeLocationRequestFieldNames = new string[] { "location_id", "name", "parent_id" };
    private static readonly uint[] _changeLocationRequestFieldTags = new uint[] { 10, 18, 26 };
    public static ChangeLocationRequest DefaultInstance { get { return defaultInstance; } }
    public override ChangeLocationRequest DefaultInstanceForType { get { return DefaultInstance; } }
    protected override ChangeLocationRequest ThisMessage { get { return this; } }
    public static pbd::MessageDescriptor Descriptor { get { return global::PelvaVio.Client.Communications.Proto.Generated.Protocol.internal__static_PelvaVio_Client_ProtoBuffers_ChangeLocationRequest__Descriptor; } }
    protected override pb::FieldAccess.FieldAccessorTable<ChangeLocationRequest, ChangeLocationRequest.Builder> InternalFieldAccessors { get { return global::PelvaVio.Client.Communications.Proto.Generated.Protocol.internal__static_PelvaVio_Client_ProtoBuffers_ChangeLocationRequest__FieldAccessorTable; } }
    public const int LocationIdFieldNumber = 1;
    private bool hasLocationId;
    private string locationId_ = "";
    public bool HasLocationId { get { return hasLocationId; } }
    public string LocationId { get { return locationId_; } }
    public const int NameFieldNumber = 2;
    private bool hasName;
    private string name_ = "";
    public bool HasName { get { return hasName; } }
    public string Name { get { return name_; } }
    public const int ParentIdFieldNumber = 3;
    private bool hasParentId;
    private string parentId_ = "";
    public bool HasParentId { get { return hasParentId; } }
    public string ParentId { get { return parentId_; } }
    public override bool IsInitialized { get {
      return true; } }
    public override void WriteTo(pb::ICodedOutputStream output) {
      int size = SerializedSize;
      string[] field_names = _changeLocationRequestFieldNames;
      // Each string is written only when its flag is set. A request with only LocationId set
      // leaves name and parent id off the wire entirely.
      if (hasLocationId) { output.WriteString(1, field_names[0], LocationId); }
      if (hasName) { output.WriteString(2, field_names[1], Name); }
      if (hasParentId) { output.WriteString(3, field_names[2], ParentId); }
      UnknownFields.WriteTo(output);
    }
    private int memoizedSerializedSize = -1;
    public override int SerializedSize { get {
      int size = memoizedSerializedSize;
      if (size != -1) return size;
      size = 0;
      if (hasLocationId) { size += pb::CodedOutputStream.ComputeStringSize(1, LocationId); }
      // Example: LocationId of 10 bytes and Name of 6 bytes give (1 + 1 + 10) + (1 + 1 + 6) = 20.
      if (hasName) { size += pb::CodedOutputStream.ComputeStringSize(2, Name); }
      if (hasParentId) { size += pb::CodedOutputStream.ComputeStringSize(3, ParentId); }
      size += UnknownFields.SerializedSize;
      memoizedSerializedSize = size;
      return size; } }
    public static ChangeLocationRequest ParseFrom(pb::ByteString data) { return ((Builder) CreateBuilder().MergeFrom(data)).BuildParsed(); }
    public static ChangeLocationRequest ParseFrom(pb::ByteString data, pb::ExtensionRegistry extensionRegistry) { return ((Builder) CreateBuilder().MergeFrom(data, extensionRegistry)).BuildParsed(); }
    public static ChangeLocationRequest ParseFrom(byte[] data) { return ((Builder) CreateBuilder().MergeFrom(data)).BuildParsed(); }
    public static ChangeLocationRequest ParseFrom(byte[] data, pb::ExtensionRegistry extensionRegistry) { return ((Builder) CreateBuilder().MergeFrom(data, extensionRegistry)).BuildParsed(); }
    public static ChangeLocationRequest ParseFrom(global::System.IO.Stream input) { return ((Builder) CreateBuilder().MergeFrom(input)).BuildParsed(); }
    public static ChangeLocationRequest ParseFrom(global::System.IO.Stream input, pb::ExtensionRegistry extensionRegistry) { return ((Builder) CreateBuilder().MergeFrom(input, extensionRegistry)).BuildParsed(); }
    public static ChangeLocationRequest ParseFrom(pb::ICodedInputStream input) { return ((Builder) CreateBuilder().MergeFrom(input)).BuildParsed(); }
    public static ChangeLocationRequest ParseFrom(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) { return ((Builder) CreateBuilder().MergeFrom(input, extensionRegistry)).BuildParsed(); }
    public static ChangeLocationRequest ParseDelimitedFrom(global::System.IO.Stream input) { return CreateBuilder().MergeDelimitedFrom(input).BuildParsed(); }
    public static ChangeLocationRequest ParseDelimitedFrom(global::System.IO.Stream input, pb::ExtensionRegistry extensionRegistry) { return CreateBuilder().MergeDelimitedFrom(input, extensionRegistry).BuildParsed(); }
    private ChangeLocationRequest MakeReadOnly() {
      return this; }
    public static Builder CreateBuilder() { return new Builder(); }
    public override Builder ToBuilder() { return CreateBuilder(this); }
    public override Builder CreateBuilderForType() { return new Builder(); }
    public static Builder CreateBuilder(ChangeLocationRequest prototype) { return new Builder(prototype); }
    public sealed partial class Builder : pb::GeneratedBuilder<ChangeLocationRequest, Builder> {
      protected override Builder ThisBuilder { get { return this; } }
      public Builder() { result = DefaultInstance; resultIsReadOnly = true; }
      internal Builder(ChangeLocationRequest cloneFrom) { result = cloneFrom; resultIsReadOnly = true; }
      private bool resultIsReadOnly;
      private ChangeLocationRequest result;
      private ChangeLocationRequest PrepareBuilder() {
        if (resultIsReadOnly) { ChangeLocationRequest original = result; result = new ChangeLocationRequest(); resultIsReadOnly = false; MergeFrom(original); }
        return result; }
      public override bool IsInitialized { get { return result.IsInitialized; } }
      protected override ChangeLocationRequest MessageBeingBuilt { get { return PrepareBuilder(); } }
      public override Builder Clear() { result = DefaultInstance; resultIsReadOnly = true; return this; }
      public override Builder Clone() { if (resultIsReadOnly) { return new Builder(result); } else { return new Builder().MergeFrom(result); } }
      public override pbd::MessageDescriptor DescriptorForType { get { return global::PelvaVio.Client.Communications.Proto.ChangeLocationRequest.Descriptor; } }
      public override ChangeLocationRequest DefaultInstanceForType { get { return global::PelvaVio.Client.Communications.Proto.ChangeLocationRequest.DefaultInstance; } }
      public override ChangeLocationRequest BuildPartial() { if (resultIsReadOnly) { return result; } resultIsReadOnly = true; return result.MakeReadOnly(); }
      public override Builder MergeFrom(pb::IMessage other) { if (other is ChangeLocationRequest) { return MergeFrom((ChangeLocationRequest) other); } else { base.MergeFrom(other); return this; } }
      public override Builder MergeFrom(ChangeLocationRequest other) {
        if (other == global::PelvaVio.Client.Communications.Proto.ChangeLocationRequest.DefaultInstance) return this;
        PrepareBuilder();
        // Each present field in other overwrites; absent ones leave the current values.
        if (other.HasLocationId) { LocationId = other.LocationId; }
        if (other.HasName) { Name = other.Name; }
        if (other.HasParentId) { ParentId = other.ParentId; }
        this.MergeUnknownFields(other.UnknownFields);
        return this; }
      public override Builder MergeFrom(pb::ICodedInputStream input) { return MergeFrom(input, pb::ExtensionRegistry.Empty); }
      public override Builder MergeFrom(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
        PrepareBuilder();
        pb::UnknownFieldSet.Builder unknownFields = null;
        uint tag;
        string field_name;
        while (input.ReadTag(out tag, out field_name)) {
          if(tag == 0 && field_name != null) {
            int field_ordinal = global::System.Array.BinarySearch(_changeLocationRequestFieldNames, field_name, global::System.StringComparer.Ordinal);
            if(field_ordinal >= 0) tag = _changeLocationRequestFieldTags[field_ordinal];
            else {
              if (unknownFields == null) { unknownFields = pb::UnknownFieldSet.CreateBuilder(this.UnknownFields); }
              ParseUnknownField(input, unknownFields, extensionRegistry, tag, field_name);
              continue;
            }
          }
          switch (tag) {
            case 0: { throw pb::InvalidProtocolBufferException.InvalidTag(); }
            default: {
              if (pb::WireFormat.IsEndGroupTag(tag)) { if (unknownFields != null) { this.UnknownFields = unknownFields.Build(); } return this; }
              if (unknownFields == null) { unknownFields = pb::UnknownFieldSet.CreateBuilder(this.UnknownFields); }
              ParseUnknownField(input, unknownFields, extensionRegistry, tag, field_name);
              break; }
            // Tags 10, 18 and 26 map to fields 1, 2 and 3. A repeated tag replaces the earlier
            // value.
            case 10: { result.hasLocationId = input.ReadString(ref result.locationId_); break; }
            case 18: { result.hasName = input.ReadString(ref result.name_); break; }
            case 26: { result.hasParentId = input.ReadString(ref result.parentId_); break; }
          }
        }
        if (unknownFields != null) { this.UnknownFields = unknownFields.Build(); }
        return this; }
      public bool HasLocationId { get { return result.hasLocationId; } }
      public string LocationId { get { return result.LocationId; } set { SetLocationId(value); } }
      public Builder SetLocationId(string value) { pb::ThrowHelper.ThrowIfNull(value, "value"); PrepareBuilder(); result.hasLocationId = true; result.locationId_ = value; return this; }
      public Builder ClearLocationId() { PrepareBuilder(); result.hasLocationId = false; result.locationId_ = ""; return this; }
      public bool HasName { get { return result.hasName; } }
      public string Name { get { return result.Name; } set { SetName(value); } }
      /// <summary>
      /// Rejects null before copying. ClearName unsets the field.
      /// </summary>
      public Builder SetName(string value) { pb::ThrowHelper.ThrowIfNull(value, "value"); PrepareBuilder(); result.hasName = true; result.name_ = value; return this; }
      public Builder ClearName() { PrepareBuilder(); result.hasName = false; result.name_ = ""; return this; }
      public bool HasParentId { get { return result.hasParentId; } }
      public string ParentId { get { return result.ParentId; } set { SetParentId(value); } }
      public Builder SetParentId(string value) { pb::ThrowHelper.ThrowIfNull(value, "value"); PrepareBuilder(); result.hasParentId = true; result.parentId_ = value; return this; }
      /// <summary>
      /// Resets both the flag and the value, so the field is left out on the next write.
      /// </summary>
      public Builder ClearParentId() { PrepareBuilder(); result.hasParentId = false; result.parentId_ = ""; return this; }
    }
    /// <summary>
    /// Forces Protocol's static setup before the descriptor slot for this type is read.
    /// </summary>
    static ChangeLocationRequest() { object.ReferenceEquals(global::PelvaVio.Client.Communications.Proto.Generated.Protocol.Descriptor, null); }
  }
  public sealed partial class UpdateLocationNotesRequest : pb::GeneratedMessage<UpdateLocationNotesRequest, UpdateLocationNotesRequest.Builder> {
    /// <summary>
    /// Request with a location_id string at 1, an urgent bool at 2, and title and body strings at 3
    /// and 4.
    /// </summary>
    private UpdateLocationNotesRequest() { }
    private static readonly UpdateLocationNotesRequest defaultInstance = new UpdateLocationNotesRequest().MakeReadOnly();
    /// <summary>
    /// Sorted names give tags 34, 10, 26, 16: body is field 4, location_id field 1, title field 3,
    /// and urgent field 2 as a varint.
    /// </summary>
    private static readonly string[] _updateLocationNotesRequestFieldNames = new string[] { "body", "location_id", "title", "urgent" };
    private static readonly uint[] _updateLocationNotesRequestFieldTags = new uint[] { 34, 10, 26, 16 };
    public static UpdateLocationNotesRequest DefaultInstance { get { return defaultInstance; } }
    public override UpdateLocationNotesRequest DefaultInstanceForType { get { return DefaultInstance; } }
    protected override UpdateLocationNotesRequest ThisMessage { get { return this; } }
    public static pbd::MessageDescriptor Descriptor { get { return global::PelvaVio.Client.Communications.Proto.Generated.Protocol.internal__static_PelvaVio_Client_ProtoBuffers_UpdateLocationNotesRequest__Descriptor; } }
    protected override pb::FieldAccess.FieldAccessorTable<UpdateLocationNotesRequest, UpdateLocationNotesRequest.Builder> InternalFieldAccessors { get { return global::PelvaVio.Client.Communications.Proto.Generated.Protocol.internal__static_PelvaVio_Client_ProtoBuffers_UpdateLocationNotesRequest__FieldAccessorTable; } }
    public const int LocationIdFieldNumber = 1;
    private bool hasLocationId;
    private string locationId_ = "";
    public bool HasLocationId { get { return hasLocationId; } }
    public string LocationId { get { return locationId_; } }
    public const int UrgentFieldNumber = 2;
    private bool hasUrgent;
    private bool urgent_ = false;
    public bool HasUrgent { get { return hasUrgent; } }
    public bool Urgent { get { return urgent_; } }
    public const int TitleFieldNumber = 3;
    private bool hasTitle;
    private string title_ = "";
    public bool HasTitle { get { return hasTitle; } }
    public string Title { get { return title_; } }
    public const int BodyFieldNumber = 4;
    private bool hasBody;
    private string body_ = "";
    public bool HasBody { get { return hasBody; } }
    public string Body { get { return body_; } }
    public override bool IsInitialized { get {
      return true; } }
    public override void WriteTo(pb::ICodedOutputStream output) {
      int size = SerializedSize;
      string[] field_names = _updateLocationNotesRequestFieldNames;
      // Written in field order 1 to 4, with names taken from indices 1, 3, 2 and 0.
      if (hasLocationId) { output.WriteString(1, field_names[1], LocationId); }
      if (hasUrgent) { output.WriteBool(2, field_names[3], Urgent); }
      if (hasTitle) { output.WriteString(3, field_names[2], Title); }
      if (hasBody) { output.WriteString(4, field_names[0], Body); }
      UnknownFields.WriteTo(output);
    }
    private int memoizedSerializedSize = -1;
    public override int SerializedSize { get {
      int size = memoizedSerializedSize;
      if (size != -1) return size;
      size = 0;
      if (hasLocationId) { size += pb::CodedOutputStream.ComputeStringSize(1, LocationId); }
      // Urgent costs 2 bytes when present. A 5-byte Title adds 1 + 1 + 5 = 7.
      if (hasUrgent) { size += pb::CodedOutputStream.ComputeBoolSize(2, Urgent); }
      if (hasTitle) { size += pb::CodedOutputStream.ComputeStringSize(3, Title); }
      if (hasBody) { size += pb::CodedOutputStream.ComputeStringSize(4, Body); }
      size += UnknownFields.SerializedSize;
      memoizedSerializedSize = size;
      return size; } }
    public static UpdateLocationNotesRequest ParseFrom(pb::ByteString data) { return ((Builder) CreateBuilder().MergeFrom(data)).BuildParsed(); }
    public static UpdateLocationNotesRequest ParseFrom(pb::ByteString data, pb::ExtensionRegistry extensionRegistry) { return ((Builder) CreateBuilder().MergeFrom(data, extensionRegistry)).BuildParsed(); }
    public static UpdateLocationNotesRequest ParseFrom(byte[] data) { return ((Builder) CreateBuilder().MergeFrom(data)).BuildParsed(); }
    public static UpdateLocationNotesRequest ParseFrom(byte[] data, pb::ExtensionRegistry extensionRegistry) { return ((Builder) CreateBuilder().MergeFrom(data, extensionRegistry)).BuildParsed(); }
    public static UpdateLocationNotesRequest ParseFrom(global::System.IO.Stream input) { return ((Builder) CreateBuilder().MergeFrom(input)).BuildParsed(); }
    public static UpdateLocationNotesRequest ParseFrom(global::System.IO.Stream input, pb::ExtensionRegistry extensionRegistry) { return ((Builder) CreateBuilder().MergeFrom(input, extensionRegistry)).BuildParsed(); }
    public static UpdateLocationNotesRequest ParseFrom(pb::ICodedInputStream input) { return ((Builder) CreateBuilder().MergeFrom(input)).BuildParsed(); }
    public static UpdateLocationNotesRequest ParseFrom(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) { return ((Builder) CreateBuilder().MergeFrom(input, extensionRegistry)).BuildParsed(); }
    public static UpdateLocationNotesRequest ParseDelimitedFrom(global::System.IO.Stream input) { return CreateBuilder().MergeDelimitedFrom(input).BuildParsed(); }
    public static UpdateLocationNotesRequest ParseDelimitedFrom(global::System.IO.Stream input, pb::ExtensionRegistry extensionRegistry) { return CreateBuilder().MergeDelimitedFrom(input, extensionRegistry).BuildParsed(); }
    private UpdateLocationNotesRequest MakeReadOnly() {
      return this; }
    public static Builder CreateBuilder() { return new Builder(); }
    public override Builder ToBuilder() { return CreateBuilder(this); }
    public override Builder CreateBuilderForType() { return new Builder(); }
    public static Builder CreateBuilder(UpdateLocationNotesRequest prototype) { return new Builder(prototype); }
    public sealed partial class Builder : pb::GeneratedBuilder<UpdateLocationNotesRequest, Builder> {
      protected override Builder ThisBuilder { get { return this; } }
      public Builder() { result = DefaultInstance; resultIsReadOnly = true; }
      internal Builder(UpdateLocationNotesRequest cloneFrom) { result = cloneFrom; resultIsReadOnly = true; }
      private bool resultIsReadOnly;
      private UpdateLocationNotesRequest result;
      private UpdateLocationNotesRequest PrepareBuilder() {
        if (resultIsReadOnly) { UpdateLocationNotesRequest original = result; result = new UpdateLocationNotesRequest(); resultIsReadOnly = false; MergeFrom(original); }
        return result; }
      public override bool IsInitialized { get { return result.IsInitialized; } }
      protected override UpdateLocationNotesRequest MessageBeingBuilt { get { return PrepareBuilder(); } }
      public override Builder Clear() { result = DefaultInstance; resultIsReadOnly = true; return this; }
      public override Builder Clone() { if (resultIsReadOnly) { return new Builder(result); } else { return new Builder().MergeFrom(result); } }
      public override pbd::MessageDescriptor DescriptorForType { get { return global::PelvaVio.Client.Communications.Proto.UpdateLocationNotesRequest.Descriptor; } }
      public override UpdateLocationNotesRequest DefaultInstanceForType { get { return global::PelvaVio.Client.Communications.Proto.UpdateLocationNotesRequest.DefaultInstance; } }
      public override UpdateLocationNotesRequest BuildPartial() { if (resultIsReadOnly) { return result; } resultIsReadOnly = true; return result.MakeReadOnly(); }
      public override Builder MergeFrom(pb::IMessage other) { if (other is UpdateLocationNotesRequest) { return MergeFrom((UpdateLocationNotesRequest) other); } else { base.MergeFrom(other); return this; } }
      public override Builder MergeFrom(UpdateLocationNotesRequest other) {
        if (other == global::PelvaVio.Client.Communications.Proto.UpdateLocationNotesRequest.DefaultInstance) return this;
        PrepareBuilder();
        if (other.HasLocationId) { LocationId = other.LocationId; }
        // Urgent merges on presence, so an explicit false from other overrides a true here.
        if (other.HasUrgent) { Urgent = other.Urgent; }
        if (other.HasTitle) { Title = other.Title; }
        if (other.HasBody) { Body = other.Body; }
        this.MergeUnknownFields(other.UnknownFields);
        return this; }
      public override Builder MergeFrom(pb::ICodedInputStream input) { return MergeFrom(input, pb::ExtensionRegistry.Empty); }
      public override Builder MergeFrom(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
        PrepareBuilder();
        pb::UnknownFieldSet.Builder unknownFields = null;
        uint tag;
        string field_name;
        while (input.ReadTag(out tag, out field_name)) {
          if(tag == 0 && field_name != null) {
            int field_ordinal = global::System.Array.BinarySearch(_updateLocationNotesRequestFieldNames, field_name, global::System.StringComparer.Ordinal);
            if(field_ordinal >= 0) tag = _updateLocationNotesRequestFieldTags[field_ordinal];
            else {
              if (unknownFields == null) { unknownFields = pb::UnknownFieldSet.CreateBuilder(this.UnknownFields); }
              ParseUnknownField(input, unknownFields, extensionRegistry, tag, field_name);
              continue;
            }
          }
          switch (tag) {
            case 0: { throw pb::InvalidProtocolBufferException.InvalidTag(); }
            default: {
              if (pb::WireFormat.IsEndGroupTag(tag)) { if (unknownFields != null) { this.UnknownFields = unknownFields.Build(); } return this; }
              if (unknownFields == null) { unknownFields = pb::UnknownFieldSet.CreateBuilder(this.UnknownFields); }
              ParseUnknownField(input, unknownFields, extensionRegistry, tag, field_name);
              break; }
            case 10: { result.hasLocationId = input.ReadString(ref result.locationId_); break; }
            // Tag 16 is 2 << 3 | 0. The flag is set even when the value read is false.
            case 16: { result.hasUrgent = input.ReadBool(ref result.urgent_); break; }
            case 26: { result.hasTitle = input.ReadString(ref result.title_); break; }
            case 34: { result.hasBody = input.ReadString(ref result.body_); break; }
          }
        }
        if (unknownFields != null) { this.UnknownFields = unknownFields.Build(); }
        return this; }
      public bool HasLocationId { get { return result.hasLocationId; } }
      public string LocationId { get { return result.LocationId; } set { SetLocationId(value); } }
      public Builder SetLocationId(string value) { pb::ThrowHelper.ThrowIfNull(value, "value"); PrepareBuilder(); result.hasLocationId = true; result.locationId_ = value; return this; }
      public Builder ClearLocationId() { PrepareBuilder(); result.hasLocationId = false; result.locationId_ = ""; return this; }
      public bool HasUrgent { get { return result.hasUrgent; } }
      public bool Urgent { get { return result.Urgent; } set { SetUrgent(value); } }
      /// <summary>
      /// Setting false still marks the field present, so it will be written.
      /// </summary>
      public Builder SetUrgent(bool value) { PrepareBuilder(); result.hasUrgent = true; result.urgent_ = value; return this; }
      public Builder ClearUrgent() { PrepareBuilder(); result.hasUrgent = false; result.urgent_ = false; return this; }
      public bool HasTitle { get { return result.hasTitle; } }
      public string Title { get { return result.Title; } set { SetTitle(value); } }
      public Builder SetTitle(string value) { pb::ThrowHelper.ThrowIfNull(value, "value"); PrepareBuilder(); result.hasTitle = true; result.title_ = value; return this; }
      public Builder ClearTitle() { PrepareBuilder(); result.hasTitle = false; result.title_ = ""; return this; }
      public bool HasBody { get { return result.hasBody; } }
      public string Body { get { return result.Body; } set { SetBody(value); } }
      public Builder SetBody(string value) { pb::ThrowHelper.ThrowIfNull(value, "value"); PrepareBuilder(); result.hasBody = true; result.body_ = value; return this; }
      /// <summary>
      /// Resets both the flag and the value, so Body reads as the empty string and is left off the
      /// wire.
      /// </summary>
      public Builder ClearBody() { PrepareBuilder(); result.hasBody = false; result.body_ = ""; return this; }
    }
    /// <summary>
    /// Forces Protocol's static setup before the descriptor slot for this type is read.
    /// </summary>
    static UpdateLocationNotesRequest() { object.ReferenceEquals(global::PelvaVio.Client.Communications.Proto.Generated.Protocol.Descriptor, null); }
  }
}
#pragma warning restore 1591, 0612, 3021
