// Rebuilt for this project in the generated style of ProtoGen 2.4.1 (protobuf-csharp-port): holder and messages of CommonTypes.proto (imported by Transfer.proto).
#pragma warning disable 1591, 0612, 3021
using pb = global::Google.ProtocolBuffers;
using pbc = global::Google.ProtocolBuffers.Collections;
using pbd = global::Google.ProtocolBuffers.Descriptors;
using scg = global::System.Collections.Generic;
namespace PelvaVio.Client.Communications.Proto.Generated {
  public static partial class CommonTypes {
    /// <summary>
    /// Filled once by the assigner in the static constructor below and read through
    /// DateTime.Descriptor. DateTime's own static constructor reads CommonTypes.Descriptor, which
    /// makes sure this field is set before anyone uses it.
    /// </summary>
    internal static pbd::MessageDescriptor internal__static_PelvaVio_Client_ProtoBuffers_DateTime__Descriptor;
    /// <summary>
    /// Reflection accessor table for DateTime. It is built with an empty property-name list, which
    /// matches DateTime's empty field tables, so it exposes no field accessors.
    /// </summary>
    internal static pb::FieldAccess.FieldAccessorTable<global::PelvaVio.Client.Communications.Proto.Generated.DateTime, global::PelvaVio.Client.Communications.Proto.Generated.DateTime.Builder> internal__static_PelvaVio_Client_ProtoBuffers_DateTime__FieldAccessorTable;
    public static pbd::FileDescriptor Descriptor { get { return descriptor; } }
    private static pbd::FileDescriptor descriptor;
    /// <summary>
    /// Decodes the embedded serialized file descriptor and passes it to the library. The library
    /// builds the FileDescriptor with no dependencies and then calls the assigner, which fills the
    /// static fields above.
    /// </summary>
    static CommonTypes() {
      byte[] descriptorData = global::System.Convert.FromBase64String("ChFDb21tb25UeXBlcy5wcm90bxIaU1ZhdWx0LkNsaWVudC5Qcm90b0J1ZmZlcnMiCgoIRGF0ZVRpbWU=");
      pbd::FileDescriptor.InternalDescriptorAssigner assigner = delegate(pbd::FileDescriptor root) {
        descriptor = root;
        // Index 0 ties DateTime to the first message type in the descriptor data, so this index
        // must follow the order of the messages inside that data.
        internal__static_PelvaVio_Client_ProtoBuffers_DateTime__Descriptor = Descriptor.MessageTypes[0];
        internal__static_PelvaVio_Client_ProtoBuffers_DateTime__FieldAccessorTable = new pb::FieldAccess.FieldAccessorTable<global::PelvaVio.Client.Communications.Proto.Generated.DateTime, global::PelvaVio.Client.Communications.Proto.Generated.DateTime.Builder>(internal__static_PelvaVio_Client_ProtoBuffers_DateTime__Descriptor, new string[] {  });
        // Returning null tells the library that this file has no extensions to register.
        return null;
      };
      pbd::FileDescriptor.InternalBuildGeneratedFileFrom(descriptorData, new pbd::FileDescriptor[] {  }, assigner);
    }
    public static void RegisterAllExtensions(pb::ExtensionRegistry registry) { }
  }
}
namespace PelvaVio.Client.Communications.Proto.Generated {
  public sealed partial class DateTime : pb::GeneratedMessage<DateTime, DateTime.Builder> {
    private DateTime() { }
    /// <summary>
    /// The shared empty message returned by DefaultInstance and held by new builders. Builders
    /// never write into it, because PrepareBuilder replaces it with a fresh copy before the first
    /// write.
    /// </summary>
    private static readonly DateTime defaultInstance = new DateTime().MakeReadOnly();
    /// <summary>
    /// Tables that map field names to wire tags for the parser. Both are empty, so every incoming
    /// field ends up among the unknown fields.
    /// </summary>
    private static readonly string[] _dateTimeFieldNames = new string[] {  };
    private static readonly uint[] _dateTimeFieldTags = new uint[] {  };
    public static DateTime DefaultInstance { get { return defaultInstance; } }
    public override DateTime DefaultInstanceForType { get { return DefaultInstance; } }
    protected override DateTime ThisMessage { get { return this; } }
    public static pbd::MessageDescriptor Descriptor { get { return global::PelvaVio.Client.Communications.Proto.Generated.CommonTypes.internal__static_PelvaVio_Client_ProtoBuffers_DateTime__Descriptor; } }
    protected override pb::FieldAccess.FieldAccessorTable<DateTime, DateTime.Builder> InternalFieldAccessors { get { return global::PelvaVio.Client.Communications.Proto.Generated.CommonTypes.internal__static_PelvaVio_Client_ProtoBuffers_DateTime__FieldAccessorTable; } }
    /// <summary>
    /// DateTime has no required fields, so this is always true and the initialization check in
    /// BuildParsed never rejects a parsed DateTime.
    /// </summary>
    public override bool IsInitialized { get {
      return true; } }
    public override void WriteTo(pb::ICodedOutputStream output) {
      int size = SerializedSize;
      string[] field_names = _dateTimeFieldNames;
      // With no declared fields, the output is exactly the preserved unknown fields, so a parsed
      // DateTime writes back the fields it was read from.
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
      size += UnknownFields.SerializedSize;
      // The cached size is never reset, so it depends on the instance not changing once it has
      // been handed out. BuildPartial marks the builder read-only, so any later edit goes to a
      // copy.
      memoizedSerializedSize = size;
      return size; } }
    /// <summary>
    /// Each ParseFrom overload merges the input into a fresh builder and finishes with BuildParsed.
    /// The overloads that take extensionRegistry pass it on for parsing unknown fields.
    /// </summary>
    public static DateTime ParseFrom(pb::ByteString data) { return ((Builder) CreateBuilder().MergeFrom(data)).BuildParsed(); }
    public static DateTime ParseFrom(pb::ByteString data, pb::ExtensionRegistry extensionRegistry) { return ((Builder) CreateBuilder().MergeFrom(data, extensionRegistry)).BuildParsed(); }
    public static DateTime ParseFrom(byte[] data) { return ((Builder) CreateBuilder().MergeFrom(data)).BuildParsed(); }
    public static DateTime ParseFrom(byte[] data, pb::ExtensionRegistry extensionRegistry) { return ((Builder) CreateBuilder().MergeFrom(data, extensionRegistry)).BuildParsed(); }
    public static DateTime ParseFrom(global::System.IO.Stream input) { return ((Builder) CreateBuilder().MergeFrom(input)).BuildParsed(); }
    public static DateTime ParseFrom(global::System.IO.Stream input, pb::ExtensionRegistry extensionRegistry) { return ((Builder) CreateBuilder().MergeFrom(input, extensionRegistry)).BuildParsed(); }
    public static DateTime ParseFrom(pb::ICodedInputStream input) { return ((Builder) CreateBuilder().MergeFrom(input)).BuildParsed(); }
    public static DateTime ParseFrom(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) { return ((Builder) CreateBuilder().MergeFrom(input, extensionRegistry)).BuildParsed(); }
    /// <summary>
    /// Reads a varint length prefix before the message, so several messages can be read one after
    /// another from one stream.
    /// </summary>
    public static DateTime ParseDelimitedFrom(global::System.IO.Stream input) { return CreateBuilder().MergeDelimitedFrom(input).BuildParsed(); }
    public static DateTime ParseDelimitedFrom(global::System.IO.Stream input, pb::ExtensionRegistry extensionRegistry) { return CreateBuilder().MergeDelimitedFrom(input, extensionRegistry).BuildParsed(); }
    /// <summary>
    /// There is nothing nested to freeze, so returning the same instance is all that read-only
    /// needs here.
    /// </summary>
    private DateTime MakeReadOnly() {
      return this; }
    public static Builder CreateBuilder() { return new Builder(); }
    public override Builder ToBuilder() { return CreateBuilder(this); }
    public override Builder CreateBuilderForType() { return new Builder(); }
    public static Builder CreateBuilder(DateTime prototype) { return new Builder(prototype); }
    public sealed partial class Builder : pb::GeneratedBuilder<DateTime, Builder> {
      protected override Builder ThisBuilder { get { return this; } }
      /// <summary>
      /// A new builder shares DefaultInstance in read-only mode. The first change goes through
      /// PrepareBuilder, which copies the shared instance before writing.
      /// </summary>
      public Builder() { result = DefaultInstance; resultIsReadOnly = true; }
      internal Builder(DateTime cloneFrom) { result = cloneFrom; resultIsReadOnly = true; }
      private bool resultIsReadOnly;
      private DateTime result;
      private DateTime PrepareBuilder() {
        // resultIsReadOnly is cleared before MergeFrom(original) because MergeFrom calls
        // PrepareBuilder again. With the flag still set, that call would copy again without end.
        if (resultIsReadOnly) { DateTime original = result; result = new DateTime(); resultIsReadOnly = false; MergeFrom(original); }
        return result; }
      public override bool IsInitialized { get { return result.IsInitialized; } }
      protected override DateTime MessageBeingBuilt { get { return PrepareBuilder(); } }
      public override Builder Clear() { result = DefaultInstance; resultIsReadOnly = true; return this; }
      /// <summary>
      /// A read-only result can be shared with the clone. A mutable result is copied through
      /// MergeFrom, so the two builders never write into the same instance.
      /// </summary>
      public override Builder Clone() { if (resultIsReadOnly) { return new Builder(result); } else { return new Builder().MergeFrom(result); } }
      public override pbd::MessageDescriptor DescriptorForType { get { return global::PelvaVio.Client.Communications.Proto.Generated.DateTime.Descriptor; } }
      public override DateTime DefaultInstanceForType { get { return global::PelvaVio.Client.Communications.Proto.Generated.DateTime.DefaultInstance; } }
      /// <summary>
      /// After handing out result, this marks it read-only. A later setter on this builder then
      /// copies first, so the returned message stays unchanged.
      /// </summary>
      public override DateTime BuildPartial() { if (resultIsReadOnly) { return result; } resultIsReadOnly = true; return result.MakeReadOnly(); }
      public override Builder MergeFrom(pb::IMessage other) { if (other is DateTime) { return MergeFrom((DateTime) other); } else { base.MergeFrom(other); return this; } }
      public override Builder MergeFrom(DateTime other) {
        // Merging the default instance adds nothing, so this returns early without forcing a copy.
        if (other == global::PelvaVio.Client.Communications.Proto.Generated.DateTime.DefaultInstance) return this;
        PrepareBuilder();
        this.MergeUnknownFields(other.UnknownFields);
        return this; }
      public override Builder MergeFrom(pb::ICodedInputStream input) { return MergeFrom(input, pb::ExtensionRegistry.Empty); }
      /// <summary>
      /// Reads tags until ReadTag returns false. Unknown fields go into a builder created on first
      /// need from the current UnknownFields, so earlier unknown fields are kept, and the result is
      /// stored back before returning.
      /// </summary>
      public override Builder MergeFrom(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
        PrepareBuilder();
        pb::UnknownFieldSet.Builder unknownFields = null;
        uint tag;
        string field_name;
        while (input.ReadTag(out tag, out field_name)) {
          // A zero tag with a name comes from input that identifies fields by name. The binary
          // search needs _dateTimeFieldNames in ordinal order; because that table is empty, the
          // search always fails and the field is parsed as unknown.
          if(tag == 0 && field_name != null) {
            int field_ordinal = global::System.Array.BinarySearch(_dateTimeFieldNames, field_name, global::System.StringComparer.Ordinal);
            if(field_ordinal >= 0) tag = _dateTimeFieldTags[field_ordinal];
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
              // gathered so far are saved before returning.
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
    /// Reads CommonTypes.Descriptor only so that the CommonTypes static constructor runs first,
    /// filling the descriptor and accessor table this class reads.
    /// </summary>
    static DateTime() { object.ReferenceEquals(global::PelvaVio.Client.Communications.Proto.Generated.CommonTypes.Descriptor, null); }
  }
}
#pragma warning restore 1591, 0612, 3021
