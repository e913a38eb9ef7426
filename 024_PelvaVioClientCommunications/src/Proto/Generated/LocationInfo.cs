// Rebuilt for this project in the generated style of ProtoGen 2.4.1 (protobuf-csharp-port): holder and messages of LocationInfo.proto (imported by AppContext.proto).
#pragma warning disable 1591, 0612, 3021
using pb = global::Google.ProtocolBuffers;
using pbc = global::Google.ProtocolBuffers.Collections;
using pbd = global::Google.ProtocolBuffers.Descriptors;
using scg = global::System.Collections.Generic;
namespace PelvaVio.Client.Communications.Proto.Generated {
  public static partial class LocationInfo {
    internal static pbd::MessageDescriptor internal__static_PelvaVio_Client_ProtoBuffers_ContentLocation__Descriptor;
    internal static pb::FieldAccess.FieldAccessorTable<global::PelvaVio.Client.Communications.Proto.ContentLocation, global::PelvaVio.Client.Communications.Proto.ContentLocation.Builder> internal__static_PelvaVio_Client_ProtoBuffers_ContentLocation__FieldAccessorTable;
    public static pbd::FileDescriptor Descriptor { get { return descriptor; } }
    private static pbd::FileDescriptor descriptor;
    static LocationInfo() {
      byte[] descriptorData = global::System.Convert.FromBase64String("ChJMb2NhdGlvbkluZm8ucHJvdG8SGlNWYXVsdC5DbGllbnQuUHJvdG9CdWZmZXJzIhEKD0NvbnRlbnRMb2NhdGlvbg==");
      pbd::FileDescriptor.InternalDescriptorAssigner assigner = delegate(pbd::FileDescriptor root) {
        descriptor = root;
        internal__static_PelvaVio_Client_ProtoBuffers_ContentLocation__Descriptor = Descriptor.MessageTypes[0];
        internal__static_PelvaVio_Client_ProtoBuffers_ContentLocation__FieldAccessorTable = new pb::FieldAccess.FieldAccessorTable<global::PelvaVio.Client.Communications.Proto.ContentLocation, global::PelvaVio.Client.Communications.Proto.ContentLocation.Builder>(internal__static_PelvaVio_Client_ProtoBuffers_ContentLocation__Descriptor, new string[] {  });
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
    private static readonly string[] _contentLocationFieldNames = new string[] {  };
    private static readonly uint[] _contentLocationFieldTags = new uint[] {  };
    public static ContentLocation DefaultInstance { get { return defaultInstance; } }
    public override ContentLocation DefaultInstanceForType { get { return DefaultInstance; } }
    protected override ContentLocation ThisMessage { get { return this; } }
    public static pbd::MessageDescriptor Descriptor { get { return global::PelvaVio.Client.Communications.Proto.Generated.LocationInfo.internal__static_PelvaVio_Client_ProtoBuffers_ContentLocation__Descriptor; } }
    protected override pb::FieldAccess.FieldAccessorTable<ContentLocation, ContentLocation.Builder> InternalFieldAccessors { get { return global::PelvaVio.Client.Communications.Proto.Generated.LocationInfo.internal__static_PelvaVio_Client_ProtoBuffers_ContentLocation__FieldAccessorTable; } }
    public override bool IsInitialized { get {
      return true; } }
    public override void WriteTo(pb::ICodedOutputStream output) {
      int size = SerializedSize;
      string[] field_names = _contentLocationFieldNames;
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
    public static ContentLocation ParseFrom(pb::ByteString data) { return ((Builder) CreateBuilder().MergeFrom(data)).BuildParsed(); }
    public static ContentLocation ParseFrom(pb::ByteString data, pb::ExtensionRegistry extensionRegistry) { return ((Builder) CreateBuilder().MergeFrom(data, extensionRegistry)).BuildParsed(); }
    public static ContentLocation ParseFrom(byte[] data) { return ((Builder) CreateBuilder().MergeFrom(data)).BuildParsed(); }
    public static ContentLocation ParseFrom(byte[] data, pb::ExtensionRegistry extensionRegistry) { return ((Builder) CreateBuilder().MergeFrom(data, extensionRegistry)).BuildParsed(); }
    public static ContentLocation ParseFrom(global::System.IO.Stream input) { return ((Builder) CreateBuilder().MergeFrom(input)).BuildParsed(); }
    public static ContentLocation ParseFrom(global::System.IO.Stream input, pb::ExtensionRegistry extensionRegistry) { return ((Builder) CreateBuilder().MergeFrom(input, extensionRegistry)).BuildParsed(); }
    public static ContentLocation ParseFrom(pb::ICodedInputStream input) { return ((Builder) CreateBuilder().MergeFrom(input)).BuildParsed(); }
    public static ContentLocation ParseFrom(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) { return ((Builder) CreateBuilder().MergeFrom(input, extensionRegistry)).BuildParsed(); }
    public static ContentLocation ParseDelimitedFrom(global::System.IO.Stream input) { return CreateBuilder().MergeDelimitedFrom(input).BuildParsed(); }
    public static ContentLocation ParseDelimitedFrom(global::System.IO.Stream input, pb::ExtensionRegistry extensionRegistry) { return CreateBuilder().MergeDelimitedFrom(input, extensionRegistry).BuildParsed(); }
    private ContentLocation MakeReadOnly() {
      return this; }
    public static Builder CreateBuilder() { return new Builder(); }
    public override Builder ToBuilder() { return CreateBuilder(this); }
    public override Builder CreateBuilderForType() { return new Builder(); }
    public static Builder CreateBuilder(ContentLocation prototype) { return new Builder(prototype); }
    public sealed partial class Builder : pb::GeneratedBuilder<ContentLocation, Builder> {
      protected override Builder ThisBuilder { get { return this; } }
      public Builder() { result = DefaultInstance; resultIsReadOnly = true; }
      internal Builder(ContentLocation cloneFrom) { result = cloneFrom; resultIsReadOnly = true; }
      private bool resultIsReadOnly;
      private ContentLocation result;
      private ContentLocation PrepareBuilder() {
        if (resultIsReadOnly) { ContentLocation original = result; result = new ContentLocation(); resultIsReadOnly = false; MergeFrom(original); }
        return result; }
      public override bool IsInitialized { get { return result.IsInitialized; } }
      protected override ContentLocation MessageBeingBuilt { get { return PrepareBuilder(); } }
      public override Builder Clear() { result = DefaultInstance; resultIsReadOnly = true; return this; }
      public override Builder Clone() { if (resultIsReadOnly) { return new Builder(result); } else { return new Builder().MergeFrom(result); } }
      public override pbd::MessageDescriptor DescriptorForType { get { return global::PelvaVio.Client.Communications.Proto.ContentLocation.Descriptor; } }
      public override ContentLocation DefaultInstanceForType { get { return global::PelvaVio.Client.Communications.Proto.ContentLocation.DefaultInstance; } }
      public override ContentLocation BuildPartial() { if (resultIsReadOnly) { return result; } resultIsReadOnly = true; return result.MakeReadOnly(); }
      public override Builder MergeFrom(pb::IMessage other) { if (other is ContentLocation) { return MergeFrom((ContentLocation) other); } else { base.MergeFrom(other); return this; } }
      public override Builder MergeFrom(ContentLocation other) {
        if (other == global::PelvaVio.Client.Communications.Proto.ContentLocation.DefaultInstance) return this;
        PrepareBuilder();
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
            int field_ordinal = global::System.Array.BinarySearch(_contentLocationFieldNames, field_name, global::System.StringComparer.Ordinal);
            if(field_ordinal >= 0) tag = _contentLocationFieldTags[field_ordinal];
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
    static ContentLocation() { object.ReferenceEquals(global::PelvaVio.Client.Communications.Proto.Generated.LocationInfo.Descriptor, null); }
  }
}
#pragma warning restore 1591, 0612, 3021
