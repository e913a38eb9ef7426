// Rebuilt for this project in the generated style of ProtoGen 2.4.1 (protobuf-csharp-port): the messages of AppContext.proto, whose holder is AppContext.cs.
#pragma warning disable 1591, 0612, 3021
using pb = global::Google.ProtocolBuffers;
using pbc = global::Google.ProtocolBuffers.Collections;
using pbd = global::Google.ProtocolBuffers.Descriptors;
using scg = global::System.Collections.Generic;
namespace PelvaVio.Client.Communications.Proto {
  public sealed partial class CreateAppContextRequest : pb::GeneratedMessage<CreateAppContextRequest, CreateAppContextRequest.Builder> {
    private CreateAppContextRequest() { }
    /// <summary>
    /// The shared empty message: every flag false and every string empty. New builders start from
    /// it, and each MergeFrom skips it by reference.
    /// </summary>
    private static readonly CreateAppContextRequest defaultInstance = new CreateAppContextRequest().MakeReadOnly();
    /// <summary>
    /// Kept in ordinal order because the parser binary-searches this array; the tags array is
    /// parallel, entry i being the tag of name i.
    /// </summary>
    private static readonly string[] _createAppContextRequestFieldNames = new string[] { "application_type", "lookup_id", "name", "parent_id" };
    /// <summary>
    /// Each tag is the field number shifted left by three with wire type 2 (length-delimited) in
    /// the low bits: application_type, field 2, gives 2*8+2=18 and parent_id, field 6, gives 50.
    /// Fields 1 and 5 have no entry, so their tags go to the unknown fields.
    /// </summary>
    private static readonly uint[] _createAppContextRequestFieldTags = new uint[] { 18, 26, 34, 50 };
    public static CreateAppContextRequest DefaultInstance { get { return defaultInstance; } }
    public override CreateAppContextRequest DefaultInstanceForType { get { return DefaultInstance; } }
    protected override CreateAppContextRequest ThisMessage { get { return this; } }
    public static pbd::MessageDescriptor Descriptor { get { return global::PelvaVio.Client.Communications.Proto.Generated.AppContext.internal__static_PelvaVio_Client_ProtoBuffers_CreateAppContextRequest__Descriptor; } }
    protected override pb::FieldAccess.FieldAccessorTable<CreateAppContextRequest, CreateAppContextRequest.Builder> InternalFieldAccessors { get { return global::PelvaVio.Client.Communications.Proto.Generated.AppContext.internal__static_PelvaVio_Client_ProtoBuffers_CreateAppContextRequest__FieldAccessorTable; } }
    public const int ApplicationTypeFieldNumber = 2;
    /// <summary>
    /// Every field pairs a has-flag with a value defaulting to "", so getters never return null and
    /// only the flag decides whether the field is written.
    /// </summary>
    private bool hasApplicationType;
    private string applicationType_ = "";
    public bool HasApplicationType { get { return hasApplicationType; } }
    public string ApplicationType { get { return applicationType_; } }
    public const int LookupIdFieldNumber = 3;
    private bool hasLookupId;
    private string lookupId_ = "";
    public bool HasLookupId { get { return hasLookupId; } }
    public string LookupId { get { return lookupId_; } }
    public const int NameFieldNumber = 4;
    private bool hasName;
    private string name_ = "";
    public bool HasName { get { return hasName; } }
    public string Name { get { return name_; } }
    public const int ParentIdFieldNumber = 6;
    private bool hasParentId;
    private string parentId_ = "";
    public bool HasParentId { get { return hasParentId; } }
    public string ParentId { get { return parentId_; } }
    /// <summary>
    /// Only optional string fields, so every message counts as initialized.
    /// </summary>
    public override bool IsInitialized { get {
      return true; } }
    public override void WriteTo(pb::ICodedOutputStream output) {
      // Reading SerializedSize first fills memoizedSerializedSize before any bytes are written.
      int size = SerializedSize;
      string[] field_names = _createAppContextRequestFieldNames;
      // Fields go out in field-number order and only when flagged; a field set to "" is still
      // written as a tag and a zero length, two bytes, while an unset one is left out.
      if (hasApplicationType) { output.WriteString(2, field_names[0], ApplicationType); }
      if (hasLookupId) { output.WriteString(3, field_names[1], LookupId); }
      if (hasName) { output.WriteString(4, field_names[2], Name); }
      if (hasParentId) { output.WriteString(6, field_names[3], ParentId); }
      // Unknown fields kept from parsing are written after the known ones, so a parse and write
      // keeps fields this type does not declare.
      UnknownFields.WriteTo(output);
    }
    /// <summary>
    /// -1 marks the size as not yet computed. Caching is sound because a message stops changing
    /// once a builder hands it out: later builder changes copy it first.
    /// </summary>
    private int memoizedSerializedSize = -1;
    public override int SerializedSize { get {
      int size = memoizedSerializedSize;
      if (size != -1) return size;
      size = 0;
      // Each string costs its tag, a varint length and its UTF-8 bytes: LookupId "ab12" adds
      // 1+1+4=6.
      if (hasApplicationType) { size += pb::CodedOutputStream.ComputeStringSize(2, ApplicationType); }
      if (hasLookupId) { size += pb::CodedOutputStream.ComputeStringSize(3, LookupId); }
      if (hasName) { size += pb::CodedOutputStream.ComputeStringSize(4, Name); }
      if (hasParentId) { size += pb::CodedOutputStream.ComputeStringSize(6, ParentId); }
      size += UnknownFields.SerializedSize;
      memoizedSerializedSize = size;
      return size; } }
    /// <summary>
    /// Every ParseFrom merges the input into a fresh builder and finishes with BuildParsed; the
    /// overloads differ only in input form and in the extension registry.
    /// </summary>
    public static CreateAppContextRequest ParseFrom(pb::ByteString data) { return ((Builder) CreateBuilder().MergeFrom(data)).BuildParsed(); }
    public static CreateAppContextRequest ParseFrom(pb::ByteString data, pb::ExtensionRegistry extensionRegistry) { return ((Builder) CreateBuilder().MergeFrom(data, extensionRegistry)).BuildParsed(); }
    public static CreateAppContextRequest ParseFrom(byte[] data) { return ((Builder) CreateBuilder().MergeFrom(data)).BuildParsed(); }
    public static CreateAppContextRequest ParseFrom(byte[] data, pb::ExtensionRegistry extensionRegistry) { return ((Builder) CreateBuilder().MergeFrom(data, extensionRegistry)).BuildParsed(); }
    public static CreateAppContextRequest ParseFrom(global::System.IO.Stream input) { return ((Builder) CreateBuilder().MergeFrom(input)).BuildParsed(); }
    public static CreateAppContextRequest ParseFrom(global::System.IO.Stream input, pb::ExtensionRegistry extensionRegistry) { return ((Builder) CreateBuilder().MergeFrom(input, extensionRegistry)).BuildParsed(); }
    public static CreateAppContextRequest ParseFrom(pb::ICodedInputStream input) { return ((Builder) CreateBuilder().MergeFrom(input)).BuildParsed(); }
    public static CreateAppContextRequest ParseFrom(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) { return ((Builder) CreateBuilder().MergeFrom(input, extensionRegistry)).BuildParsed(); }
    /// <summary>
    /// The delimited forms read a varint length first and stop after that many bytes, so several
    /// messages can follow each other on one stream.
    /// </summary>
    public static CreateAppContextRequest ParseDelimitedFrom(global::System.IO.Stream input) { return CreateBuilder().MergeDelimitedFrom(input).BuildParsed(); }
    public static CreateAppContextRequest ParseDelimitedFrom(global::System.IO.Stream input, pb::ExtensionRegistry extensionRegistry) { return CreateBuilder().MergeDelimitedFrom(input, extensionRegistry).BuildParsed(); }
    /// <summary>
    /// Nothing to freeze here, since every field is a string; the builder's resultIsReadOnly flag
    /// alone keeps a handed-out message unchanged.
    /// </summary>
    private CreateAppContextRequest MakeReadOnly() {
      return this; }
    public static Builder CreateBuilder() { return new Builder(); }
    public override Builder ToBuilder() { return CreateBuilder(this); }
    public override Builder CreateBuilderForType() { return new Builder(); }
    public static Builder CreateBuilder(CreateAppContextRequest prototype) { return new Builder(prototype); }
    public sealed partial class Builder : pb::GeneratedBuilder<CreateAppContextRequest, Builder> {
      protected override Builder ThisBuilder { get { return this; } }
      /// <summary>
      /// A new builder shares DefaultInstance without copying; the first change makes its own
      /// message through PrepareBuilder.
      /// </summary>
      public Builder() { result = DefaultInstance; resultIsReadOnly = true; }
      internal Builder(CreateAppContextRequest cloneFrom) { result = cloneFrom; resultIsReadOnly = true; }
      private bool resultIsReadOnly;
      private CreateAppContextRequest result;
      private CreateAppContextRequest PrepareBuilder() {
        // Copy on write: while result is shared (the default, a prototype passed to CreateBuilder
        // or a message already returned by BuildPartial) a fresh message is made and the old one
        // merged in. The flag is cleared before MergeFrom(original), so that merge's own
        // PrepareBuilder call returns at once instead of copying again.
        if (resultIsReadOnly) { CreateAppContextRequest original = result; result = new CreateAppContextRequest(); resultIsReadOnly = false; MergeFrom(original); }
        return result; }
      public override bool IsInitialized { get { return result.IsInitialized; } }
      protected override CreateAppContextRequest MessageBeingBuilt { get { return PrepareBuilder(); } }
      /// <summary>
      /// Goes back to the shared default without allocating; messages built earlier stay as they
      /// were.
      /// </summary>
      public override Builder Clear() { result = DefaultInstance; resultIsReadOnly = true; return this; }
      /// <summary>
      /// A read-only builder is cloned by sharing its message, since the next change on either
      /// copies it; a writable one is copied field by field.
      /// </summary>
      public override Builder Clone() { if (resultIsReadOnly) { return new Builder(result); } else { return new Builder().MergeFrom(result); } }
      public override pbd::MessageDescriptor DescriptorForType { get { return global::PelvaVio.Client.Communications.Proto.CreateAppContextRequest.Descriptor; } }
      public override CreateAppContextRequest DefaultInstanceForType { get { return global::PelvaVio.Client.Communications.Proto.CreateAppContextRequest.DefaultInstance; } }
      /// <summary>
      /// Does not check IsInitialized. Afterwards the builder is read-only again, so its next
      /// setter copies and the returned message never changes.
      /// </summary>
      public override CreateAppContextRequest BuildPartial() { if (resultIsReadOnly) { return result; } resultIsReadOnly = true; return result.MakeReadOnly(); }
      /// <summary>
      /// A message of another type goes to the base class's descriptor-driven merge.
      /// </summary>
      public override Builder MergeFrom(pb::IMessage other) { if (other is CreateAppContextRequest) { return MergeFrom((CreateAppContextRequest) other); } else { base.MergeFrom(other); return this; } }
      public override Builder MergeFrom(CreateAppContextRequest other) {
        // Only the shared default is skipped, by reference; a different empty message goes through
        // and sets nothing.
        if (other == global::PelvaVio.Client.Communications.Proto.CreateAppContextRequest.DefaultInstance) return this;
        PrepareBuilder();
        // Only fields set in other overwrite: a builder with Name "a" merged with a message
        // holding only LookupId "x" ends with both.
        if (other.HasApplicationType) { ApplicationType = other.ApplicationType; }
        if (other.HasLookupId) { LookupId = other.LookupId; }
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
        // Reads tag after tag until ReadTag reports the end of the input.
        while (input.ReadTag(out tag, out field_name)) {
          // Tag 0 with a name comes from inputs that identify fields by name; the name is looked
          // up in the sorted array and its tag taken, so "name" at index 2 becomes 34.
          if(tag == 0 && field_name != null) {
            int field_ordinal = global::System.Array.BinarySearch(_createAppContextRequestFieldNames, field_name, global::System.StringComparer.Ordinal);
            if(field_ordinal >= 0) tag = _createAppContextRequestFieldTags[field_ordinal];
            else {
              // The unknown-field set is made once, on first need, from the fields already held,
              // so earlier unknown fields are kept.
              if (unknownFields == null) { unknownFields = pb::UnknownFieldSet.CreateBuilder(this.UnknownFields); }
              ParseUnknownField(input, unknownFields, extensionRegistry, tag, field_name);
              continue;
            }
          }
          switch (tag) {
            // Tag 0 without a name is not valid wire data and throws.
            case 0: { throw pb::InvalidProtocolBufferException.InvalidTag(); }
            default: {
              // An end-group tag ends this message when it is read as a group; unknown fields
              // gathered so far are stored before returning.
              if (pb::WireFormat.IsEndGroupTag(tag)) { if (unknownFields != null) { this.UnknownFields = unknownFields.Build(); } return this; }
              if (unknownFields == null) { unknownFields = pb::UnknownFieldSet.CreateBuilder(this.UnknownFields); }
              ParseUnknownField(input, unknownFields, extensionRegistry, tag, field_name);
              break; }
            // ReadString writes the value through ref and returns whether it read one, which
            // becomes the has-flag; a field met twice keeps the last value.
            case 18: { result.hasApplicationType = input.ReadString(ref result.applicationType_); break; }
            case 26: { result.hasLookupId = input.ReadString(ref result.lookupId_); break; }
            case 34: { result.hasName = input.ReadString(ref result.name_); break; }
            case 50: { result.hasParentId = input.ReadString(ref result.parentId_); break; }
          }
        }
        // Unknown fields are stored once, after the whole input.
        if (unknownFields != null) { this.UnknownFields = unknownFields.Build(); }
        return this; }
      public bool HasApplicationType { get { return result.hasApplicationType; } }
      public string ApplicationType { get { return result.ApplicationType; } set { SetApplicationType(value); } }
      /// <summary>
      /// Null is refused; PrepareBuilder runs before the write, so a shared message is never
      /// changed.
      /// </summary>
      public Builder SetApplicationType(string value) { pb::ThrowHelper.ThrowIfNull(value, "value"); PrepareBuilder(); result.hasApplicationType = true; result.applicationType_ = value; return this; }
      /// <summary>
      /// An unset field reads "" just like one set to "", so only HasApplicationType tells them
      /// apart.
      /// </summary>
      public Builder ClearApplicationType() { PrepareBuilder(); result.hasApplicationType = false; result.applicationType_ = ""; return this; }
      public bool HasLookupId { get { return result.hasLookupId; } }
      public string LookupId { get { return result.LookupId; } set { SetLookupId(value); } }
      public Builder SetLookupId(string value) { pb::ThrowHelper.ThrowIfNull(value, "value"); PrepareBuilder(); result.hasLookupId = true; result.lookupId_ = value; return this; }
      public Builder ClearLookupId() { PrepareBuilder(); result.hasLookupId = false; result.lookupId_ = ""; return this; }
      public bool HasName { get { return result.hasName; } }
      public string Name { get { return result.Name; } set { SetName(value); } }
      public Builder SetName(string value) { pb::ThrowHelper.ThrowIfNull(value, "value"); PrepareBuilder(); result.hasName = true; result.name_ = value; return this; }
      public Builder ClearName() { PrepareBuilder(); result.hasName = false; result.name_ = ""; return this; }
      public bool HasParentId { get { return result.hasParentId; } }
      public string ParentId { get { return result.ParentId; } set { SetParentId(value); } }
      public Builder SetParentId(string value) { pb::ThrowHelper.ThrowIfNull(value, "value"); PrepareBuilder(); result.hasParentId = true; result.parentId_ = value; return this; }
      public Builder ClearParentId() { PrepareBuilder(); result.hasParentId = false; result.parentId_ = ""; return this; }
    }
    /// <summary>
    /// Reading AppContext.Descriptor, with the result thrown away, makes AppContext's static
    /// initialization run before this type's descriptor and accessor tables are used.
    /// </summary>
    static CreateAppContextRequest() { object.ReferenceEquals(global::PelvaVio.Client.Communications.Proto.Generated.AppContext.Descriptor, null); }
  }
  public sealed partial class AppContextRequest : pb::GeneratedMessage<AppContextRequest, AppContextRequest.Builder> {
    private AppContextRequest() { }
    private static readonly AppContextRequest defaultInstance = new AppContextRequest().MakeReadOnly();
    /// <summary>
    /// Here application_type is field 1 with tag 10 and lookup_id field 2 with tag 18, while
    /// CreateAppContextRequest uses 18 for application_type: the same tag means a different field
    /// in each message, so bytes parse only as the type they were written as.
    /// </summary>
    private static readonly string[] _appContextRequestFieldNames = new string[] { "application_type", "lookup_id" };
    private static readonly uint[] _appContextRequestFieldTags = new uint[] { 10, 18 };
    public static AppContextRequest DefaultInstance { get { return defaultInstance; } }
    public override AppContextRequest DefaultInstanceForType { get { return DefaultInstance; } }
    protected override AppContextRequest ThisMessage { get { return this; } }
    public static pbd::MessageDescriptor Descriptor { get { return global::PelvaVio.Client.Communications.Proto.Generated.AppContext.internal__static_PelvaVio_Client_ProtoBuffers_AppContextRequest__Descriptor; } }
    protected override pb::FieldAccess.FieldAccessorTable<AppContextRequest, AppContextRequest.Builder> InternalFieldAccessors { get { return global::PelvaVio.Client.Communications.Proto.Generated.AppContext.internal__static_PelvaVio_Client_ProtoBuffers_AppContextRequest__FieldAccessorTable; } }
    public const int ApplicationTypeFieldNumber = 1;
    private bool hasApplicationType;
    private string applicationType_ = "";
    public bool HasApplicationType { get { return hasApplicationType; } }
    public string ApplicationType { get { return applicationType_; } }
    public const int LookupIdFieldNumber = 2;
    private bool hasLookupId;
    private string lookupId_ = "";
    public bool HasLookupId { get { return hasLookupId; } }
    public string LookupId { get { return lookupId_; } }
    public override bool IsInitialized { get {
      return true; } }
    /// <summary>
    /// Writes at most two fields; an empty request, both flags false, writes only its unknown
    /// fields.
    /// </summary>
    public override void WriteTo(pb::ICodedOutputStream output) {
      int size = SerializedSize;
      string[] field_names = _appContextRequestFieldNames;
      if (hasApplicationType) { output.WriteString(1, field_names[0], ApplicationType); }
      if (hasLookupId) { output.WriteString(2, field_names[1], LookupId); }
      UnknownFields.WriteTo(output);
    }
    private int memoizedSerializedSize = -1;
    /// <summary>
    /// Computed once per message, like the other types: one ApplicationType of 5 ASCII characters
    /// and no other field gives 1+1+5=7.
    /// </summary>
    public override int SerializedSize { get {
      int size = memoizedSerializedSize;
      if (size != -1) return size;
      size = 0;
      if (hasApplicationType) { size += pb::CodedOutputStream.ComputeStringSize(1, ApplicationType); }
      if (hasLookupId) { size += pb::CodedOutputStream.ComputeStringSize(2, LookupId); }
      size += UnknownFields.SerializedSize;
      memoizedSerializedSize = size;
      return size; } }
    public static AppContextRequest ParseFrom(pb::ByteString data) { return ((Builder) CreateBuilder().MergeFrom(data)).BuildParsed(); }
    public static AppContextRequest ParseFrom(pb::ByteString data, pb::ExtensionRegistry extensionRegistry) { return ((Builder) CreateBuilder().MergeFrom(data, extensionRegistry)).BuildParsed(); }
    public static AppContextRequest ParseFrom(byte[] data) { return ((Builder) CreateBuilder().MergeFrom(data)).BuildParsed(); }
    public static AppContextRequest ParseFrom(byte[] data, pb::ExtensionRegistry extensionRegistry) { return ((Builder) CreateBuilder().MergeFrom(data, extensionRegistry)).BuildParsed(); }
    public static AppContextRequest ParseFrom(global::System.IO.Stream input) { return ((Builder) CreateBuilder().MergeFrom(input)).BuildParsed(); }
    public static AppContextRequest ParseFrom(global::System.IO.Stream input, pb::ExtensionRegistry extensionRegistry) { return ((Builder) CreateBuilder().MergeFrom(input, extensionRegistry)).BuildParsed(); }
    public static AppContextRequest ParseFrom(pb::ICodedInputStream input) { return ((Builder) CreateBuilder().MergeFrom(input)).BuildParsed(); }
    public static AppContextRequest ParseFrom(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) { return ((Builder) CreateBuilder().MergeFrom(input, extensionRegistry)).BuildParsed(); }
    public static AppContextRequest ParseDelimitedFrom(global::System.IO.Stream input) { return CreateBuilder().MergeDelimitedFrom(input).BuildParsed(); }
    public static AppContextRequest ParseDelimitedFrom(global::System.IO.Stream input, pb::ExtensionRegistry extensionRegistry) { return CreateBuilder().MergeDelimitedFrom(input, extensionRegistry).BuildParsed(); }
    private AppContextRequest MakeReadOnly() {
      return this; }
    public static Builder CreateBuilder() { return new Builder(); }
    public override Builder ToBuilder() { return CreateBuilder(this); }
    public override Builder CreateBuilderForType() { return new Builder(); }
    public static Builder CreateBuilder(AppContextRequest prototype) { return new Builder(prototype); }
    public sealed partial class Builder : pb::GeneratedBuilder<AppContextRequest, Builder> {
      protected override Builder ThisBuilder { get { return this; } }
      public Builder() { result = DefaultInstance; resultIsReadOnly = true; }
      internal Builder(AppContextRequest cloneFrom) { result = cloneFrom; resultIsReadOnly = true; }
      private bool resultIsReadOnly;
      private AppContextRequest result;
      private AppContextRequest PrepareBuilder() {
        // Merging the shared original into the fresh message copies both flags, so a builder made
        // from a prototype starts with exactly the prototype's fields set.
        if (resultIsReadOnly) { AppContextRequest original = result; result = new AppContextRequest(); resultIsReadOnly = false; MergeFrom(original); }
        return result; }
      public override bool IsInitialized { get { return result.IsInitialized; } }
      protected override AppContextRequest MessageBeingBuilt { get { return PrepareBuilder(); } }
      public override Builder Clear() { result = DefaultInstance; resultIsReadOnly = true; return this; }
      public override Builder Clone() { if (resultIsReadOnly) { return new Builder(result); } else { return new Builder().MergeFrom(result); } }
      public override pbd::MessageDescriptor DescriptorForType { get { return global::PelvaVio.Client.Communications.Proto.AppContextRequest.Descriptor; } }
      public override AppContextRequest DefaultInstanceForType { get { return global::PelvaVio.Client.Communications.Proto.AppContextRequest.DefaultInstance; } }
      public override AppContextRequest BuildPartial() { if (resultIsReadOnly) { return result; } resultIsReadOnly = true; return result.MakeReadOnly(); }
      public override Builder MergeFrom(pb::IMessage other) { if (other is AppContextRequest) { return MergeFrom((AppContextRequest) other); } else { base.MergeFrom(other); return this; } }
      public override Builder MergeFrom(AppContextRequest other) {
        // An AppContextRequest built with no field set is a distinct empty message, not
        // DefaultInstance, so it is merged field by field and changes nothing.
        if (other == global::PelvaVio.Client.Communications.Proto.AppContextRequest.DefaultInstance) return this;
        PrepareBuilder();
        if (other.HasApplicationType) { ApplicationType = other.ApplicationType; }
        if (other.HasLookupId) { LookupId = other.LookupId; }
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
            // "application_type" sorts before "lookup_id", matching tags 10 and 18 at the same
            // indexes.
            int field_ordinal = global::System.Array.BinarySearch(_appContextRequestFieldNames, field_name, global::System.StringComparer.Ordinal);
            if(field_ordinal >= 0) tag = _appContextRequestFieldTags[field_ordinal];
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
            // Tag 10 is field 1 with wire type 2; a string sent with any other wire type has a
            // different tag and lands in the unknown fields.
            case 10: { result.hasApplicationType = input.ReadString(ref result.applicationType_); break; }
            case 18: { result.hasLookupId = input.ReadString(ref result.lookupId_); break; }
          }
        }
        if (unknownFields != null) { this.UnknownFields = unknownFields.Build(); }
        return this; }
      public bool HasApplicationType { get { return result.hasApplicationType; } }
      public string ApplicationType { get { return result.ApplicationType; } set { SetApplicationType(value); } }
      public Builder SetApplicationType(string value) { pb::ThrowHelper.ThrowIfNull(value, "value"); PrepareBuilder(); result.hasApplicationType = true; result.applicationType_ = value; return this; }
      public Builder ClearApplicationType() { PrepareBuilder(); result.hasApplicationType = false; result.applicationType_ = ""; return this; }
      public bool HasLookupId { get { return result.hasLookupId; } }
      public string LookupId { get { return result.LookupId; } set { SetLookupId(value); } }
      /// <summary>
      /// Like every setter, it returns the builder, so calls chain before Build.
      /// </summary>
      public Builder SetLookupId(string value) { pb::ThrowHelper.ThrowIfNull(value, "value"); PrepareBuilder(); result.hasLookupId = true; result.lookupId_ = value; return this; }
      public Builder ClearLookupId() { PrepareBuilder(); result.hasLookupId = false; result.lookupId_ = ""; return this; }
    }
    /// <summary>
    /// Same static touch of AppContext.Descriptor as the other messages of this file.
    /// </summary>
    static AppContextRequest() { object.ReferenceEquals(global::PelvaVio.Client.Communications.Proto.Generated.AppContext.Descriptor, null); }
  }
  public sealed partial class AppContextReply : pb::GeneratedMessage<AppContextReply, AppContextReply.Builder> {
    private AppContextReply() { }
    private static readonly AppContextReply defaultInstance = new AppContextReply().MakeReadOnly();
    /// <summary>
    /// Ordinal order puts "Id" first, since upper-case letters sort before lower-case ones, so the
    /// parallel tags are not ascending: 10, 18, 66, 34, 26, 42, 50, 58.
    /// </summary>
    private static readonly string[] _appContextReplyFieldNames = new string[] { "Id", "application_type", "associations", "inbox_location", "lookup_id", "name", "parent_id", "parent_name" };
    private static readonly uint[] _appContextReplyFieldTags = new uint[] { 10, 18, 66, 34, 26, 42, 50, 58 };
    public static AppContextReply DefaultInstance { get { return defaultInstance; } }
    public override AppContextReply DefaultInstanceForType { get { return DefaultInstance; } }
    protected override AppContextReply ThisMessage { get { return this; } }
    public static pbd::MessageDescriptor Descriptor { get { return global::PelvaVio.Client.Communications.Proto.Generated.AppContext.internal__static_PelvaVio_Client_ProtoBuffers_AppContextReply__Descriptor; } }
    protected override pb::FieldAccess.FieldAccessorTable<AppContextReply, AppContextReply.Builder> InternalFieldAccessors { get { return global::PelvaVio.Client.Communications.Proto.Generated.AppContext.internal__static_PelvaVio_Client_ProtoBuffers_AppContextReply__FieldAccessorTable; } }
    public const int IdFieldNumber = 1;
    private bool hasId;
    private string id_ = "";
    public bool HasId { get { return hasId; } }
    public string Id { get { return id_; } }
    public const int ApplicationTypeFieldNumber = 2;
    private bool hasApplicationType;
    private string applicationType_ = "";
    public bool HasApplicationType { get { return hasApplicationType; } }
    public string ApplicationType { get { return applicationType_; } }
    public const int LookupIdFieldNumber = 3;
    private bool hasLookupId;
    private string lookupId_ = "";
    public bool HasLookupId { get { return hasLookupId; } }
    public string LookupId { get { return lookupId_; } }
    public const int InboxLocationFieldNumber = 4;
    private bool hasInboxLocation;
    /// <summary>
    /// Null until set; the getter falls back to ContentLocation.DefaultInstance, so InboxLocation
    /// is never null.
    /// </summary>
    private global::PelvaVio.Client.Communications.Proto.ContentLocation inboxLocation_;
    public bool HasInboxLocation { get { return hasInboxLocation; } }
    public global::PelvaVio.Client.Communications.Proto.ContentLocation InboxLocation { get { return inboxLocation_ ?? global::PelvaVio.Client.Communications.Proto.ContentLocation.DefaultInstance; } }
    public const int NameFieldNumber = 5;
    private bool hasName;
    private string name_ = "";
    public bool HasName { get { return hasName; } }
    public string Name { get { return name_; } }
    public const int ParentIdFieldNumber = 6;
    private bool hasParentId;
    private string parentId_ = "";
    public bool HasParentId { get { return hasParentId; } }
    public string ParentId { get { return parentId_; } }
    public const int ParentNameFieldNumber = 7;
    private bool hasParentName;
    private string parentName_ = "";
    public bool HasParentName { get { return hasParentName; } }
    public string ParentName { get { return parentName_; } }
    public const int AssociationsFieldNumber = 8;
    /// <summary>
    /// A list that can be frozen: it stays writable while the builder fills it and MakeReadOnly
    /// freezes it.
    /// </summary>
    private pbc::PopsicleList<global::PelvaVio.Client.Communications.Proto.ContentAssociation> associations_ = new pbc::PopsicleList<global::PelvaVio.Client.Communications.Proto.ContentAssociation>();
    /// <summary>
    /// Read-only view over the same list, so callers cannot change a built reply's associations.
    /// </summary>
    public scg::IList<global::PelvaVio.Client.Communications.Proto.ContentAssociation> AssociationsList { get { return pbc::Lists.AsReadOnly(associations_); } }
    public int AssociationsCount { get { return associations_.Count; } }
    /// <summary>
    /// An index outside 0 to AssociationsCount-1 throws from the list indexer.
    /// </summary>
    public global::PelvaVio.Client.Communications.Proto.ContentAssociation GetAssociations(int index) { return associations_[index]; }
    public override bool IsInitialized { get {
      // Initialized only when the inbox location, if set, and every association are initialized
      // themselves.
      if (HasInboxLocation) { if (!InboxLocation.IsInitialized) return false; }
      foreach (global::PelvaVio.Client.Communications.Proto.ContentAssociation element in AssociationsList) { if (!element.IsInitialized) return false; }
      return true; } }
    public override void WriteTo(pb::ICodedOutputStream output) {
      int size = SerializedSize;
      string[] field_names = _appContextReplyFieldNames;
      if (hasId) { output.WriteString(1, field_names[0], Id); }
      if (hasApplicationType) { output.WriteString(2, field_names[1], ApplicationType); }
      // field_names is indexed by sorted position, not by field number: LookupId is at 4,
      // InboxLocation at 3 and the associations at 2.
      if (hasLookupId) { output.WriteString(3, field_names[4], LookupId); }
      if (hasInboxLocation) { output.WriteMessage(4, field_names[3], InboxLocation); }
      if (hasName) { output.WriteString(5, field_names[5], Name); }
      if (hasParentId) { output.WriteString(6, field_names[6], ParentId); }
      if (hasParentName) { output.WriteString(7, field_names[7], ParentName); }
      // Written only when there are associations, each element as its own tag-66 entry.
      if (associations_.Count > 0) { output.WriteMessageArray(8, field_names[2], associations_); }
      UnknownFields.WriteTo(output);
    }
    private int memoizedSerializedSize = -1;
    public override int SerializedSize { get {
      int size = memoizedSerializedSize;
      if (size != -1) return size;
      size = 0;
      if (hasId) { size += pb::CodedOutputStream.ComputeStringSize(1, Id); }
      if (hasApplicationType) { size += pb::CodedOutputStream.ComputeStringSize(2, ApplicationType); }
      if (hasLookupId) { size += pb::CodedOutputStream.ComputeStringSize(3, LookupId); }
      // ComputeMessageSize adds the tag and the nested message's varint length prefix to that
      // message's own size.
      if (hasInboxLocation) { size += pb::CodedOutputStream.ComputeMessageSize(4, InboxLocation); }
      if (hasName) { size += pb::CodedOutputStream.ComputeStringSize(5, Name); }
      if (hasParentId) { size += pb::CodedOutputStream.ComputeStringSize(6, ParentId); }
      if (hasParentName) { size += pb::CodedOutputStream.ComputeStringSize(7, ParentName); }
      // One tag and length per element, so three associations add three nested sizes.
      foreach (global::PelvaVio.Client.Communications.Proto.ContentAssociation element in AssociationsList) { size += pb::CodedOutputStream.ComputeMessageSize(8, element); }
      size += UnknownFields.SerializedSize;
      memoizedSerializedSize = size;
      return size; } }
    public static AppContextReply ParseFrom(pb::ByteString data) { return ((Builder) CreateBuilder().MergeFrom(data)).BuildParsed(); }
    public static AppContextReply ParseFrom(pb::ByteString data, pb::ExtensionRegistry extensionRegistry) { return ((Builder) CreateBuilder().MergeFrom(data, extensionRegistry)).BuildParsed(); }
    public static AppContextReply ParseFrom(byte[] data) { return ((Builder) CreateBuilder().MergeFrom(data)).BuildParsed(); }
    public static AppContextReply ParseFrom(byte[] data, pb::ExtensionRegistry extensionRegistry) { return ((Builder) CreateBuilder().MergeFrom(data, extensionRegistry)).BuildParsed(); }
    public static AppContextReply ParseFrom(global::System.IO.Stream input) { return ((Builder) CreateBuilder().MergeFrom(input)).BuildParsed(); }
    public static AppContextReply ParseFrom(global::System.IO.Stream input, pb::ExtensionRegistry extensionRegistry) { return ((Builder) CreateBuilder().MergeFrom(input, extensionRegistry)).BuildParsed(); }
    public static AppContextReply ParseFrom(pb::ICodedInputStream input) { return ((Builder) CreateBuilder().MergeFrom(input)).BuildParsed(); }
    public static AppContextReply ParseFrom(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) { return ((Builder) CreateBuilder().MergeFrom(input, extensionRegistry)).BuildParsed(); }
    public static AppContextReply ParseDelimitedFrom(global::System.IO.Stream input) { return CreateBuilder().MergeDelimitedFrom(input).BuildParsed(); }
    public static AppContextReply ParseDelimitedFrom(global::System.IO.Stream input, pb::ExtensionRegistry extensionRegistry) { return CreateBuilder().MergeDelimitedFrom(input, extensionRegistry).BuildParsed(); }
    private AppContextReply MakeReadOnly() {
      // Freezes the associations list of the message being handed out; the builder reaches a
      // writable list again only after PrepareBuilder has made a new reply.
      associations_.MakeReadOnly();
      return this; }
    public static Builder CreateBuilder() { return new Builder(); }
    public override Builder ToBuilder() { return CreateBuilder(this); }
    public override Builder CreateBuilderForType() { return new Builder(); }
    public static Builder CreateBuilder(AppContextReply prototype) { return new Builder(prototype); }
    public sealed partial class Builder : pb::GeneratedBuilder<AppContextReply, Builder> {
      protected override Builder ThisBuilder { get { return this; } }
      public Builder() { result = DefaultInstance; resultIsReadOnly = true; }
      internal Builder(AppContextReply cloneFrom) { result = cloneFrom; resultIsReadOnly = true; }
      private bool resultIsReadOnly;
      private AppContextReply result;
      private AppContextReply PrepareBuilder() {
        // Copying merges the old reply in, which appends its associations into the new reply's own
        // list; the elements are shared, the list is not.
        if (resultIsReadOnly) { AppContextReply original = result; result = new AppContextReply(); resultIsReadOnly = false; MergeFrom(original); }
        return result; }
      public override bool IsInitialized { get { return result.IsInitialized; } }
      protected override AppContextReply MessageBeingBuilt { get { return PrepareBuilder(); } }
      public override Builder Clear() { result = DefaultInstance; resultIsReadOnly = true; return this; }
      public override Builder Clone() { if (resultIsReadOnly) { return new Builder(result); } else { return new Builder().MergeFrom(result); } }
      public override pbd::MessageDescriptor DescriptorForType { get { return global::PelvaVio.Client.Communications.Proto.AppContextReply.Descriptor; } }
      public override AppContextReply DefaultInstanceForType { get { return global::PelvaVio.Client.Communications.Proto.AppContextReply.DefaultInstance; } }
      public override AppContextReply BuildPartial() { if (resultIsReadOnly) { return result; } resultIsReadOnly = true; return result.MakeReadOnly(); }
      public override Builder MergeFrom(pb::IMessage other) { if (other is AppContextReply) { return MergeFrom((AppContextReply) other); } else { base.MergeFrom(other); return this; } }
      public override Builder MergeFrom(AppContextReply other) {
        // The shared default reply has no fields and no associations, so skipping it changes
        // nothing.
        if (other == global::PelvaVio.Client.Communications.Proto.AppContextReply.DefaultInstance) return this;
        PrepareBuilder();
        if (other.HasId) { Id = other.Id; }
        if (other.HasApplicationType) { ApplicationType = other.ApplicationType; }
        if (other.HasLookupId) { LookupId = other.LookupId; }
        // A set inbox location is merged field by field rather than replaced.
        if (other.HasInboxLocation) { MergeInboxLocation(other.InboxLocation); }
        if (other.HasName) { Name = other.Name; }
        if (other.HasParentId) { ParentId = other.ParentId; }
        if (other.HasParentName) { ParentName = other.ParentName; }
        // Associations are appended, never replaced: a builder holding 2 merged with a reply
        // holding 3 ends with 5.
        if (other.associations_.Count != 0) { result.associations_.Add(other.associations_); }
        this.MergeUnknownFields(other.UnknownFields);
        return this; }
      public override Builder MergeFrom(pb::ICodedInputStream input) { return MergeFrom(input, pb::ExtensionRegistry.Empty); }
      public override Builder MergeFrom(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
        // After PrepareBuilder the loop writes straight into result's private fields, bypassing
        // the setters and their null checks.
        PrepareBuilder();
        pb::UnknownFieldSet.Builder unknownFields = null;
        uint tag;
        string field_name;
        while (input.ReadTag(out tag, out field_name)) {
          if(tag == 0 && field_name != null) {
            int field_ordinal = global::System.Array.BinarySearch(_appContextReplyFieldNames, field_name, global::System.StringComparer.Ordinal);
            if(field_ordinal >= 0) tag = _appContextReplyFieldTags[field_ordinal];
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
            case 18: { result.hasApplicationType = input.ReadString(ref result.applicationType_); break; }
            case 26: { result.hasLookupId = input.ReadString(ref result.lookupId_); break; }
            // The sub-builder starts from the current inbox location when one is set, so a
            // location met twice is merged; BuildPartial skips the initialization check, and the
            // setter sets the flag.
            case 34: { global::PelvaVio.Client.Communications.Proto.ContentLocation.Builder subBuilder = global::PelvaVio.Client.Communications.Proto.ContentLocation.CreateBuilder(); if (result.hasInboxLocation) { subBuilder.MergeFrom(InboxLocation); } input.ReadMessage(subBuilder, extensionRegistry); InboxLocation = subBuilder.BuildPartial(); break; }
            case 42: { result.hasName = input.ReadString(ref result.name_); break; }
            case 50: { result.hasParentId = input.ReadString(ref result.parentId_); break; }
            case 58: { result.hasParentName = input.ReadString(ref result.parentName_); break; }
            // Each occurrence of tag 66 appends its parsed elements, with DefaultInstance as the
            // prototype of each element.
            case 66: { input.ReadMessageArray(tag, field_name, result.associations_, global::PelvaVio.Client.Communications.Proto.ContentAssociation.DefaultInstance, extensionRegistry); break; }
          }
        }
        if (unknownFields != null) { this.UnknownFields = unknownFields.Build(); }
        return this; }
      public bool HasId { get { return result.hasId; } }
      public string Id { get { return result.Id; } set { SetId(value); } }
      public Builder SetId(string value) { pb::ThrowHelper.ThrowIfNull(value, "value"); PrepareBuilder(); result.hasId = true; result.id_ = value; return this; }
      public Builder ClearId() { PrepareBuilder(); result.hasId = false; result.id_ = ""; return this; }
      public bool HasApplicationType { get { return result.hasApplicationType; } }
      public string ApplicationType { get { return result.ApplicationType; } set { SetApplicationType(value); } }
      public Builder SetApplicationType(string value) { pb::ThrowHelper.ThrowIfNull(value, "value"); PrepareBuilder(); result.hasApplicationType = true; result.applicationType_ = value; return this; }
      public Builder ClearApplicationType() { PrepareBuilder(); result.hasApplicationType = false; result.applicationType_ = ""; return this; }
      public bool HasLookupId { get { return result.hasLookupId; } }
      public string LookupId { get { return result.LookupId; } set { SetLookupId(value); } }
      public Builder SetLookupId(string value) { pb::ThrowHelper.ThrowIfNull(value, "value"); PrepareBuilder(); result.hasLookupId = true; result.lookupId_ = value; return this; }
      public Builder ClearLookupId() { PrepareBuilder(); result.hasLookupId = false; result.lookupId_ = ""; return this; }
      public bool HasInboxLocation { get { return result.hasInboxLocation; } }
      public global::PelvaVio.Client.Communications.Proto.ContentLocation InboxLocation { get { return result.InboxLocation; } set { SetInboxLocation(value); } }
      /// <summary>
      /// The message is stored as given and not copied; messages do not change once built, so
      /// sharing it is sound.
      /// </summary>
      public Builder SetInboxLocation(global::PelvaVio.Client.Communications.Proto.ContentLocation value) { pb::ThrowHelper.ThrowIfNull(value, "value"); PrepareBuilder(); result.hasInboxLocation = true; result.inboxLocation_ = value; return this; }
      /// <summary>
      /// The builder is built at this moment; later changes to it do not reach this reply.
      /// </summary>
      public Builder SetInboxLocation(global::PelvaVio.Client.Communications.Proto.ContentLocation.Builder builderForValue) { pb::ThrowHelper.ThrowIfNull(builderForValue, "builderForValue"); PrepareBuilder(); result.hasInboxLocation = true; result.inboxLocation_ = builderForValue.Build(); return this; }
      /// <summary>
      /// Merges only when the current location is set and is not the default; otherwise value is
      /// taken as is. A current location with one field set, merged with a value holding another,
      /// keeps both.
      /// </summary>
      public Builder MergeInboxLocation(global::PelvaVio.Client.Communications.Proto.ContentLocation value) { pb::ThrowHelper.ThrowIfNull(value, "value"); PrepareBuilder(); if (result.hasInboxLocation && result.inboxLocation_ != global::PelvaVio.Client.Communications.Proto.ContentLocation.DefaultInstance) { result.inboxLocation_ = global::PelvaVio.Client.Communications.Proto.ContentLocation.CreateBuilder(result.inboxLocation_).MergeFrom(value).BuildPartial(); } else { result.inboxLocation_ = value; } result.hasInboxLocation = true; return this; }
      /// <summary>
      /// Sets the field to null; the getter then returns ContentLocation.DefaultInstance.
      /// </summary>
      public Builder ClearInboxLocation() { PrepareBuilder(); result.hasInboxLocation = false; result.inboxLocation_ = null; return this; }
      public bool HasName { get { return result.hasName; } }
      public string Name { get { return result.Name; } set { SetName(value); } }
      public Builder SetName(string value) { pb::ThrowHelper.ThrowIfNull(value, "value"); PrepareBuilder(); result.hasName = true; result.name_ = value; return this; }
      public Builder ClearName() { PrepareBuilder(); result.hasName = false; result.name_ = ""; return this; }
      public bool HasParentId { get { return result.hasParentId; } }
      public string ParentId { get { return result.ParentId; } set { SetParentId(value); } }
      public Builder SetParentId(string value) { pb::ThrowHelper.ThrowIfNull(value, "value"); PrepareBuilder(); result.hasParentId = true; result.parentId_ = value; return this; }
      public Builder ClearParentId() { PrepareBuilder(); result.hasParentId = false; result.parentId_ = ""; return this; }
      public bool HasParentName { get { return result.hasParentName; } }
      public string ParentName { get { return result.ParentName; } set { SetParentName(value); } }
      public Builder SetParentName(string value) { pb::ThrowHelper.ThrowIfNull(value, "value"); PrepareBuilder(); result.hasParentName = true; result.parentName_ = value; return this; }
      public Builder ClearParentName() { PrepareBuilder(); result.hasParentName = false; result.parentName_ = ""; return this; }
      /// <summary>
      /// Returns the live list after PrepareBuilder, so changes through it go straight into the
      /// reply being built.
      /// </summary>
      public pbc::IPopsicleList<global::PelvaVio.Client.Communications.Proto.ContentAssociation> AssociationsList { get { return PrepareBuilder().associations_; } }
      /// <summary>
      /// Reading goes to result without PrepareBuilder, so counting or reading never copies.
      /// </summary>
      public int AssociationsCount { get { return result.AssociationsCount; } }
      public global::PelvaVio.Client.Communications.Proto.ContentAssociation GetAssociations(int index) { return result.GetAssociations(index); }
      /// <summary>
      /// Replaces the element at index; an index outside the list throws.
      /// </summary>
      public Builder SetAssociations(int index, global::PelvaVio.Client.Communications.Proto.ContentAssociation value) { pb::ThrowHelper.ThrowIfNull(value, "value"); PrepareBuilder(); result.associations_[index] = value; return this; }
      public Builder AddAssociations(global::PelvaVio.Client.Communications.Proto.ContentAssociation value) { pb::ThrowHelper.ThrowIfNull(value, "value"); PrepareBuilder(); result.associations_.Add(value); return this; }
      public Builder SetAssociations(int index, global::PelvaVio.Client.Communications.Proto.ContentAssociation.Builder builderForValue) { pb::ThrowHelper.ThrowIfNull(builderForValue, "builderForValue"); PrepareBuilder(); result.associations_[index] = builderForValue.Build(); return this; }
      public Builder AddAssociations(global::PelvaVio.Client.Communications.Proto.ContentAssociation.Builder builderForValue) { pb::ThrowHelper.ThrowIfNull(builderForValue, "builderForValue"); PrepareBuilder(); result.associations_.Add(builderForValue.Build()); return this; }
      /// <summary>
      /// Appends all values to the list, after copying a shared reply first.
      /// </summary>
      public Builder AddRangeAssociations(scg::IEnumerable<global::PelvaVio.Client.Communications.Proto.ContentAssociation> values) { PrepareBuilder(); result.associations_.Add(values); return this; }
      /// <summary>
      /// Empties only this builder's own list; replies built earlier keep their associations.
      /// </summary>
      public Builder ClearAssociations() { PrepareBuilder(); result.associations_.Clear(); return this; }
    }
    static AppContextReply() { object.ReferenceEquals(global::PelvaVio.Client.Communications.Proto.Generated.AppContext.Descriptor, null); }
  }
  public sealed partial class ContentAssociation : pb::GeneratedMessage<ContentAssociation, ContentAssociation.Builder> {
    private ContentAssociation() { }
    private static readonly ContentAssociation defaultInstance = new ContentAssociation().MakeReadOnly();
    /// <summary>
    /// Two names in ordinal order with parallel tags: from_type_id is field 1, tag 10, and
    /// to_location field 2, tag 18.
    /// </summary>
    private static readonly string[] _contentAssociationFieldNames = new string[] { "from_type_id", "to_location" };
    private static readonly uint[] _contentAssociationFieldTags = new uint[] { 10, 18 };
    public static ContentAssociation DefaultInstance { get { return defaultInstance; } }
    public override ContentAssociation DefaultInstanceForType { get { return DefaultInstance; } }
    protected override ContentAssociation ThisMessage { get { return this; } }
    public static pbd::MessageDescriptor Descriptor { get { return global::PelvaVio.Client.Communications.Proto.Generated.AppContext.internal__static_PelvaVio_Client_ProtoBuffers_ContentAssociation__Descriptor; } }
    protected override pb::FieldAccess.FieldAccessorTable<ContentAssociation, ContentAssociation.Builder> InternalFieldAccessors { get { return global::PelvaVio.Client.Communications.Proto.Generated.AppContext.internal__static_PelvaVio_Client_ProtoBuffers_ContentAssociation__FieldAccessorTable; } }
    public const int FromTypeIdFieldNumber = 1;
    private bool hasFromTypeId;
    private string fromTypeId_ = "";
    public bool HasFromTypeId { get { return hasFromTypeId; } }
    public string FromTypeId { get { return fromTypeId_; } }
    public const int ToLocationFieldNumber = 2;
    private bool hasToLocation;
    private global::PelvaVio.Client.Communications.Proto.ContentLocation toLocation_;
    public bool HasToLocation { get { return hasToLocation; } }
    /// <summary>
    /// Falls back to ContentLocation.DefaultInstance when unset, so ToLocation is never null.
    /// </summary>
    public global::PelvaVio.Client.Communications.Proto.ContentLocation ToLocation { get { return toLocation_ ?? global::PelvaVio.Client.Communications.Proto.ContentLocation.DefaultInstance; } }
    public override bool IsInitialized { get {
      // Depends only on the nested location, and only when it is set.
      if (HasToLocation) { if (!ToLocation.IsInitialized) return false; }
      return true; } }
    public override void WriteTo(pb::ICodedOutputStream output) {
      int size = SerializedSize;
      string[] field_names = _contentAssociationFieldNames;
      if (hasFromTypeId) { output.WriteString(1, field_names[0], FromTypeId); }
      // The location is written as a nested message with its length first, which SerializedSize
      // has already counted.
      if (hasToLocation) { output.WriteMessage(2, field_names[1], ToLocation); }
      UnknownFields.WriteTo(output);
    }
    private int memoizedSerializedSize = -1;
    public override int SerializedSize { get {
      int size = memoizedSerializedSize;
      if (size != -1) return size;
      size = 0;
      if (hasFromTypeId) { size += pb::CodedOutputStream.ComputeStringSize(1, FromTypeId); }
      // ComputeMessageSize uses the nested location's own memoized size.
      if (hasToLocation) { size += pb::CodedOutputStream.ComputeMessageSize(2, ToLocation); }
      size += UnknownFields.SerializedSize;
      memoizedSerializedSize = size;
      return size; } }
    public static ContentAssociation ParseFrom(pb::ByteString data) { return ((Builder) CreateBuilder().MergeFrom(data)).BuildParsed(); }
    public static ContentAssociation ParseFrom(pb::ByteString data, pb::ExtensionRegistry extensionRegistry) { return ((Builder) CreateBuilder().MergeFrom(data, extensionRegistry)).BuildParsed(); }
    public static ContentAssociation ParseFrom(byte[] data) { return ((Builder) CreateBuilder().MergeFrom(data)).BuildParsed(); }
    public static ContentAssociation ParseFrom(byte[] data, pb::ExtensionRegistry extensionRegistry) { return ((Builder) CreateBuilder().MergeFrom(data, extensionRegistry)).BuildParsed(); }
    public static ContentAssociation ParseFrom(global::System.IO.Stream input) { return ((Builder) CreateBuilder().MergeFrom(input)).BuildParsed(); }
    public static ContentAssociation ParseFrom(global::System.IO.Stream input, pb::ExtensionRegistry extensionRegistry) { return ((Builder) CreateBuilder().MergeFrom(input, extensionRegistry)).BuildParsed(); }
    public static ContentAssociation ParseFrom(pb::ICodedInputStream input) { return ((Builder) CreateBuilder().MergeFrom(input)).BuildParsed(); }
    public static ContentAssociation ParseFrom(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) { return ((Builder) CreateBuilder().MergeFrom(input, extensionRegistry)).BuildParsed(); }
    public static ContentAssociation ParseDelimitedFrom(global::System.IO.Stream input) { return CreateBuilder().MergeDelimitedFrom(input).BuildParsed(); }
    public static ContentAssociation ParseDelimitedFrom(global::System.IO.Stream input, pb::ExtensionRegistry extensionRegistry) { return CreateBuilder().MergeDelimitedFrom(input, extensionRegistry).BuildParsed(); }
    private ContentAssociation MakeReadOnly() {
      return this; }
    public static Builder CreateBuilder() { return new Builder(); }
    public override Builder ToBuilder() { return CreateBuilder(this); }
    public override Builder CreateBuilderForType() { return new Builder(); }
    public static Builder CreateBuilder(ContentAssociation prototype) { return new Builder(prototype); }
    public sealed partial class Builder : pb::GeneratedBuilder<ContentAssociation, Builder> {
      protected override Builder ThisBuilder { get { return this; } }
      public Builder() { result = DefaultInstance; resultIsReadOnly = true; }
      internal Builder(ContentAssociation cloneFrom) { result = cloneFrom; resultIsReadOnly = true; }
      private bool resultIsReadOnly;
      private ContentAssociation result;
      private ContentAssociation PrepareBuilder() {
        // Copying merges the shared original in; when it is the default, that merge returns at
        // once and the fresh message stays empty.
        if (resultIsReadOnly) { ContentAssociation original = result; result = new ContentAssociation(); resultIsReadOnly = false; MergeFrom(original); }
        return result; }
      public override bool IsInitialized { get { return result.IsInitialized; } }
      protected override ContentAssociation MessageBeingBuilt { get { return PrepareBuilder(); } }
      public override Builder Clear() { result = DefaultInstance; resultIsReadOnly = true; return this; }
      public override Builder Clone() { if (resultIsReadOnly) { return new Builder(result); } else { return new Builder().MergeFrom(result); } }
      public override pbd::MessageDescriptor DescriptorForType { get { return global::PelvaVio.Client.Communications.Proto.ContentAssociation.Descriptor; } }
      public override ContentAssociation DefaultInstanceForType { get { return global::PelvaVio.Client.Communications.Proto.ContentAssociation.DefaultInstance; } }
      public override ContentAssociation BuildPartial() { if (resultIsReadOnly) { return result; } resultIsReadOnly = true; return result.MakeReadOnly(); }
      public override Builder MergeFrom(pb::IMessage other) { if (other is ContentAssociation) { return MergeFrom((ContentAssociation) other); } else { base.MergeFrom(other); return this; } }
      public override Builder MergeFrom(ContentAssociation other) {
        if (other == global::PelvaVio.Client.Communications.Proto.ContentAssociation.DefaultInstance) return this;
        PrepareBuilder();
        if (other.HasFromTypeId) { FromTypeId = other.FromTypeId; }
        // A set location is merged into the builder's current one rather than replaced.
        if (other.HasToLocation) { MergeToLocation(other.ToLocation); }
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
            int field_ordinal = global::System.Array.BinarySearch(_contentAssociationFieldNames, field_name, global::System.StringComparer.Ordinal);
            if(field_ordinal >= 0) tag = _contentAssociationFieldTags[field_ordinal];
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
            case 10: { result.hasFromTypeId = input.ReadString(ref result.fromTypeId_); break; }
            // Like the reply's inbox location: a to_location met twice is merged into the one
            // already read, and the setter sets the flag.
            case 18: { global::PelvaVio.Client.Communications.Proto.ContentLocation.Builder subBuilder = global::PelvaVio.Client.Communications.Proto.ContentLocation.CreateBuilder(); if (result.hasToLocation) { subBuilder.MergeFrom(ToLocation); } input.ReadMessage(subBuilder, extensionRegistry); ToLocation = subBuilder.BuildPartial(); break; }
          }
        }
        if (unknownFields != null) { this.UnknownFields = unknownFields.Build(); }
        return this; }
      public bool HasFromTypeId { get { return result.hasFromTypeId; } }
      public string FromTypeId { get { return result.FromTypeId; } set { SetFromTypeId(value); } }
      public Builder SetFromTypeId(string value) { pb::ThrowHelper.ThrowIfNull(value, "value"); PrepareBuilder(); result.hasFromTypeId = true; result.fromTypeId_ = value; return this; }
      public Builder ClearFromTypeId() { PrepareBuilder(); result.hasFromTypeId = false; result.fromTypeId_ = ""; return this; }
      public bool HasToLocation { get { return result.hasToLocation; } }
      public global::PelvaVio.Client.Communications.Proto.ContentLocation ToLocation { get { return result.ToLocation; } set { SetToLocation(value); } }
      public Builder SetToLocation(global::PelvaVio.Client.Communications.Proto.ContentLocation value) { pb::ThrowHelper.ThrowIfNull(value, "value"); PrepareBuilder(); result.hasToLocation = true; result.toLocation_ = value; return this; }
      public Builder SetToLocation(global::PelvaVio.Client.Communications.Proto.ContentLocation.Builder builderForValue) { pb::ThrowHelper.ThrowIfNull(builderForValue, "builderForValue"); PrepareBuilder(); result.hasToLocation = true; result.toLocation_ = builderForValue.Build(); return this; }
      /// <summary>
      /// Merges only into a set location that is not the default; otherwise value becomes the
      /// location as given.
      /// </summary>
      public Builder MergeToLocation(global::PelvaVio.Client.Communications.Proto.ContentLocation value) { pb::ThrowHelper.ThrowIfNull(value, "value"); PrepareBuilder(); if (result.hasToLocation && result.toLocation_ != global::PelvaVio.Client.Communications.Proto.ContentLocation.DefaultInstance) { result.toLocation_ = global::PelvaVio.Client.Communications.Proto.ContentLocation.CreateBuilder(result.toLocation_).MergeFrom(value).BuildPartial(); } else { result.toLocation_ = value; } result.hasToLocation = true; return this; }
      /// <summary>
      /// Sets the field to null and the flag false; the getter returns the default again.
      /// </summary>
      public Builder ClearToLocation() { PrepareBuilder(); result.hasToLocation = false; result.toLocation_ = null; return this; }
    }
    /// <summary>
    /// Reads AppContext.Descriptor so its static setup has run before this type's descriptor is
    /// used.
    /// </summary>
    static ContentAssociation() { object.ReferenceEquals(global::PelvaVio.Client.Communications.Proto.Generated.AppContext.Descriptor, null); }
  }
}
#pragma warning restore 1591, 0612, 3021
