// Rebuilt for this project in the generated style of ProtoGen 2.4.1 (protobuf-csharp-port): holder and messages of LocationInfo.proto (imported by AppContext.proto).
#pragma warning disable 1591, 0612, 3021
using pb = global::Google.ProtocolBuffers;
using pbc = global::Google.ProtocolBuffers.Collections;
using pbd = global::Google.ProtocolBuffers.Descriptors;
using scg = global::System.Collections.Generic;
namespace PelvaVio.Client.Communications.Proto.Generated {
  public static partial class LocationInfo {
    /// <summary>
    /// Set by the assigner in the static constructor and read through ContentLocation.Descriptor.
    /// ContentLocation's static constructor forces that assignment to run first.
    /// </summary>
    internal static pbd::MessageDescriptor internal__static_PelvaVio_Client_ProtoBuffers_ContentLocation__Descriptor;
    internal static pb::FieldAccess.FieldAccessorTable<global::PelvaVio.Client.Communications.Proto.ContentLocation, global::PelvaVio.Client.Communications.Proto.ContentLocation.Builder> internal__static_PelvaVio_Client_ProtoBuffers_ContentLocation__FieldAccessorTable;
    public static pbd::FileDescriptor Descriptor { get { return descriptor; } }
    private static pbd::FileDescriptor descriptor;
    static LocationInfo() {
      byte[] descriptorData = global::System.Convert.FromBase64String("ChJMb2NhdGlvbkluZm8ucHJvdG8SGlNWYXVsdC5DbGllbnQuUHJvdG9CdWZmZXJzIlAKD0NvbnRlbnRMb2NhdGlvbhIKCgJpZBgBIAEoCRIMCgRuYW1lGAIgASgJEhEKCXBhcmVudF9pZBgDIAEoCRIQCghpc19pbmJveBgEIAEoCA==");
      pbd::FileDescriptor.InternalDescriptorAssigner assigner = delegate(pbd::FileDescriptor root) {
        descriptor = root;
        // Index 0 ties ContentLocation to the first message type in the descriptor data, so it
        // must follow the order of messages in that data.
        internal__static_PelvaVio_Client_ProtoBuffers_ContentLocation__Descriptor = Descriptor.MessageTypes[0];
        // These names must match the property names on ContentLocation and its Builder, in the
        // descriptor's field order. The library finds the properties by these names when it builds
        // the reflection accessors.
        internal__static_PelvaVio_Client_ProtoBuffers_ContentLocation__FieldAccessorTable = new pb::FieldAccess.FieldAccessorTable<global::PelvaVio.Client.Communications.Proto.ContentLocation, global::PelvaVio.Client.Communications.Proto.ContentLocation.Builder>(internal__static_PelvaVio_Client_ProtoBuffers_ContentLocation__Descriptor, new string[] { "Id", "Name", "ParentId", "IsInbox" });
        return null;
      };
      pbd::FileDescriptor.InternalBuildGeneratedFileFrom(descriptorData, new pbd::FileDescriptor[] {  }, assigner);
    }
    public static void RegisterAllExtensions(pb::ExtensionRegistry registry) { }
  }
}
namespace PelvaVio.Client.Communications.Proto {
  public sealed partial class ContentLocation : pb::GeneratedMessage<ContentLocation, ContentLocation.Builder> {
    private ContentLocation() { }
    private static readonly ContentLocation defaultInstance = new ContentLocation().MakeReadOnly();
    /// <summary>
    /// The names are sorted by ordinal order for the binary search in MergeFrom. Each entry lines
    /// up with the tag at the same index in the next array, so "is_inbox" sits second and pairs
    /// with tag 32.
    /// </summary>
    private static readonly string[] _contentLocationFieldNames = new string[] { "id", "is_inbox", "name", "parent_id" };
    /// <summary>
    /// Each tag is the field number times 8 plus the wire type. So id is 1*8+2 = 10
    /// (length-delimited string), name 2*8+2 = 18, parent_id 3*8+2 = 26, and is_inbox 4*8+0 = 32
    /// (varint).
    /// </summary>
    private static readonly uint[] _contentLocationFieldTags = new uint[] { 10, 32, 18, 26 };
    public static ContentLocation DefaultInstance { get { return defaultInstance; } }
    public override ContentLocation DefaultInstanceForType { get { return DefaultInstance; } }
    protected override ContentLocation ThisMessage { get { return this; } }
    public static pbd::MessageDescriptor Descriptor { get { return global::PelvaVio.Client.Communications.Proto.Generated.LocationInfo.internal__static_PelvaVio_Client_ProtoBuffers_ContentLocation__Descriptor; } }
    protected override pb::FieldAccess.FieldAccessorTable<ContentLocation, ContentLocation.Builder> InternalFieldAccessors { get { return global::PelvaVio.Client.Communications.Proto.Generated.LocationInfo.internal__static_PelvaVio_Client_ProtoBuffers_ContentLocation__FieldAccessorTable; } }
    public const int IdFieldNumber = 1;
    /// <summary>
    /// Each field pairs a has-flag with its value, and the flag decides whether the field is
    /// written. An Id set to "" is still sent, while an unset Id, which also reads as "", is not.
    /// </summary>
    private bool hasId;
    private string id_ = "";
    public bool HasId { get { return hasId; } }
    public string Id { get { return id_; } }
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
    public const int IsInboxFieldNumber = 4;
    private bool hasIsInbox;
    private bool isInbox_ = false;
    public bool HasIsInbox { get { return hasIsInbox; } }
    public bool IsInbox { get { return isInbox_; } }
    /// <summary>
    /// No field is required, so any combination of set and unset fields counts as initialized.
    /// </summary>
    public override bool IsInitialized { get {
      return true; } }
    public override void WriteTo(pb::ICodedOutputStream output) {
      int size = SerializedSize;
      string[] field_names = _contentLocationFieldNames;
      // The field_names indexes follow the sorted name table, not the field numbers. Name is at
      // index 2, ParentId at 3 and IsInbox at 1.
      if (hasId) { output.WriteString(1, field_names[0], Id); }
      if (hasName) { output.WriteString(2, field_names[2], Name); }
      if (hasParentId) { output.WriteString(3, field_names[3], ParentId); }
      // Fields are written in field-number order, followed by any preserved unknown fields.
      if (hasIsInbox) { output.WriteBool(4, field_names[1], IsInbox); }
      UnknownFields.WriteTo(output);
    }
    /// <summary>
    /// -1 means "not computed yet", since any real size is zero or more.
    /// </summary>
    private int memoizedSerializedSize = -1;
    public override int SerializedSize { get {
      int size = memoizedSerializedSize;
      if (size != -1) return size;
      size = 0;
      // For example, an Id of "abc" costs 1 tag byte, 1 length byte and 3 bytes of UTF-8, 5 in
      // all. A set IsInbox, true or false, adds 2 bytes: the tag plus a one-byte varint.
      if (hasId) { size += pb::CodedOutputStream.ComputeStringSize(1, Id); }
      if (hasName) { size += pb::CodedOutputStream.ComputeStringSize(2, Name); }
      if (hasParentId) { size += pb::CodedOutputStream.ComputeStringSize(3, ParentId); }
      if (hasIsInbox) { size += pb::CodedOutputStream.ComputeBoolSize(4, IsInbox); }
      size += UnknownFields.SerializedSize;
      // The cached size is never reset, so it depends on the message staying unchanged after the
      // first read. The builder's read-only flag makes later edits go to a copy.
      memoizedSerializedSize = size;
      return size; } }
    /// <summary>
    /// Each ParseFrom overload merges the input into a fresh builder and finishes with BuildParsed.
    /// Because IsInitialized is always true, missing fields never make parsing fail.
    /// </summary>
    public static ContentLocation ParseFrom(pb::ByteString data) { return ((Builder) CreateBuilder().MergeFrom(data)).BuildParsed(); }
    public static ContentLocation ParseFrom(pb::ByteString data, pb::ExtensionRegistry extensionRegistry) { return ((Builder) CreateBuilder().MergeFrom(data, extensionRegistry)).BuildParsed(); }
    public static ContentLocation ParseFrom(byte[] data) { return ((Builder) CreateBuilder().MergeFrom(data)).BuildParsed(); }
    public static ContentLocation ParseFrom(byte[] data, pb::ExtensionRegistry extensionRegistry) { return ((Builder) CreateBuilder().MergeFrom(data, extensionRegistry)).BuildParsed(); }
    public static ContentLocation ParseFrom(global::System.IO.Stream input) { return ((Builder) CreateBuilder().MergeFrom(input)).BuildParsed(); }
    public static ContentLocation ParseFrom(global::System.IO.Stream input, pb::ExtensionRegistry extensionRegistry) { return ((Builder) CreateBuilder().MergeFrom(input, extensionRegistry)).BuildParsed(); }
    public static ContentLocation ParseFrom(pb::ICodedInputStream input) { return ((Builder) CreateBuilder().MergeFrom(input)).BuildParsed(); }
    public static ContentLocation ParseFrom(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) { return ((Builder) CreateBuilder().MergeFrom(input, extensionRegistry)).BuildParsed(); }
    /// <summary>
    /// Reads a varint length prefix before the message, so consecutive messages can be read from
    /// one stream.
    /// </summary>
    public static ContentLocation ParseDelimitedFrom(global::System.IO.Stream input) { return CreateBuilder().MergeDelimitedFrom(input).BuildParsed(); }
    public static ContentLocation ParseDelimitedFrom(global::System.IO.Stream input, pb::ExtensionRegistry extensionRegistry) { return CreateBuilder().MergeDelimitedFrom(input, extensionRegistry).BuildParsed(); }
    /// <summary>
    /// All fields are strings or bools, so there is nothing nested to freeze and the same instance
    /// is returned.
    /// </summary>
    private ContentLocation MakeReadOnly() {
      return this; }
    public static Builder CreateBuilder() { return new Builder(); }
    public override Builder ToBuilder() { return CreateBuilder(this); }
    public override Builder CreateBuilderForType() { return new Builder(); }
    public static Builder CreateBuilder(ContentLocation prototype) { return new Builder(prototype); }
    public sealed partial class Builder : pb::GeneratedBuilder<ContentLocation, Builder> {
      protected override Builder ThisBuilder { get { return this; } }
      /// <summary>
      /// A new builder shares DefaultInstance in read-only mode. Setters call PrepareBuilder, which
      /// swaps in a private copy before the first write.
      /// </summary>
      public Builder() { result = DefaultInstance; resultIsReadOnly = true; }
      internal Builder(ContentLocation cloneFrom) { result = cloneFrom; resultIsReadOnly = true; }
      private bool resultIsReadOnly;
      private ContentLocation result;
      private ContentLocation PrepareBuilder() {
        // The flag is cleared before MergeFrom(original) because MergeFrom calls PrepareBuilder
        // again. For example, CreateBuilder(prototype).SetId("a") copies prototype's set fields
        // into a new instance and then sets Id, leaving prototype untouched.
        if (resultIsReadOnly) { ContentLocation original = result; result = new ContentLocation(); resultIsReadOnly = false; MergeFrom(original); }
        return result; }
      public override bool IsInitialized { get { return result.IsInitialized; } }
      protected override ContentLocation MessageBeingBuilt { get { return PrepareBuilder(); } }
      public override Builder Clear() { result = DefaultInstance; resultIsReadOnly = true; return this; }
      /// <summary>
      /// A read-only result is shared with the clone. A mutable one is copied through MergeFrom, so
      /// the two builders never edit the same instance.
      /// </summary>
      public override Builder Clone() { if (resultIsReadOnly) { return new Builder(result); } else { return new Builder().MergeFrom(result); } }
      public override pbd::MessageDescriptor DescriptorForType { get { return global::PelvaVio.Client.Communications.Proto.ContentLocation.Descriptor; } }
      public override ContentLocation DefaultInstanceForType { get { return global::PelvaVio.Client.Communications.Proto.ContentLocation.DefaultInstance; } }
      /// <summary>
      /// Marks result read-only once it is handed out, so a later setter copies first and the
      /// returned message cannot change afterward.
      /// </summary>
      public override ContentLocation BuildPartial() { if (resultIsReadOnly) { return result; } resultIsReadOnly = true; return result.MakeReadOnly(); }
      /// <summary>
      /// A message of another type falls back to the base merge, which goes through descriptors.
      /// </summary>
      public override Builder MergeFrom(pb::IMessage other) { if (other is ContentLocation) { return MergeFrom((ContentLocation) other); } else { base.MergeFrom(other); return this; } }
      public override Builder MergeFrom(ContentLocation other) {
        // Merging the default instance adds nothing, so this returns early without forcing a copy.
        if (other == global::PelvaVio.Client.Communications.Proto.ContentLocation.DefaultInstance) return this;
        PrepareBuilder();
        // Only fields set on other overwrite this builder's values. Fields unset on other keep
        // what this builder already holds.
        if (other.HasId) { Id = other.Id; }
        if (other.HasName) { Name = other.Name; }
        if (other.HasParentId) { ParentId = other.ParentId; }
        if (other.HasIsInbox) { IsInbox = other.IsInbox; }
        this.MergeUnknownFields(other.UnknownFields);
        return this; }
      public override Builder MergeFrom(pb::ICodedInputStream input) { return MergeFrom(input, pb::ExtensionRegistry.Empty); }
      /// <summary>
      /// Reads tags until ReadTag returns false. Unknown fields go into a builder seeded with the
      /// current UnknownFields, so earlier ones survive, and it is stored back at the end.
      /// </summary>
      public override Builder MergeFrom(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
        PrepareBuilder();
        pb::UnknownFieldSet.Builder unknownFields = null;
        uint tag;
        string field_name;
        while (input.ReadTag(out tag, out field_name)) {
          if(tag == 0 && field_name != null) {
            // For example, the name "parent_id" is found at index 3 and mapped to tag 26, which
            // case 26 below then handles. An unmatched name is parsed as unknown, and the loop
            // moves on.
            int field_ordinal = global::System.Array.BinarySearch(_contentLocationFieldNames, field_name, global::System.StringComparer.Ordinal);
            if(field_ordinal >= 0) tag = _contentLocationFieldTags[field_ordinal];
            else {
              if (unknownFields == null) { unknownFields = pb::UnknownFieldSet.CreateBuilder(this.UnknownFields); }
              ParseUnknownField(input, unknownFields, extensionRegistry, tag, field_name);
              continue;
            }
          }
          switch (tag) {
            // A zero tag with no name is not a valid field, so parsing stops with an exception.
            case 0: { throw pb::InvalidProtocolBufferException.InvalidTag(); }
            default: {
              // An end-group tag ends this message when it was read as a group. Unknown fields
              // collected so far are saved first.
              if (pb::WireFormat.IsEndGroupTag(tag)) { if (unknownFields != null) { this.UnknownFields = unknownFields.Build(); } return this; }
              if (unknownFields == null) { unknownFields = pb::UnknownFieldSet.CreateBuilder(this.UnknownFields); }
              ParseUnknownField(input, unknownFields, extensionRegistry, tag, field_name);
              break; }
            // Reads directly into result's fields. This is allowed because PrepareBuilder at the
            // top made result a private mutable copy. A repeated field overwrites the earlier
            // value, so the last one read wins.
            case 10: { result.hasId = input.ReadString(ref result.id_); break; }
            case 18: { result.hasName = input.ReadString(ref result.name_); break; }
            case 26: { result.hasParentId = input.ReadString(ref result.parentId_); break; }
            case 32: { result.hasIsInbox = input.ReadBool(ref result.isInbox_); break; }
          }
        }
        if (unknownFields != null) { this.UnknownFields = unknownFields.Build(); }
        return this; }
      public bool HasId { get { return result.hasId; } }
      public string Id { get { return result.Id; } set { SetId(value); } }
      /// <summary>
      /// ThrowIfNull rejects a null value before any copy is made. Setting the flag means that even
      /// "" is serialized.
      /// </summary>
      public Builder SetId(string value) { pb::ThrowHelper.ThrowIfNull(value, "value"); PrepareBuilder(); result.hasId = true; result.id_ = value; return this; }
      /// <summary>
      /// Restores "" and clears the flag, so HasId becomes false and WriteTo omits the field.
      /// </summary>
      public Builder ClearId() { PrepareBuilder(); result.hasId = false; result.id_ = ""; return this; }
      public bool HasName { get { return result.hasName; } }
      public string Name { get { return result.Name; } set { SetName(value); } }
      public Builder SetName(string value) { pb::ThrowHelper.ThrowIfNull(value, "value"); PrepareBuilder(); result.hasName = true; result.name_ = value; return this; }
      public Builder ClearName() { PrepareBuilder(); result.hasName = false; result.name_ = ""; return this; }
      public bool HasParentId { get { return result.hasParentId; } }
      public string ParentId { get { return result.ParentId; } set { SetParentId(value); } }
      public Builder SetParentId(string value) { pb::ThrowHelper.ThrowIfNull(value, "value"); PrepareBuilder(); result.hasParentId = true; result.parentId_ = value; return this; }
      public Builder ClearParentId() { PrepareBuilder(); result.hasParentId = false; result.parentId_ = ""; return this; }
      public bool HasIsInbox { get { return result.hasIsInbox; } }
      public bool IsInbox { get { return result.IsInbox; } set { SetIsInbox(value); } }
      /// <summary>
      /// A bool cannot be null, so there is no null check. Setting false still marks the field
      /// present and writes it.
      /// </summary>
      public Builder SetIsInbox(bool value) { PrepareBuilder(); result.hasIsInbox = true; result.isInbox_ = value; return this; }
      public Builder ClearIsInbox() { PrepareBuilder(); result.hasIsInbox = false; result.isInbox_ = false; return this; }
    }
    /// <summary>
    /// Reads LocationInfo.Descriptor only so that LocationInfo's static constructor runs first,
    /// filling the descriptor and accessor table this class reads.
    /// </summary>
    static ContentLocation() { object.ReferenceEquals(global::PelvaVio.Client.Communications.Proto.Generated.LocationInfo.Descriptor, null); }
  }
}
#pragma warning restore 1591, 0612, 3021
