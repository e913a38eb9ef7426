// Rebuilt for this project in the generated style of ProtoGen 2.4.1 (protobuf-csharp-port): the messages of Transfer.proto, whose holder is Transfer.cs.
#pragma warning disable 1591, 0612, 3021
using pb = global::Google.ProtocolBuffers;
using pbc = global::Google.ProtocolBuffers.Collections;
using pbd = global::Google.ProtocolBuffers.Descriptors;
using scg = global::System.Collections.Generic;
namespace PelvaVio.Client.Communications.Proto {
  public sealed partial class TransferRequest : pb::GeneratedMessage<TransferRequest, TransferRequest.Builder> {
    /// <summary>
    /// TransferRequest holds a list of document id strings plus optional flags, two 64-bit lengths,
    /// a nested DateTime and a checksum string, and none of its fields is required. The constructor
    /// is private, so instances come only from the static default instance or from a Builder.
    /// Outside code therefore cannot change a message once it has been handed out.
    /// </summary>
    private TransferRequest() { }
    /// <summary>
    /// The shared default instance has every field unset and its document id list frozen by
    /// MakeReadOnly. Builder() and Clear() point at it without allocating anything, and the
    /// Builder's MergeFrom compares against it to skip empty merges.
    /// </summary>
    private static readonly TransferRequest defaultInstance = new TransferRequest().MakeReadOnly();
    /// <summary>
    /// The wire names are sorted in ordinal order, which the Array.BinarySearch in the stream
    /// MergeFrom relies on. Index i here pairs with tag i in the next array. WriteTo picks names by
    /// these sorted indexes, not by field number, so reordering this array also changes which name
    /// each write passes.
    /// </summary>
    private static readonly string[] _transferRequestFieldNames = new string[] { "compressed_length", "document_id", "flags", "md5_check_sum", "modified", "original_length" };
    /// <summary>
    /// Each tag is the field number shifted left three bits plus the wire type. compressed_length
    /// is field 4 as a varint, so 4*8+0 = 32. document_id is field 1, length-delimited, so 1*8+2 =
    /// 10. modified is field 5, so 5*8+2 = 42. These must stay in step with the case labels of the
    /// parsing switch.
    /// </summary>
    private static readonly uint[] _transferRequestFieldTags = new uint[] { 32, 10, 16, 50, 42, 24 };
    public static TransferRequest DefaultInstance { get { return defaultInstance; } }
    public override TransferRequest DefaultInstanceForType { get { return DefaultInstance; } }
    protected override TransferRequest ThisMessage { get { return this; } }
    /// <summary>
    /// The descriptor and the accessor table below are static fields of the Transfer holder class.
    /// The static constructor at the end of this class makes that class initialize before either is
    /// read.
    /// </summary>
    public static pbd::MessageDescriptor Descriptor { get { return global::PelvaVio.Client.Communications.Proto.Generated.Transfer.internal__static_PelvaVio_Client_ProtoBuffers_TransferRequest__Descriptor; } }
    protected override pb::FieldAccess.FieldAccessorTable<TransferRequest, TransferRequest.Builder> InternalFieldAccessors { get { return global::PelvaVio.Client.Communications.Proto.Generated.Transfer.internal__static_PelvaVio_Client_ProtoBuffers_TransferRequest__FieldAccessorTable; } }
    public const int DocumentIdFieldNumber = 1;
    /// <summary>
    /// This is a repeated field that starts empty in every new instance. MakeReadOnly freezes it on
    /// a built message, so only a Builder's own fresh copy of the message ever has a writable list.
    /// </summary>
    private pbc::PopsicleList<string> documentId_ = new pbc::PopsicleList<string>();
    /// <summary>
    /// Readers get a read-only view, so a built message's ids cannot be added or replaced through
    /// it.
    /// </summary>
    public scg::IList<string> DocumentIdList { get { return pbc::Lists.AsReadOnly(documentId_); } }
    public int DocumentIdCount { get { return documentId_.Count; } }
    /// <summary>
    /// The index must lie in 0..DocumentIdCount-1, otherwise the list indexer throws.
    /// </summary>
    public string GetDocumentId(int index) { return documentId_[index]; }
    public const int FlagsFieldNumber = 2;
    /// <summary>
    /// Each optional scalar pairs a has flag with its value. The flag, not the value, decides
    /// whether WriteTo and SerializedSize include the field, so a field explicitly set to its
    /// default value is still sent.
    /// </summary>
    private bool hasFlags;
    /// <summary>
    /// NORMAL is what Flags returns while the field is unset, and ClearFlags puts this value back.
    /// </summary>
    private global::PelvaVio.Client.Communications.Proto.TransferFlags flags_ = global::PelvaVio.Client.Communications.Proto.TransferFlags.NORMAL;
    public bool HasFlags { get { return hasFlags; } }
    public global::PelvaVio.Client.Communications.Proto.TransferFlags Flags { get { return flags_; } }
    public const int OriginalLengthFieldNumber = 3;
    private bool hasOriginalLength;
    /// <summary>
    /// Both lengths are signed 64-bit and sent as plain varints, so a negative value costs ten
    /// bytes plus the tag.
    /// </summary>
    private long originalLength_ = 0L;
    public bool HasOriginalLength { get { return hasOriginalLength; } }
    public long OriginalLength { get { return originalLength_; } }
    public const int CompressedLengthFieldNumber = 4;
    private bool hasCompressedLength;
    private long compressedLength_ = 0L;
    public bool HasCompressedLength { get { return hasCompressedLength; } }
    public long CompressedLength { get { return compressedLength_; } }
    public const int ModifiedFieldNumber = 5;
    private bool hasModified;
    /// <summary>
    /// This stays null until something is set or merged. The getter below substitutes
    /// DateTime.DefaultInstance, so callers never receive null.
    /// </summary>
    private global::PelvaVio.Client.Communications.Proto.Generated.DateTime modified_;
    public bool HasModified { get { return hasModified; } }
    /// <summary>
    /// Modified reads as the empty default both when it was never set and after ClearModified. Only
    /// HasModified tells an absent timestamp from an empty one.
    /// </summary>
    public global::PelvaVio.Client.Communications.Proto.Generated.DateTime Modified { get { return modified_ ?? global::PelvaVio.Client.Communications.Proto.Generated.DateTime.DefaultInstance; } }
    public const int Md5CheckSumFieldNumber = 6;
    private bool hasMd5CheckSum;
    /// <summary>
    /// The checksum starts as the empty string, and SetMd5CheckSum rejects null, so this field
    /// never holds null.
    /// </summary>
    private string md5CheckSum_ = "";
    public bool HasMd5CheckSum { get { return hasMd5CheckSum; } }
    public string Md5CheckSum { get { return md5CheckSum_; } }
    /// <summary>
    /// With no required fields, the only check is that a present Modified passes its own
    /// IsInitialized. Every ParseFrom overload ends in BuildParsed, which rejects a result that
    /// fails this check.
    /// </summary>
    public override bool IsInitialized { get {
      if (HasModified) { if (!Modified.IsInitialized) return false; }
      return true; } }
    public override void WriteTo(pb::ICodedOutputStream output) {
      // Reading SerializedSize fills memoizedSerializedSize before any bytes are written.
      int size = SerializedSize;
      string[] field_names = _transferRequestFieldNames;
      // Fields go out in field-number order, each paired with its name from the sorted array.
      // Field 1 uses index 1, field 3 uses index 5 ("original_length") and field 4 uses index 0.
      // An empty id list writes nothing at all.
      if (documentId_.Count > 0) { output.WriteStringArray(1, field_names[1], documentId_); }
      // The enum is written as its int value in a varint under tag 16. The enum object itself goes
      // along for outputs that write names.
      if (hasFlags) { output.WriteEnum(2, field_names[2], (int) Flags, Flags); }
      if (hasOriginalLength) { output.WriteInt64(3, field_names[5], OriginalLength); }
      if (hasCompressedLength) { output.WriteInt64(4, field_names[0], CompressedLength); }
      // WriteMessage writes the tag and a length prefix taken from Modified's size, then
      // Modified's own fields.
      if (hasModified) { output.WriteMessage(5, field_names[4], Modified); }
      if (hasMd5CheckSum) { output.WriteString(6, field_names[3], Md5CheckSum); }
      // Unknown fields kept from parsing are written last. A message parsed and written again by
      // this class therefore keeps fields it does not recognise.
      UnknownFields.WriteTo(output);
    }
    /// <summary>
    /// The value -1 means not yet computed; any real size is zero or more. The cache is never
    /// reset. That holds because a Builder copies before writing once it has handed out its result
    /// through BuildPartial.
    /// </summary>
    private int memoizedSerializedSize = -1;
    public override int SerializedSize { get {
      int size = memoizedSerializedSize;
      if (size != -1) return size;
      size = 0;
      { int dataSize = 0;
        // Each id costs its length varint plus its UTF-8 bytes, computed without a tag because the
        // tag is counted separately below.
        foreach (string element in DocumentIdList) { dataSize += pb::CodedOutputStream.ComputeStringSizeNoTag(element); }
        // One tag byte is added per element because tag 10 fits in a single byte. For ids "ab" and
        // "xyz" that is (1+2)+(1+3) = 7 data bytes plus 2 tag bytes, 9 in all.
        size += dataSize; size += 1 * documentId_.Count; }
      // The enum size counts the tag and the varint of the enum's int value.
      if (hasFlags) { size += pb::CodedOutputStream.ComputeEnumSize(2, (int) Flags); }
      // For example, OriginalLength 300 costs one tag byte plus a two-byte varint, so 3 bytes.
      if (hasOriginalLength) { size += pb::CodedOutputStream.ComputeInt64Size(3, OriginalLength); }
      if (hasCompressedLength) { size += pb::CodedOutputStream.ComputeInt64Size(4, CompressedLength); }
      // This counts the tag, the length prefix and Modified's own serialized size.
      if (hasModified) { size += pb::CodedOutputStream.ComputeMessageSize(5, Modified); }
      if (hasMd5CheckSum) { size += pb::CodedOutputStream.ComputeStringSize(6, Md5CheckSum); }
      // The size of kept unknown fields is included, so it matches exactly what WriteTo sends.
      size += UnknownFields.SerializedSize;
      // The result is stored so later calls, including the one at the start of WriteTo, return at
      // once.
      memoizedSerializedSize = size;
      return size; } }
    /// <summary>
    /// Every ParseFrom overload fills a new Builder with MergeFrom and finishes with BuildParsed.
    /// The overloads differ only in the input type and in whether an extension registry is passed.
    /// </summary>
    public static TransferRequest ParseFrom(pb::ByteString data) { return ((Builder) CreateBuilder().MergeFrom(data)).BuildParsed(); }
    public static TransferRequest ParseFrom(pb::ByteString data, pb::ExtensionRegistry extensionRegistry) { return ((Builder) CreateBuilder().MergeFrom(data, extensionRegistry)).BuildParsed(); }
    public static TransferRequest ParseFrom(byte[] data) { return ((Builder) CreateBuilder().MergeFrom(data)).BuildParsed(); }
    public static TransferRequest ParseFrom(byte[] data, pb::ExtensionRegistry extensionRegistry) { return ((Builder) CreateBuilder().MergeFrom(data, extensionRegistry)).BuildParsed(); }
    public static TransferRequest ParseFrom(global::System.IO.Stream input) { return ((Builder) CreateBuilder().MergeFrom(input)).BuildParsed(); }
    public static TransferRequest ParseFrom(global::System.IO.Stream input, pb::ExtensionRegistry extensionRegistry) { return ((Builder) CreateBuilder().MergeFrom(input, extensionRegistry)).BuildParsed(); }
    public static TransferRequest ParseFrom(pb::ICodedInputStream input) { return ((Builder) CreateBuilder().MergeFrom(input)).BuildParsed(); }
    public static TransferRequest ParseFrom(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) { return ((Builder) CreateBuilder().MergeFrom(input, extensionRegistry)).BuildParsed(); }
    /// <summary>
    /// The delimited form first reads a varint byte count and then parses only that many bytes.
    /// Several messages can therefore follow one another on one stream.
    /// </summary>
    public static TransferRequest ParseDelimitedFrom(global::System.IO.Stream input) { return CreateBuilder().MergeDelimitedFrom(input).BuildParsed(); }
    public static TransferRequest ParseDelimitedFrom(global::System.IO.Stream input, pb::ExtensionRegistry extensionRegistry) { return CreateBuilder().MergeDelimitedFrom(input, extensionRegistry).BuildParsed(); }
    /// <summary>
    /// Freezing the id list is all that is needed here, since scalar fields have no setters outside
    /// the Builder.
    /// </summary>
    private TransferRequest MakeReadOnly() {
      documentId_.MakeReadOnly();
      return this; }
    /// <summary>
    /// CreateBuilder() starts from the empty default instance. CreateBuilder(prototype) and
    /// ToBuilder() start from an existing message and copy it only when the first change is made.
    /// </summary>
    public static Builder CreateBuilder() { return new Builder(); }
    public override Builder ToBuilder() { return CreateBuilder(this); }
    public override Builder CreateBuilderForType() { return new Builder(); }
    public static Builder CreateBuilder(TransferRequest prototype) { return new Builder(prototype); }
    public sealed partial class Builder : pb::GeneratedBuilder<TransferRequest, Builder> {
      /// <summary>
      /// The base builder class uses ThisBuilder to return this concrete Builder type from its
      /// chained calls.
      /// </summary>
      protected override Builder ThisBuilder { get { return this; } }
      /// <summary>
      /// A new Builder shares the default instance and marks it read-only, so nothing is allocated
      /// until the first write.
      /// </summary>
      public Builder() { result = DefaultInstance; resultIsReadOnly = true; }
      /// <summary>
      /// The Builder shares cloneFrom instead of copying it. PrepareBuilder copies before any
      /// write, so cloneFrom itself is never changed.
      /// </summary>
      internal Builder(TransferRequest cloneFrom) { result = cloneFrom; resultIsReadOnly = true; }
      /// <summary>
      /// This flag is true while result is shared with other code: the default instance, a
      /// prototype, or a message already returned by BuildPartial. Every write must go through
      /// PrepareBuilder while it is set.
      /// </summary>
      private bool resultIsReadOnly;
      /// <summary>
      /// This is the message under construction. The Builder's setters write its private fields
      /// directly once it has been made writable.
      /// </summary>
      private TransferRequest result;
      private TransferRequest PrepareBuilder() {
        // This is copy-on-write: a new empty message replaces result and the old fields are merged
        // into it. The flag is cleared before MergeFrom(original) because that MergeFrom calls
        // PrepareBuilder too; with the flag still set, the copy would restart. Merging the default
        // instance returns at once, leaving the new message empty as intended.
        if (resultIsReadOnly) { TransferRequest original = result; result = new TransferRequest(); resultIsReadOnly = false; MergeFrom(original); }
        // The returned message is always writable and owned by this Builder alone.
        return result; }
      /// <summary>
      /// This checks the current result without forcing a copy.
      /// </summary>
      public override bool IsInitialized { get { return result.IsInitialized; } }
      /// <summary>
      /// Base-class code that asks for the message being built gets a writable copy, so asking for
      /// it can allocate.
      /// </summary>
      protected override TransferRequest MessageBeingBuilt { get { return PrepareBuilder(); } }
      /// <summary>
      /// Clear drops every field, including list entries and unknown fields, by pointing back at
      /// the shared default instance.
      /// </summary>
      public override Builder Clear() { result = DefaultInstance; resultIsReadOnly = true; return this; }
      /// <summary>
      /// A shared result can be shared again by the clone, because both builders copy before they
      /// write. A writable result is copied into the new Builder, so the two builders never change
      /// one message.
      /// </summary>
      public override Builder Clone() { if (resultIsReadOnly) { return new Builder(result); } else { return new Builder().MergeFrom(result); } }
      public override pbd::MessageDescriptor DescriptorForType { get { return global::PelvaVio.Client.Communications.Proto.TransferRequest.Descriptor; } }
      public override TransferRequest DefaultInstanceForType { get { return global::PelvaVio.Client.Communications.Proto.TransferRequest.DefaultInstance; } }
      /// <summary>
      /// BuildPartial does not check IsInitialized. A second call without changes in between
      /// returns the same instance. A change after that makes a fresh copy through PrepareBuilder,
      /// so the returned message stays as it was.
      /// </summary>
      public override TransferRequest BuildPartial() { if (resultIsReadOnly) { return result; } resultIsReadOnly = true; return result.MakeReadOnly(); }
      /// <summary>
      /// Any other message type is passed to the base class merge instead of the typed overload.
      /// </summary>
      public override Builder MergeFrom(pb::IMessage other) { if (other is TransferRequest) { return MergeFrom((TransferRequest) other); } else { base.MergeFrom(other); return this; } }
      /// <summary>
      /// Fields set in other overwrite the same fields here; fields unset in other are left alone.
      /// Document ids are appended and Modified is merged field by field. Example: a builder with
      /// Flags set and OriginalLength 100 merges a message holding only OriginalLength 200; Flags
      /// is kept and OriginalLength becomes 200.
      /// </summary>
      public override Builder MergeFrom(TransferRequest other) {
        // Merging the empty default instance changes nothing, so the method returns before
        // PrepareBuilder can make a copy.
        if (other == global::PelvaVio.Client.Communications.Proto.TransferRequest.DefaultInstance) return this;
        PrepareBuilder();
        // The ids are appended, not replaced: merging ["a"] into ["b"] gives ["b","a"].
        if (other.documentId_.Count != 0) { result.documentId_.Add(other.documentId_); }
        // Assigning through the Builder's own properties sets the has flags as well as the values.
        if (other.HasFlags) { Flags = other.Flags; }
        if (other.HasOriginalLength) { OriginalLength = other.OriginalLength; }
        if (other.HasCompressedLength) { CompressedLength = other.CompressedLength; }
        if (other.HasModified) { MergeModified(other.Modified); }
        if (other.HasMd5CheckSum) { Md5CheckSum = other.Md5CheckSum; }
        // Unknown fields of other are added to the ones already held.
        this.MergeUnknownFields(other.UnknownFields);
        return this; }
      /// <summary>
      /// Without a registry, parsing uses ExtensionRegistry.Empty.
      /// </summary>
      public override Builder MergeFrom(pb::ICodedInputStream input) { return MergeFrom(input, pb::ExtensionRegistry.Empty); }
      public override Builder MergeFrom(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
        PrepareBuilder();
        // The unknown-field builder is created only when the first unknown field or undefined enum
        // number appears. It is seeded with the unknown fields already held, so earlier ones are
        // kept.
        pb::UnknownFieldSet.Builder unknownFields = null;
        uint tag;
        string field_name;
        // ReadTag returns false at the end of input, which ends the loop normally. An input that
        // names its fields instead of numbering them reports tag 0 with field_name set.
        while (input.ReadTag(out tag, out field_name)) {
          if(tag == 0 && field_name != null) {
            // The binary search is valid only because the names array is in ordinal order. A hit
            // turns the name into the matching numeric tag, so the switch below treats named and
            // numbered input alike.
            int field_ordinal = global::System.Array.BinarySearch(_transferRequestFieldNames, field_name, global::System.StringComparer.Ordinal);
            if(field_ordinal >= 0) tag = _transferRequestFieldTags[field_ordinal];
            else {
              // An unrecognised name is stored as an unknown field, and parsing goes on with the
              // next tag.
              if (unknownFields == null) { unknownFields = pb::UnknownFieldSet.CreateBuilder(this.UnknownFields); }
              ParseUnknownField(input, unknownFields, extensionRegistry, tag, field_name);
              continue;
            }
          }
          switch (tag) {
            // Tag 0 with no name is never a valid field, so the parse is aborted with an
            // exception.
            case 0: { throw pb::InvalidProtocolBufferException.InvalidTag(); }
            default: {
              // An end-group tag means this message is being read as a group inside an enclosing
              // one. Parsing stops there and returns control, keeping the unknown fields gathered
              // so far.
              if (pb::WireFormat.IsEndGroupTag(tag)) { if (unknownFields != null) { this.UnknownFields = unknownFields.Build(); } return this; }
              if (unknownFields == null) { unknownFields = pb::UnknownFieldSet.CreateBuilder(this.UnknownFields); }
              // Any other field number is kept as an unknown field so that WriteTo can send it
              // again.
              ParseUnknownField(input, unknownFields, extensionRegistry, tag, field_name);
              break; }
            // Each occurrence appends to the list, so ids spread over several tags all end up in
            // input order.
            case 10: { input.ReadStringArray(tag, field_name, result.documentId_); break; }
            // ReadEnum fails for numbers that TransferFlags does not define. Such a number does
            // not set HasFlags; it is kept as an unknown varint under field 2 instead of being
            // lost.
            case 16: { object unknown; if(input.ReadEnum(ref result.flags_, out unknown)) { result.hasFlags = true; } else if(unknown is int) { if (unknownFields == null) { unknownFields = pb::UnknownFieldSet.CreateBuilder(this.UnknownFields); } unknownFields.MergeVarintField(2, (ulong)(int)unknown); } break; }
            // If a scalar field appears twice, the last occurrence wins, because each read
            // overwrites the value.
            case 24: { result.hasOriginalLength = input.ReadInt64(ref result.originalLength_); break; }
            case 32: { result.hasCompressedLength = input.ReadInt64(ref result.compressedLength_); break; }
            // A second modified field in the same input is merged into the first instead of
            // replacing it. BuildPartial skips the nested check here, which the outer
            // IsInitialized performs later. Assigning Modified marks HasModified.
            case 42: { global::PelvaVio.Client.Communications.Proto.Generated.DateTime.Builder subBuilder = global::PelvaVio.Client.Communications.Proto.Generated.DateTime.CreateBuilder(); if (result.hasModified) { subBuilder.MergeFrom(Modified); } input.ReadMessage(subBuilder, extensionRegistry); Modified = subBuilder.BuildPartial(); break; }
            case 50: { result.hasMd5CheckSum = input.ReadString(ref result.md5CheckSum_); break; }
          }
        }
        // Unknown fields are stored only if any were found, so a parse that finds none leaves the
        // existing set untouched.
        if (unknownFields != null) { this.UnknownFields = unknownFields.Build(); }
        return this; }
      /// <summary>
      /// Unlike the message's read-only view, this returns the writable list of the copied result.
      /// Changes made through it land in the next message built.
      /// </summary>
      public pbc::IPopsicleList<string> DocumentIdList { get { return PrepareBuilder().documentId_; } }
      public int DocumentIdCount { get { return result.DocumentIdCount; } }
      public string GetDocumentId(int index) { return result.GetDocumentId(index); }
      /// <summary>
      /// A null value is rejected before any copy is made, and the index must already exist in the
      /// list.
      /// </summary>
      public Builder SetDocumentId(int index, string value) { pb::ThrowHelper.ThrowIfNull(value, "value"); PrepareBuilder(); result.documentId_[index] = value; return this; }
      /// <summary>
      /// This appends one id. A null value throws instead of being added.
      /// </summary>
      public Builder AddDocumentId(string value) { pb::ThrowHelper.ThrowIfNull(value, "value"); PrepareBuilder(); result.documentId_.Add(value); return this; }
      /// <summary>
      /// This adds every item of values in order, after making the result writable.
      /// </summary>
      public Builder AddRangeDocumentId(scg::IEnumerable<string> values) { PrepareBuilder(); result.documentId_.Add(values); return this; }
      /// <summary>
      /// Only the id list is emptied; the other fields stay as they were.
      /// </summary>
      public Builder ClearDocumentId() { PrepareBuilder(); result.documentId_.Clear(); return this; }
      public bool HasFlags { get { return result.hasFlags; } }
      /// <summary>
      /// The property setter goes through SetFlags, so assigning Flags = NORMAL still marks the
      /// field as present and it will be written.
      /// </summary>
      public global::PelvaVio.Client.Communications.Proto.TransferFlags Flags { get { return result.Flags; } set { SetFlags(value); } }
      public Builder SetFlags(global::PelvaVio.Client.Communications.Proto.TransferFlags value) { PrepareBuilder(); result.hasFlags = true; result.flags_ = value; return this; }
      /// <summary>
      /// After ClearFlags, HasFlags is false and WriteTo skips field 2, even though Flags still
      /// reads NORMAL.
      /// </summary>
      public Builder ClearFlags() { PrepareBuilder(); result.hasFlags = false; result.flags_ = global::PelvaVio.Client.Communications.Proto.TransferFlags.NORMAL; return this; }
      public bool HasOriginalLength { get { return result.hasOriginalLength; } }
      public long OriginalLength { get { return result.OriginalLength; } set { SetOriginalLength(value); } }
      /// <summary>
      /// Any long is accepted, including negative values, which then serialize to ten-byte varints.
      /// </summary>
      public Builder SetOriginalLength(long value) { PrepareBuilder(); result.hasOriginalLength = true; result.originalLength_ = value; return this; }
      public Builder ClearOriginalLength() { PrepareBuilder(); result.hasOriginalLength = false; result.originalLength_ = 0L; return this; }
      public bool HasCompressedLength { get { return result.hasCompressedLength; } }
      public long CompressedLength { get { return result.CompressedLength; } set { SetCompressedLength(value); } }
      public Builder SetCompressedLength(long value) { PrepareBuilder(); result.hasCompressedLength = true; result.compressedLength_ = value; return this; }
      /// <summary>
      /// After clearing, CompressedLength reads 0 and field 4 is no longer written.
      /// </summary>
      public Builder ClearCompressedLength() { PrepareBuilder(); result.hasCompressedLength = false; result.compressedLength_ = 0L; return this; }
      public bool HasModified { get { return result.hasModified; } }
      public global::PelvaVio.Client.Communications.Proto.Generated.DateTime Modified { get { return result.Modified; } set { SetModified(value); } }
      /// <summary>
      /// This replaces any existing Modified outright; MergeModified combines the two instead.
      /// </summary>
      public Builder SetModified(global::PelvaVio.Client.Communications.Proto.Generated.DateTime value) { pb::ThrowHelper.ThrowIfNull(value, "value"); PrepareBuilder(); result.hasModified = true; result.modified_ = value; return this; }
      /// <summary>
      /// This calls Build on the nested builder, not BuildPartial, so that builder's own check runs
      /// before the value is stored.
      /// </summary>
      public Builder SetModified(global::PelvaVio.Client.Communications.Proto.Generated.DateTime.Builder builderForValue) { pb::ThrowHelper.ThrowIfNull(builderForValue, "builderForValue"); PrepareBuilder(); result.hasModified = true; result.modified_ = builderForValue.Build(); return this; }
      /// <summary>
      /// When Modified is already set and is not the default instance, value is merged into it
      /// field by field. Otherwise value is stored as it is. Either way HasModified ends up true.
      /// </summary>
      public Builder MergeModified(global::PelvaVio.Client.Communications.Proto.Generated.DateTime value) { pb::ThrowHelper.ThrowIfNull(value, "value"); PrepareBuilder(); if (result.hasModified && result.modified_ != global::PelvaVio.Client.Communications.Proto.Generated.DateTime.DefaultInstance) { result.modified_ = global::PelvaVio.Client.Communications.Proto.Generated.DateTime.CreateBuilder(result.modified_).MergeFrom(value).BuildPartial(); } else { result.modified_ = value; } result.hasModified = true; return this; }
      /// <summary>
      /// The field is set back to null; the getter then yields DateTime.DefaultInstance.
      /// </summary>
      public Builder ClearModified() { PrepareBuilder(); result.hasModified = false; result.modified_ = null; return this; }
      public bool HasMd5CheckSum { get { return result.hasMd5CheckSum; } }
      public string Md5CheckSum { get { return result.Md5CheckSum; } set { SetMd5CheckSum(value); } }
      /// <summary>
      /// A null checksum is rejected, while an empty string is accepted and counts as present.
      /// </summary>
      public Builder SetMd5CheckSum(string value) { pb::ThrowHelper.ThrowIfNull(value, "value"); PrepareBuilder(); result.hasMd5CheckSum = true; result.md5CheckSum_ = value; return this; }
      public Builder ClearMd5CheckSum() { PrepareBuilder(); result.hasMd5CheckSum = false; result.md5CheckSum_ = ""; return this; }
    }
    /// <summary>
    /// Touching Transfer.Descriptor makes the Transfer holder class run its static setup, so the
    /// descriptor and accessor tables read through Descriptor and InternalFieldAccessors exist. The
    /// comparison's result itself is not used.
    /// </summary>
    static TransferRequest() { object.ReferenceEquals(global::PelvaVio.Client.Communications.Proto.Generated.Transfer.Descriptor, null); }
  }
  public sealed partial class TransferResponse : pb::GeneratedMessage<TransferResponse, TransferResponse.Builder> {
    /// <summary>
    /// TransferResponse carries a required transfer id, an optional TransferState and an optional
    /// 64-bit offset. Its structure matches TransferRequest, without a repeated or nested message
    /// field.
    /// </summary>
    private TransferResponse() { }
    private static readonly TransferResponse defaultInstance = new TransferResponse().MakeReadOnly();
    /// <summary>
    /// The names are sorted as transfer_id, transfer_offset, transfer_state, and tags pair with
    /// them by index. 10 is field 1 length-delimited, 24 is field 3 as a varint (3*8), and 16 is
    /// field 2 as a varint (2*8).
    /// </summary>
    private static readonly string[] _transferResponseFieldNames = new string[] { "transfer_id", "transfer_offset", "transfer_state" };
    private static readonly uint[] _transferResponseFieldTags = new uint[] { 10, 24, 16 };
    public static TransferResponse DefaultInstance { get { return defaultInstance; } }
    public override TransferResponse DefaultInstanceForType { get { return DefaultInstance; } }
    protected override TransferResponse ThisMessage { get { return this; } }
    public static pbd::MessageDescriptor Descriptor { get { return global::PelvaVio.Client.Communications.Proto.Generated.Transfer.internal__static_PelvaVio_Client_ProtoBuffers_TransferResponse__Descriptor; } }
    protected override pb::FieldAccess.FieldAccessorTable<TransferResponse, TransferResponse.Builder> InternalFieldAccessors { get { return global::PelvaVio.Client.Communications.Proto.Generated.Transfer.internal__static_PelvaVio_Client_ProtoBuffers_TransferResponse__FieldAccessorTable; } }
    public const int TransferIdFieldNumber = 1;
    private bool hasTransferId;
    /// <summary>
    /// The id starts empty and unset; it must be set for the message to pass IsInitialized.
    /// </summary>
    private string transferId_ = "";
    public bool HasTransferId { get { return hasTransferId; } }
    public string TransferId { get { return transferId_; } }
    public const int TransferStateFieldNumber = 2;
    private bool hasTransferState;
    /// <summary>
    /// INPROGRESS is what TransferState returns while unset, and ClearTransferState restores it.
    /// </summary>
    private global::PelvaVio.Client.Communications.Proto.TransferState transferState_ = global::PelvaVio.Client.Communications.Proto.TransferState.INPROGRESS;
    public bool HasTransferState { get { return hasTransferState; } }
    public global::PelvaVio.Client.Communications.Proto.TransferState TransferState { get { return transferState_; } }
    public const int TransferOffsetFieldNumber = 3;
    private bool hasTransferOffset;
    /// <summary>
    /// The offset reads 0 while unset; HasTransferOffset tells an explicit 0 from an absent one.
    /// </summary>
    private long transferOffset_ = 0L;
    public bool HasTransferOffset { get { return hasTransferOffset; } }
    public long TransferOffset { get { return transferOffset_; } }
    /// <summary>
    /// transfer_id is the one required field. Parsed input lacking field 1 is therefore rejected by
    /// BuildParsed, while BuildPartial still returns it.
    /// </summary>
    public override bool IsInitialized { get {
      if (!hasTransferId) return false;
      return true; } }
    public override void WriteTo(pb::ICodedOutputStream output) {
      int size = SerializedSize;
      string[] field_names = _transferResponseFieldNames;
      // The write order follows field numbers: field 1 uses name index 0, field 2 index 2 and
      // field 3 index 1.
      if (hasTransferId) { output.WriteString(1, field_names[0], TransferId); }
      if (hasTransferState) { output.WriteEnum(2, field_names[2], (int) TransferState, TransferState); }
      if (hasTransferOffset) { output.WriteInt64(3, field_names[1], TransferOffset); }
      UnknownFields.WriteTo(output);
    }
    /// <summary>
    /// The value -1 marks the size as not yet computed, as in TransferRequest.
    /// </summary>
    private int memoizedSerializedSize = -1;
    public override int SerializedSize { get {
      int size = memoizedSerializedSize;
      if (size != -1) return size;
      size = 0;
      // For example, TransferId "abc" costs a tag byte, a length byte and 3 bytes of text, 5 in
      // all.
      if (hasTransferId) { size += pb::CodedOutputStream.ComputeStringSize(1, TransferId); }
      if (hasTransferState) { size += pb::CodedOutputStream.ComputeEnumSize(2, (int) TransferState); }
      // An offset explicitly set to 0 still costs 2 bytes (a tag and a one-byte varint), because
      // the has flag decides, not the value.
      if (hasTransferOffset) { size += pb::CodedOutputStream.ComputeInt64Size(3, TransferOffset); }
      size += UnknownFields.SerializedSize;
      memoizedSerializedSize = size;
      return size; } }
    /// <summary>
    /// All parse overloads end in BuildParsed, so input without transfer_id does not produce a
    /// message.
    /// </summary>
    public static TransferResponse ParseFrom(pb::ByteString data) { return ((Builder) CreateBuilder().MergeFrom(data)).BuildParsed(); }
    public static TransferResponse ParseFrom(pb::ByteString data, pb::ExtensionRegistry extensionRegistry) { return ((Builder) CreateBuilder().MergeFrom(data, extensionRegistry)).BuildParsed(); }
    public static TransferResponse ParseFrom(byte[] data) { return ((Builder) CreateBuilder().MergeFrom(data)).BuildParsed(); }
    public static TransferResponse ParseFrom(byte[] data, pb::ExtensionRegistry extensionRegistry) { return ((Builder) CreateBuilder().MergeFrom(data, extensionRegistry)).BuildParsed(); }
    public static TransferResponse ParseFrom(global::System.IO.Stream input) { return ((Builder) CreateBuilder().MergeFrom(input)).BuildParsed(); }
    public static TransferResponse ParseFrom(global::System.IO.Stream input, pb::ExtensionRegistry extensionRegistry) { return ((Builder) CreateBuilder().MergeFrom(input, extensionRegistry)).BuildParsed(); }
    public static TransferResponse ParseFrom(pb::ICodedInputStream input) { return ((Builder) CreateBuilder().MergeFrom(input)).BuildParsed(); }
    public static TransferResponse ParseFrom(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) { return ((Builder) CreateBuilder().MergeFrom(input, extensionRegistry)).BuildParsed(); }
    /// <summary>
    /// The delimited form reads a varint length first, so a stream of responses can be read one at
    /// a time.
    /// </summary>
    public static TransferResponse ParseDelimitedFrom(global::System.IO.Stream input) { return CreateBuilder().MergeDelimitedFrom(input).BuildParsed(); }
    public static TransferResponse ParseDelimitedFrom(global::System.IO.Stream input, pb::ExtensionRegistry extensionRegistry) { return CreateBuilder().MergeDelimitedFrom(input, extensionRegistry).BuildParsed(); }
    /// <summary>
    /// There is no repeated field to freeze. The message stays unchangeable because only its
    /// Builder writes the fields.
    /// </summary>
    private TransferResponse MakeReadOnly() {
      return this; }
    public static Builder CreateBuilder() { return new Builder(); }
    public override Builder ToBuilder() { return CreateBuilder(this); }
    public override Builder CreateBuilderForType() { return new Builder(); }
    public static Builder CreateBuilder(TransferResponse prototype) { return new Builder(prototype); }
    public sealed partial class Builder : pb::GeneratedBuilder<TransferResponse, Builder> {
      protected override Builder ThisBuilder { get { return this; } }
      /// <summary>
      /// The Builder starts from the shared default instance and copies only when the first setter
      /// runs.
      /// </summary>
      public Builder() { result = DefaultInstance; resultIsReadOnly = true; }
      /// <summary>
      /// The prototype is shared until the first write, so a ToBuilder call costs no copy by
      /// itself.
      /// </summary>
      internal Builder(TransferResponse cloneFrom) { result = cloneFrom; resultIsReadOnly = true; }
      private bool resultIsReadOnly;
      private TransferResponse result;
      private TransferResponse PrepareBuilder() {
        // The flag is cleared before MergeFrom(original) for the same reason as in
        // TransferRequest: that MergeFrom calls PrepareBuilder again.
        if (resultIsReadOnly) { TransferResponse original = result; result = new TransferResponse(); resultIsReadOnly = false; MergeFrom(original); }
        return result; }
      public override bool IsInitialized { get { return result.IsInitialized; } }
      protected override TransferResponse MessageBeingBuilt { get { return PrepareBuilder(); } }
      /// <summary>
      /// Clear also drops the required id, so the result fails IsInitialized until TransferId is
      /// set again.
      /// </summary>
      public override Builder Clear() { result = DefaultInstance; resultIsReadOnly = true; return this; }
      /// <summary>
      /// Sharing a read-only result is fine, because both builders copy before writing.
      /// </summary>
      public override Builder Clone() { if (resultIsReadOnly) { return new Builder(result); } else { return new Builder().MergeFrom(result); } }
      public override pbd::MessageDescriptor DescriptorForType { get { return global::PelvaVio.Client.Communications.Proto.TransferResponse.Descriptor; } }
      public override TransferResponse DefaultInstanceForType { get { return global::PelvaVio.Client.Communications.Proto.TransferResponse.DefaultInstance; } }
      /// <summary>
      /// BuildPartial returns the result even without TransferId. Only BuildParsed and the base
      /// class Build check IsInitialized.
      /// </summary>
      public override TransferResponse BuildPartial() { if (resultIsReadOnly) { return result; } resultIsReadOnly = true; return result.MakeReadOnly(); }
      public override Builder MergeFrom(pb::IMessage other) { if (other is TransferResponse) { return MergeFrom((TransferResponse) other); } else { base.MergeFrom(other); return this; } }
      /// <summary>
      /// Only fields set in other are copied over. Example: a builder holding id "x" and offset 10
      /// merges a message with offset 20 alone; the result is id "x", offset 20.
      /// </summary>
      public override Builder MergeFrom(TransferResponse other) {
        // Merging the default instance is skipped before any copy is made.
        if (other == global::PelvaVio.Client.Communications.Proto.TransferResponse.DefaultInstance) return this;
        PrepareBuilder();
        if (other.HasTransferId) { TransferId = other.TransferId; }
        if (other.HasTransferState) { TransferState = other.TransferState; }
        if (other.HasTransferOffset) { TransferOffset = other.TransferOffset; }
        this.MergeUnknownFields(other.UnknownFields);
        return this; }
      public override Builder MergeFrom(pb::ICodedInputStream input) { return MergeFrom(input, pb::ExtensionRegistry.Empty); }
      public override Builder MergeFrom(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
        PrepareBuilder();
        // Unknown fields are gathered lazily, as in the other messages, starting from any already
        // held.
        pb::UnknownFieldSet.Builder unknownFields = null;
        uint tag;
        string field_name;
        while (input.ReadTag(out tag, out field_name)) {
          if(tag == 0 && field_name != null) {
            // The ordinal binary search depends on the sorted name array, which maps
            // "transfer_state" to tag 16.
            int field_ordinal = global::System.Array.BinarySearch(_transferResponseFieldNames, field_name, global::System.StringComparer.Ordinal);
            if(field_ordinal >= 0) tag = _transferResponseFieldTags[field_ordinal];
            else {
              if (unknownFields == null) { unknownFields = pb::UnknownFieldSet.CreateBuilder(this.UnknownFields); }
              ParseUnknownField(input, unknownFields, extensionRegistry, tag, field_name);
              continue;
            }
          }
          switch (tag) {
            // Tag 0 without a name cannot be a field, so parsing stops with an exception.
            case 0: { throw pb::InvalidProtocolBufferException.InvalidTag(); }
            default: {
              // An end-group tag ends this message's part of the input and returns to the caller.
              if (pb::WireFormat.IsEndGroupTag(tag)) { if (unknownFields != null) { this.UnknownFields = unknownFields.Build(); } return this; }
              if (unknownFields == null) { unknownFields = pb::UnknownFieldSet.CreateBuilder(this.UnknownFields); }
              // Unrecognised numeric tags are kept so they can be written out again.
              ParseUnknownField(input, unknownFields, extensionRegistry, tag, field_name);
              break; }
            // A repeated transfer_id in the input leaves the last value read.
            case 10: { result.hasTransferId = input.ReadString(ref result.transferId_); break; }
            // Numbers not defined in TransferState do not set HasTransferState; they are kept as
            // an unknown varint under field 2.
            case 16: { object unknown; if(input.ReadEnum(ref result.transferState_, out unknown)) { result.hasTransferState = true; } else if(unknown is int) { if (unknownFields == null) { unknownFields = pb::UnknownFieldSet.CreateBuilder(this.UnknownFields); } unknownFields.MergeVarintField(2, (ulong)(int)unknown); } break; }
            // The offset is read as a signed 64-bit varint; a later occurrence overwrites an
            // earlier one.
            case 24: { result.hasTransferOffset = input.ReadInt64(ref result.transferOffset_); break; }
          }
        }
        // The gathered unknown fields replace the held set only when at least one was found.
        if (unknownFields != null) { this.UnknownFields = unknownFields.Build(); }
        return this; }
      public bool HasTransferId { get { return result.hasTransferId; } }
      public string TransferId { get { return result.TransferId; } set { SetTransferId(value); } }
      /// <summary>
      /// Null is rejected, so TransferId never holds null. An empty string is allowed and still
      /// counts as present, which satisfies IsInitialized.
      /// </summary>
      public Builder SetTransferId(string value) { pb::ThrowHelper.ThrowIfNull(value, "value"); PrepareBuilder(); result.hasTransferId = true; result.transferId_ = value; return this; }
      /// <summary>
      /// Clearing TransferId makes the builder's result fail IsInitialized again.
      /// </summary>
      public Builder ClearTransferId() { PrepareBuilder(); result.hasTransferId = false; result.transferId_ = ""; return this; }
      public bool HasTransferState { get { return result.hasTransferState; } }
      public global::PelvaVio.Client.Communications.Proto.TransferState TransferState { get { return result.TransferState; } set { SetTransferState(value); } }
      /// <summary>
      /// Any TransferState value can be set, and setting INPROGRESS explicitly still marks the
      /// field as present.
      /// </summary>
      public Builder SetTransferState(global::PelvaVio.Client.Communications.Proto.TransferState value) { PrepareBuilder(); result.hasTransferState = true; result.transferState_ = value; return this; }
      public Builder ClearTransferState() { PrepareBuilder(); result.hasTransferState = false; result.transferState_ = global::PelvaVio.Client.Communications.Proto.TransferState.INPROGRESS; return this; }
      public bool HasTransferOffset { get { return result.hasTransferOffset; } }
      public long TransferOffset { get { return result.TransferOffset; } set { SetTransferOffset(value); } }
      /// <summary>
      /// Negative offsets are accepted here; nothing in this class limits the range.
      /// </summary>
      public Builder SetTransferOffset(long value) { PrepareBuilder(); result.hasTransferOffset = true; result.transferOffset_ = value; return this; }
      public Builder ClearTransferOffset() { PrepareBuilder(); result.hasTransferOffset = false; result.transferOffset_ = 0L; return this; }
    }
    /// <summary>
    /// This forces the Transfer holder's static setup before Descriptor or the accessor table is
    /// read.
    /// </summary>
    static TransferResponse() { object.ReferenceEquals(global::PelvaVio.Client.Communications.Proto.Generated.Transfer.Descriptor, null); }
  }
  public sealed partial class TransferBytesRequest : pb::GeneratedMessage<TransferBytesRequest, TransferBytesRequest.Builder> {
    /// <summary>
    /// TransferBytesRequest carries a required transfer id, an optional offset, an optional
    /// checksum string and an optional raw byte payload. Its field numbers are 1, 2, 3 and 8, so
    /// the payload is written after the other three.
    /// </summary>
    private TransferBytesRequest() { }
    private static readonly TransferBytesRequest defaultInstance = new TransferBytesRequest().MakeReadOnly();
    /// <summary>
    /// Ordinal order puts "bytes" first and "transfer_offset" last, which the name lookup in
    /// MergeFrom depends on.
    /// </summary>
    private static readonly string[] _transferBytesRequestFieldNames = new string[] { "bytes", "md5_bytes", "transfer_id", "transfer_offset" };
    /// <summary>
    /// 66 = 8*8+2 is the length-delimited payload, 26 = 3*8+2 the checksum string, 10 = 1*8+2 the
    /// id, and 16 = 2*8+0 the offset as a varint. Each fits in one byte because it is below 128.
    /// </summary>
    private static readonly uint[] _transferBytesRequestFieldTags = new uint[] { 66, 26, 10, 16 };
    public static TransferBytesRequest DefaultInstance { get { return defaultInstance; } }
    public override TransferBytesRequest DefaultInstanceForType { get { return DefaultInstance; } }
    protected override TransferBytesRequest ThisMessage { get { return this; } }
    public static pbd::MessageDescriptor Descriptor { get { return global::PelvaVio.Client.Communications.Proto.Generated.Transfer.internal__static_PelvaVio_Client_ProtoBuffers_TransferBytesRequest__Descriptor; } }
    protected override pb::FieldAccess.FieldAccessorTable<TransferBytesRequest, TransferBytesRequest.Builder> InternalFieldAccessors { get { return global::PelvaVio.Client.Communications.Proto.Generated.Transfer.internal__static_PelvaVio_Client_ProtoBuffers_TransferBytesRequest__FieldAccessorTable; } }
    public const int TransferIdFieldNumber = 1;
    private bool hasTransferId;
    /// <summary>
    /// The id starts empty and unset; IsInitialized requires it to be set.
    /// </summary>
    private string transferId_ = "";
    public bool HasTransferId { get { return hasTransferId; } }
    public string TransferId { get { return transferId_; } }
    public const int TransferOffsetFieldNumber = 2;
    private bool hasTransferOffset;
    /// <summary>
    /// The offset is signed 64-bit and reads 0 while unset.
    /// </summary>
    private long transferOffset_ = 0L;
    public bool HasTransferOffset { get { return hasTransferOffset; } }
    public long TransferOffset { get { return transferOffset_; } }
    public const int Md5BytesFieldNumber = 3;
    private bool hasMd5Bytes;
    /// <summary>
    /// The checksum is kept as a string, sent length-delimited under tag 26, and never null because
    /// its setter rejects null.
    /// </summary>
    private string md5Bytes_ = "";
    public bool HasMd5Bytes { get { return hasMd5Bytes; } }
    public string Md5Bytes { get { return md5Bytes_; } }
    public const int BytesFieldNumber = 8;
    private bool hasBytes;
    /// <summary>
    /// The payload reads as ByteString.Empty while unset and after ClearBytes; HasBytes tells that
    /// apart from an explicitly empty payload.
    /// </summary>
    private pb::ByteString bytes_ = pb::ByteString.Empty;
    public bool HasBytes { get { return hasBytes; } }
    public pb::ByteString Bytes { get { return bytes_; } }
    /// <summary>
    /// Only transfer_id is required. A parsed message without it is rejected by BuildParsed, while
    /// BuildPartial still returns it.
    /// </summary>
    public override bool IsInitialized { get {
      if (!hasTransferId) return false;
      return true; } }
    public override void WriteTo(pb::ICodedOutputStream output) {
      int size = SerializedSize;
      string[] field_names = _transferBytesRequestFieldNames;
      // Fields are written in number order, with names taken from sorted indexes 2, 3, 1 and 0 in
      // turn.
      if (hasTransferId) { output.WriteString(1, field_names[2], TransferId); }
      if (hasTransferOffset) { output.WriteInt64(2, field_names[3], TransferOffset); }
      if (hasMd5Bytes) { output.WriteString(3, field_names[1], Md5Bytes); }
      // WriteBytes writes a length prefix followed by the raw bytes unchanged.
      if (hasBytes) { output.WriteBytes(8, field_names[0], Bytes); }
      UnknownFields.WriteTo(output);
    }
    /// <summary>
    /// The value -1 means the size has not been computed yet.
    /// </summary>
    private int memoizedSerializedSize = -1;
    public override int SerializedSize { get {
      int size = memoizedSerializedSize;
      if (size != -1) return size;
      size = 0;
      if (hasTransferId) { size += pb::CodedOutputStream.ComputeStringSize(1, TransferId); }
      if (hasTransferOffset) { size += pb::CodedOutputStream.ComputeInt64Size(2, TransferOffset); }
      if (hasMd5Bytes) { size += pb::CodedOutputStream.ComputeStringSize(3, Md5Bytes); }
      // For example, a 1000-byte payload costs one tag byte, a two-byte length varint (1000 needs
      // two 7-bit groups) and 1000 data bytes, 1003 in all.
      if (hasBytes) { size += pb::CodedOutputStream.ComputeBytesSize(8, Bytes); }
      // Kept unknown fields count toward the size so it matches WriteTo exactly.
      size += UnknownFields.SerializedSize;
      memoizedSerializedSize = size;
      return size; } }
    /// <summary>
    /// Each overload parses into a fresh Builder and finishes with BuildParsed, which rejects a
    /// missing transfer_id.
    /// </summary>
    public static TransferBytesRequest ParseFrom(pb::ByteString data) { return ((Builder) CreateBuilder().MergeFrom(data)).BuildParsed(); }
    public static TransferBytesRequest ParseFrom(pb::ByteString data, pb::ExtensionRegistry extensionRegistry) { return ((Builder) CreateBuilder().MergeFrom(data, extensionRegistry)).BuildParsed(); }
    public static TransferBytesRequest ParseFrom(byte[] data) { return ((Builder) CreateBuilder().MergeFrom(data)).BuildParsed(); }
    public static TransferBytesRequest ParseFrom(byte[] data, pb::ExtensionRegistry extensionRegistry) { return ((Builder) CreateBuilder().MergeFrom(data, extensionRegistry)).BuildParsed(); }
    public static TransferBytesRequest ParseFrom(global::System.IO.Stream input) { return ((Builder) CreateBuilder().MergeFrom(input)).BuildParsed(); }
    public static TransferBytesRequest ParseFrom(global::System.IO.Stream input, pb::ExtensionRegistry extensionRegistry) { return ((Builder) CreateBuilder().MergeFrom(input, extensionRegistry)).BuildParsed(); }
    public static TransferBytesRequest ParseFrom(pb::ICodedInputStream input) { return ((Builder) CreateBuilder().MergeFrom(input)).BuildParsed(); }
    public static TransferBytesRequest ParseFrom(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) { return ((Builder) CreateBuilder().MergeFrom(input, extensionRegistry)).BuildParsed(); }
    /// <summary>
    /// The delimited form reads a varint length first, so requests can be read one after another
    /// from a single stream.
    /// </summary>
    public static TransferBytesRequest ParseDelimitedFrom(global::System.IO.Stream input) { return CreateBuilder().MergeDelimitedFrom(input).BuildParsed(); }
    public static TransferBytesRequest ParseDelimitedFrom(global::System.IO.Stream input, pb::ExtensionRegistry extensionRegistry) { return CreateBuilder().MergeDelimitedFrom(input, extensionRegistry).BuildParsed(); }
    /// <summary>
    /// No repeated field needs freezing here.
    /// </summary>
    private TransferBytesRequest MakeReadOnly() {
      return this; }
    public static Builder CreateBuilder() { return new Builder(); }
    public override Builder ToBuilder() { return CreateBuilder(this); }
    public override Builder CreateBuilderForType() { return new Builder(); }
    public static Builder CreateBuilder(TransferBytesRequest prototype) { return new Builder(prototype); }
    public sealed partial class Builder : pb::GeneratedBuilder<TransferBytesRequest, Builder> {
      protected override Builder ThisBuilder { get { return this; } }
      /// <summary>
      /// The Builder starts from the shared default instance and copies on the first write.
      /// </summary>
      public Builder() { result = DefaultInstance; resultIsReadOnly = true; }
      /// <summary>
      /// The prototype is shared, not copied, until a setter runs.
      /// </summary>
      internal Builder(TransferBytesRequest cloneFrom) { result = cloneFrom; resultIsReadOnly = true; }
      private bool resultIsReadOnly;
      private TransferBytesRequest result;
      private TransferBytesRequest PrepareBuilder() {
        // Copy-on-write, with the flag cleared before the merge so the nested PrepareBuilder call
        // does not restart the copy.
        if (resultIsReadOnly) { TransferBytesRequest original = result; result = new TransferBytesRequest(); resultIsReadOnly = false; MergeFrom(original); }
        return result; }
      public override bool IsInitialized { get { return result.IsInitialized; } }
      protected override TransferBytesRequest MessageBeingBuilt { get { return PrepareBuilder(); } }
      /// <summary>
      /// Clear removes the payload and the required id together.
      /// </summary>
      public override Builder Clear() { result = DefaultInstance; resultIsReadOnly = true; return this; }
      /// <summary>
      /// The clone shares a read-only result, or else receives a field-by-field copy.
      /// </summary>
      public override Builder Clone() { if (resultIsReadOnly) { return new Builder(result); } else { return new Builder().MergeFrom(result); } }
      public override pbd::MessageDescriptor DescriptorForType { get { return global::PelvaVio.Client.Communications.Proto.TransferBytesRequest.Descriptor; } }
      public override TransferBytesRequest DefaultInstanceForType { get { return global::PelvaVio.Client.Communications.Proto.TransferBytesRequest.DefaultInstance; } }
      /// <summary>
      /// BuildPartial does not require transfer_id, and it returns the same instance until a later
      /// change.
      /// </summary>
      public override TransferBytesRequest BuildPartial() { if (resultIsReadOnly) { return result; } resultIsReadOnly = true; return result.MakeReadOnly(); }
      public override Builder MergeFrom(pb::IMessage other) { if (other is TransferBytesRequest) { return MergeFrom((TransferBytesRequest) other); } else { base.MergeFrom(other); return this; } }
      /// <summary>
      /// Fields set in other overwrite the ones here. The payload is replaced whole, not appended
      /// to.
      /// </summary>
      public override Builder MergeFrom(TransferBytesRequest other) {
        // The default instance contributes nothing, so the copy is skipped.
        if (other == global::PelvaVio.Client.Communications.Proto.TransferBytesRequest.DefaultInstance) return this;
        PrepareBuilder();
        if (other.HasTransferId) { TransferId = other.TransferId; }
        if (other.HasTransferOffset) { TransferOffset = other.TransferOffset; }
        if (other.HasMd5Bytes) { Md5Bytes = other.Md5Bytes; }
        if (other.HasBytes) { Bytes = other.Bytes; }
        this.MergeUnknownFields(other.UnknownFields);
        return this; }
      public override Builder MergeFrom(pb::ICodedInputStream input) { return MergeFrom(input, pb::ExtensionRegistry.Empty); }
      /// <summary>
      /// Parsing follows the same loop as the other messages; unknown fields are gathered lazily.
      /// </summary>
      public override Builder MergeFrom(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
        PrepareBuilder();
        pb::UnknownFieldSet.Builder unknownFields = null;
        uint tag;
        string field_name;
        while (input.ReadTag(out tag, out field_name)) {
          if(tag == 0 && field_name != null) {
            // The name lookup depends on the ordinal order of _transferBytesRequestFieldNames.
            int field_ordinal = global::System.Array.BinarySearch(_transferBytesRequestFieldNames, field_name, global::System.StringComparer.Ordinal);
            if(field_ordinal >= 0) tag = _transferBytesRequestFieldTags[field_ordinal];
            else {
              if (unknownFields == null) { unknownFields = pb::UnknownFieldSet.CreateBuilder(this.UnknownFields); }
              ParseUnknownField(input, unknownFields, extensionRegistry, tag, field_name);
              continue;
            }
          }
          switch (tag) {
            // A bare tag 0 is invalid input and throws.
            case 0: { throw pb::InvalidProtocolBufferException.InvalidTag(); }
            default: {
              // An end-group tag returns control to an enclosing group reader.
              if (pb::WireFormat.IsEndGroupTag(tag)) { if (unknownFields != null) { this.UnknownFields = unknownFields.Build(); } return this; }
              if (unknownFields == null) { unknownFields = pb::UnknownFieldSet.CreateBuilder(this.UnknownFields); }
              // Unrecognised numbered fields are kept for rewriting.
              ParseUnknownField(input, unknownFields, extensionRegistry, tag, field_name);
              break; }
            // A transfer_id seen twice keeps the last value.
            case 10: { result.hasTransferId = input.ReadString(ref result.transferId_); break; }
            // The offset is read as a varint into a signed 64-bit value.
            case 16: { result.hasTransferOffset = input.ReadInt64(ref result.transferOffset_); break; }
            // The checksum string is read length-delimited under tag 26.
            case 26: { result.hasMd5Bytes = input.ReadString(ref result.md5Bytes_); break; }
            // The payload is read whole from its length prefix; a repeated occurrence replaces the
            // earlier one.
            case 66: { result.hasBytes = input.ReadBytes(ref result.bytes_); break; }
          }
        }
        // Unknown fields are stored back only if some were found.
        if (unknownFields != null) { this.UnknownFields = unknownFields.Build(); }
        return this; }
      public bool HasTransferId { get { return result.hasTransferId; } }
      public string TransferId { get { return result.TransferId; } set { SetTransferId(value); } }
      /// <summary>
      /// Null is rejected; an empty id still counts as set.
      /// </summary>
      public Builder SetTransferId(string value) { pb::ThrowHelper.ThrowIfNull(value, "value"); PrepareBuilder(); result.hasTransferId = true; result.transferId_ = value; return this; }
      public Builder ClearTransferId() { PrepareBuilder(); result.hasTransferId = false; result.transferId_ = ""; return this; }
      public bool HasTransferOffset { get { return result.hasTransferOffset; } }
      public long TransferOffset { get { return result.TransferOffset; } set { SetTransferOffset(value); } }
      /// <summary>
      /// This marks the offset present, even when the value is 0.
      /// </summary>
      public Builder SetTransferOffset(long value) { PrepareBuilder(); result.hasTransferOffset = true; result.transferOffset_ = value; return this; }
      public Builder ClearTransferOffset() { PrepareBuilder(); result.hasTransferOffset = false; result.transferOffset_ = 0L; return this; }
      public bool HasMd5Bytes { get { return result.hasMd5Bytes; } }
      public string Md5Bytes { get { return result.Md5Bytes; } set { SetMd5Bytes(value); } }
      /// <summary>
      /// A null checksum throws, while an empty one is written as a zero-length field.
      /// </summary>
      public Builder SetMd5Bytes(string value) { pb::ThrowHelper.ThrowIfNull(value, "value"); PrepareBuilder(); result.hasMd5Bytes = true; result.md5Bytes_ = value; return this; }
      public Builder ClearMd5Bytes() { PrepareBuilder(); result.hasMd5Bytes = false; result.md5Bytes_ = ""; return this; }
      public bool HasBytes { get { return result.hasBytes; } }
      public pb::ByteString Bytes { get { return result.Bytes; } set { SetBytes(value); } }
      /// <summary>
      /// Null is rejected. An empty ByteString is allowed and still counts as present, so field 8
      /// is then written with length 0.
      /// </summary>
      public Builder SetBytes(pb::ByteString value) { pb::ThrowHelper.ThrowIfNull(value, "value"); PrepareBuilder(); result.hasBytes = true; result.bytes_ = value; return this; }
      /// <summary>
      /// After ClearBytes, Bytes reads ByteString.Empty and field 8 is no longer written.
      /// </summary>
      public Builder ClearBytes() { PrepareBuilder(); result.hasBytes = false; result.bytes_ = pb::ByteString.Empty; return this; }
    }
    /// <summary>
    /// This forces the Transfer holder's static setup before the descriptor lookups.
    /// </summary>
    static TransferBytesRequest() { object.ReferenceEquals(global::PelvaVio.Client.Communications.Proto.Generated.Transfer.Descriptor, null); }
  }
  public sealed partial class CompleteTransferRequest : pb::GeneratedMessage<CompleteTransferRequest, CompleteTransferRequest.Builder> {
    /// <summary>
    /// CompleteTransferRequest carries only a required transfer id as field 1.
    /// </summary>
    private CompleteTransferRequest() { }
    private static readonly CompleteTransferRequest defaultInstance = new CompleteTransferRequest().MakeReadOnly();
    /// <summary>
    /// With one name, the binary search in MergeFrom matches only "transfer_id".
    /// </summary>
    private static readonly string[] _completeTransferRequestFieldNames = new string[] { "transfer_id" };
    /// <summary>
    /// 10 is field 1, length-delimited (1*8+2).
    /// </summary>
    private static readonly uint[] _completeTransferRequestFieldTags = new uint[] { 10 };
    public static CompleteTransferRequest DefaultInstance { get { return defaultInstance; } }
    public override CompleteTransferRequest DefaultInstanceForType { get { return DefaultInstance; } }
    protected override CompleteTransferRequest ThisMessage { get { return this; } }
    public static pbd::MessageDescriptor Descriptor { get { return global::PelvaVio.Client.Communications.Proto.Generated.Transfer.internal__static_PelvaVio_Client_ProtoBuffers_CompleteTransferRequest__Descriptor; } }
    protected override pb::FieldAccess.FieldAccessorTable<CompleteTransferRequest, CompleteTransferRequest.Builder> InternalFieldAccessors { get { return global::PelvaVio.Client.Communications.Proto.Generated.Transfer.internal__static_PelvaVio_Client_ProtoBuffers_CompleteTransferRequest__FieldAccessorTable; } }
    public const int TransferIdFieldNumber = 1;
    private bool hasTransferId;
    /// <summary>
    /// The id starts empty and unset.
    /// </summary>
    private string transferId_ = "";
    public bool HasTransferId { get { return hasTransferId; } }
    public string TransferId { get { return transferId_; } }
    /// <summary>
    /// A message without transfer_id fails here, so ParseFrom rejects such input.
    /// </summary>
    public override bool IsInitialized { get {
      if (!hasTransferId) return false;
      return true; } }
    public override void WriteTo(pb::ICodedOutputStream output) {
      int size = SerializedSize;
      string[] field_names = _completeTransferRequestFieldNames;
      // This message is only ever the id followed by any kept unknown fields.
      if (hasTransferId) { output.WriteString(1, field_names[0], TransferId); }
      UnknownFields.WriteTo(output);
    }
    /// <summary>
    /// The value -1 means the size has not been computed yet.
    /// </summary>
    private int memoizedSerializedSize = -1;
    public override int SerializedSize { get {
      int size = memoizedSerializedSize;
      if (size != -1) return size;
      size = 0;
      // For example, an id of 36 ASCII characters costs 1 tag byte, 1 length byte and 36 bytes, 38
      // in all.
      if (hasTransferId) { size += pb::CodedOutputStream.ComputeStringSize(1, TransferId); }
      size += UnknownFields.SerializedSize;
      memoizedSerializedSize = size;
      return size; } }
    /// <summary>
    /// The parse overloads all end in BuildParsed and thus require the id.
    /// </summary>
    public static CompleteTransferRequest ParseFrom(pb::ByteString data) { return ((Builder) CreateBuilder().MergeFrom(data)).BuildParsed(); }
    public static CompleteTransferRequest ParseFrom(pb::ByteString data, pb::ExtensionRegistry extensionRegistry) { return ((Builder) CreateBuilder().MergeFrom(data, extensionRegistry)).BuildParsed(); }
    public static CompleteTransferRequest ParseFrom(byte[] data) { return ((Builder) CreateBuilder().MergeFrom(data)).BuildParsed(); }
    public static CompleteTransferRequest ParseFrom(byte[] data, pb::ExtensionRegistry extensionRegistry) { return ((Builder) CreateBuilder().MergeFrom(data, extensionRegistry)).BuildParsed(); }
    public static CompleteTransferRequest ParseFrom(global::System.IO.Stream input) { return ((Builder) CreateBuilder().MergeFrom(input)).BuildParsed(); }
    public static CompleteTransferRequest ParseFrom(global::System.IO.Stream input, pb::ExtensionRegistry extensionRegistry) { return ((Builder) CreateBuilder().MergeFrom(input, extensionRegistry)).BuildParsed(); }
    public static CompleteTransferRequest ParseFrom(pb::ICodedInputStream input) { return ((Builder) CreateBuilder().MergeFrom(input)).BuildParsed(); }
    public static CompleteTransferRequest ParseFrom(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) { return ((Builder) CreateBuilder().MergeFrom(input, extensionRegistry)).BuildParsed(); }
    /// <summary>
    /// The delimited form reads a varint length before the message bytes.
    /// </summary>
    public static CompleteTransferRequest ParseDelimitedFrom(global::System.IO.Stream input) { return CreateBuilder().MergeDelimitedFrom(input).BuildParsed(); }
    public static CompleteTransferRequest ParseDelimitedFrom(global::System.IO.Stream input, pb::ExtensionRegistry extensionRegistry) { return CreateBuilder().MergeDelimitedFrom(input, extensionRegistry).BuildParsed(); }
    /// <summary>
    /// Nothing needs freezing; the message has no list field.
    /// </summary>
    private CompleteTransferRequest MakeReadOnly() {
      return this; }
    public static Builder CreateBuilder() { return new Builder(); }
    public override Builder ToBuilder() { return CreateBuilder(this); }
    public override Builder CreateBuilderForType() { return new Builder(); }
    public static Builder CreateBuilder(CompleteTransferRequest prototype) { return new Builder(prototype); }
    public sealed partial class Builder : pb::GeneratedBuilder<CompleteTransferRequest, Builder> {
      protected override Builder ThisBuilder { get { return this; } }
      /// <summary>
      /// A new Builder shares the default instance until its first write.
      /// </summary>
      public Builder() { result = DefaultInstance; resultIsReadOnly = true; }
      /// <summary>
      /// The prototype is shared until a setter forces a copy.
      /// </summary>
      internal Builder(CompleteTransferRequest cloneFrom) { result = cloneFrom; resultIsReadOnly = true; }
      private bool resultIsReadOnly;
      private CompleteTransferRequest result;
      private CompleteTransferRequest PrepareBuilder() {
        // The read-only flag is cleared before merging, so the nested PrepareBuilder call does not
        // copy again.
        if (resultIsReadOnly) { CompleteTransferRequest original = result; result = new CompleteTransferRequest(); resultIsReadOnly = false; MergeFrom(original); }
        return result; }
      public override bool IsInitialized { get { return result.IsInitialized; } }
      protected override CompleteTransferRequest MessageBeingBuilt { get { return PrepareBuilder(); } }
      /// <summary>
      /// Clear resets to the default instance, which lacks the required id.
      /// </summary>
      public override Builder Clear() { result = DefaultInstance; resultIsReadOnly = true; return this; }
      public override Builder Clone() { if (resultIsReadOnly) { return new Builder(result); } else { return new Builder().MergeFrom(result); } }
      public override pbd::MessageDescriptor DescriptorForType { get { return global::PelvaVio.Client.Communications.Proto.CompleteTransferRequest.Descriptor; } }
      public override CompleteTransferRequest DefaultInstanceForType { get { return global::PelvaVio.Client.Communications.Proto.CompleteTransferRequest.DefaultInstance; } }
      /// <summary>
      /// This returns the result without checking for the id.
      /// </summary>
      public override CompleteTransferRequest BuildPartial() { if (resultIsReadOnly) { return result; } resultIsReadOnly = true; return result.MakeReadOnly(); }
      public override Builder MergeFrom(pb::IMessage other) { if (other is CompleteTransferRequest) { return MergeFrom((CompleteTransferRequest) other); } else { base.MergeFrom(other); return this; } }
      /// <summary>
      /// The id is overwritten only when other has one.
      /// </summary>
      public override Builder MergeFrom(CompleteTransferRequest other) {
        // Merging the empty default instance is a no-op.
        if (other == global::PelvaVio.Client.Communications.Proto.CompleteTransferRequest.DefaultInstance) return this;
        PrepareBuilder();
        if (other.HasTransferId) { TransferId = other.TransferId; }
        this.MergeUnknownFields(other.UnknownFields);
        return this; }
      public override Builder MergeFrom(pb::ICodedInputStream input) { return MergeFrom(input, pb::ExtensionRegistry.Empty); }
      /// <summary>
      /// The parse loop reads tags until the input ends, an end-group tag appears, or an invalid
      /// tag throws.
      /// </summary>
      public override Builder MergeFrom(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
        PrepareBuilder();
        pb::UnknownFieldSet.Builder unknownFields = null;
        uint tag;
        string field_name;
        while (input.ReadTag(out tag, out field_name)) {
          if(tag == 0 && field_name != null) {
            // The name lookup only finds "transfer_id"; any other name becomes an unknown field.
            int field_ordinal = global::System.Array.BinarySearch(_completeTransferRequestFieldNames, field_name, global::System.StringComparer.Ordinal);
            if(field_ordinal >= 0) tag = _completeTransferRequestFieldTags[field_ordinal];
            else {
              if (unknownFields == null) { unknownFields = pb::UnknownFieldSet.CreateBuilder(this.UnknownFields); }
              ParseUnknownField(input, unknownFields, extensionRegistry, tag, field_name);
              continue;
            }
          }
          switch (tag) {
            // A bare tag 0 is invalid input and throws.
            case 0: { throw pb::InvalidProtocolBufferException.InvalidTag(); }
            default: {
              // An end-group tag returns to the enclosing reader with the unknown fields kept so
              // far.
              if (pb::WireFormat.IsEndGroupTag(tag)) { if (unknownFields != null) { this.UnknownFields = unknownFields.Build(); } return this; }
              if (unknownFields == null) { unknownFields = pb::UnknownFieldSet.CreateBuilder(this.UnknownFields); }
              // Other numbered fields are kept as unknown fields.
              ParseUnknownField(input, unknownFields, extensionRegistry, tag, field_name);
              break; }
            // A repeated id keeps the last value read.
            case 10: { result.hasTransferId = input.ReadString(ref result.transferId_); break; }
          }
        }
        // Unknown fields are written back only when some were found.
        if (unknownFields != null) { this.UnknownFields = unknownFields.Build(); }
        return this; }
      public bool HasTransferId { get { return result.hasTransferId; } }
      public string TransferId { get { return result.TransferId; } set { SetTransferId(value); } }
      /// <summary>
      /// Null is rejected; an empty string satisfies the required check.
      /// </summary>
      public Builder SetTransferId(string value) { pb::ThrowHelper.ThrowIfNull(value, "value"); PrepareBuilder(); result.hasTransferId = true; result.transferId_ = value; return this; }
      /// <summary>
      /// After clearing, the builder's result fails IsInitialized again.
      /// </summary>
      public Builder ClearTransferId() { PrepareBuilder(); result.hasTransferId = false; result.transferId_ = ""; return this; }
    }
    /// <summary>
    /// This forces the Transfer holder's static setup first.
    /// </summary>
    static CompleteTransferRequest() { object.ReferenceEquals(global::PelvaVio.Client.Communications.Proto.Generated.Transfer.Descriptor, null); }
  }
  public sealed partial class CancelTransferRequest : pb::GeneratedMessage<CancelTransferRequest, CancelTransferRequest.Builder> {
    /// <summary>
    /// CancelTransferRequest has the same shape as CompleteTransferRequest: one required transfer
    /// id under field 1, tag 10.
    /// </summary>
    private CancelTransferRequest() { }
    private static readonly CancelTransferRequest defaultInstance = new CancelTransferRequest().MakeReadOnly();
    /// <summary>
    /// The single sorted name lets the name lookup match only "transfer_id".
    /// </summary>
    private static readonly string[] _cancelTransferRequestFieldNames = new string[] { "transfer_id" };
    private static readonly uint[] _cancelTransferRequestFieldTags = new uint[] { 10 };
    public static CancelTransferRequest DefaultInstance { get { return defaultInstance; } }
    public override CancelTransferRequest DefaultInstanceForType { get { return DefaultInstance; } }
    protected override CancelTransferRequest ThisMessage { get { return this; } }
    public static pbd::MessageDescriptor Descriptor { get { return global::PelvaVio.Client.Communications.Proto.Generated.Transfer.internal__static_PelvaVio_Client_ProtoBuffers_CancelTransferRequest__Descriptor; } }
    protected override pb::FieldAccess.FieldAccessorTable<CancelTransferRequest, CancelTransferRequest.Builder> InternalFieldAccessors { get { return global::PelvaVio.Client.Communications.Proto.Generated.Transfer.internal__static_PelvaVio_Client_ProtoBuffers_CancelTransferRequest__FieldAccessorTable; } }
    public const int TransferIdFieldNumber = 1;
    private bool hasTransferId;
    /// <summary>
    /// The id starts empty and unset.
    /// </summary>
    private string transferId_ = "";
    public bool HasTransferId { get { return hasTransferId; } }
    public string TransferId { get { return transferId_; } }
    /// <summary>
    /// Without transfer_id, ParseFrom rejects the input through BuildParsed.
    /// </summary>
    public override bool IsInitialized { get {
      if (!hasTransferId) return false;
      return true; } }
    public override void WriteTo(pb::ICodedOutputStream output) {
      int size = SerializedSize;
      string[] field_names = _cancelTransferRequestFieldNames;
      // The id is written with name index 0, followed by any kept unknown fields.
      if (hasTransferId) { output.WriteString(1, field_names[0], TransferId); }
      UnknownFields.WriteTo(output);
    }
    /// <summary>
    /// The size is computed once and cached, with -1 meaning not yet computed.
    /// </summary>
    private int memoizedSerializedSize = -1;
    public override int SerializedSize { get {
      int size = memoizedSerializedSize;
      if (size != -1) return size;
      size = 0;
      // A set id costs its tag byte, its length varint and its UTF-8 bytes.
      if (hasTransferId) { size += pb::CodedOutputStream.ComputeStringSize(1, TransferId); }
      size += UnknownFields.SerializedSize;
      memoizedSerializedSize = size;
      return size; } }
    /// <summary>
    /// All parse overloads require the id to be present.
    /// </summary>
    public static CancelTransferRequest ParseFrom(pb::ByteString data) { return ((Builder) CreateBuilder().MergeFrom(data)).BuildParsed(); }
    public static CancelTransferRequest ParseFrom(pb::ByteString data, pb::ExtensionRegistry extensionRegistry) { return ((Builder) CreateBuilder().MergeFrom(data, extensionRegistry)).BuildParsed(); }
    public static CancelTransferRequest ParseFrom(byte[] data) { return ((Builder) CreateBuilder().MergeFrom(data)).BuildParsed(); }
    public static CancelTransferRequest ParseFrom(byte[] data, pb::ExtensionRegistry extensionRegistry) { return ((Builder) CreateBuilder().MergeFrom(data, extensionRegistry)).BuildParsed(); }
    public static CancelTransferRequest ParseFrom(global::System.IO.Stream input) { return ((Builder) CreateBuilder().MergeFrom(input)).BuildParsed(); }
    public static CancelTransferRequest ParseFrom(global::System.IO.Stream input, pb::ExtensionRegistry extensionRegistry) { return ((Builder) CreateBuilder().MergeFrom(input, extensionRegistry)).BuildParsed(); }
    public static CancelTransferRequest ParseFrom(pb::ICodedInputStream input) { return ((Builder) CreateBuilder().MergeFrom(input)).BuildParsed(); }
    public static CancelTransferRequest ParseFrom(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) { return ((Builder) CreateBuilder().MergeFrom(input, extensionRegistry)).BuildParsed(); }
    public static CancelTransferRequest ParseDelimitedFrom(global::System.IO.Stream input) { return CreateBuilder().MergeDelimitedFrom(input).BuildParsed(); }
    public static CancelTransferRequest ParseDelimitedFrom(global::System.IO.Stream input, pb::ExtensionRegistry extensionRegistry) { return CreateBuilder().MergeDelimitedFrom(input, extensionRegistry).BuildParsed(); }
    /// <summary>
    /// There is no list field to freeze.
    /// </summary>
    private CancelTransferRequest MakeReadOnly() {
      return this; }
    public static Builder CreateBuilder() { return new Builder(); }
    public override Builder ToBuilder() { return CreateBuilder(this); }
    public override Builder CreateBuilderForType() { return new Builder(); }
    public static Builder CreateBuilder(CancelTransferRequest prototype) { return new Builder(prototype); }
    public sealed partial class Builder : pb::GeneratedBuilder<CancelTransferRequest, Builder> {
      protected override Builder ThisBuilder { get { return this; } }
      /// <summary>
      /// The Builder shares the default instance until its first write.
      /// </summary>
      public Builder() { result = DefaultInstance; resultIsReadOnly = true; }
      internal Builder(CancelTransferRequest cloneFrom) { result = cloneFrom; resultIsReadOnly = true; }
      private bool resultIsReadOnly;
      private CancelTransferRequest result;
      private CancelTransferRequest PrepareBuilder() {
        // The copy is made on first write, with the flag cleared before the merge.
        if (resultIsReadOnly) { CancelTransferRequest original = result; result = new CancelTransferRequest(); resultIsReadOnly = false; MergeFrom(original); }
        return result; }
      public override bool IsInitialized { get { return result.IsInitialized; } }
      protected override CancelTransferRequest MessageBeingBuilt { get { return PrepareBuilder(); } }
      /// <summary>
      /// Clear drops the id, so the result is no longer initialized.
      /// </summary>
      public override Builder Clear() { result = DefaultInstance; resultIsReadOnly = true; return this; }
      public override Builder Clone() { if (resultIsReadOnly) { return new Builder(result); } else { return new Builder().MergeFrom(result); } }
      public override pbd::MessageDescriptor DescriptorForType { get { return global::PelvaVio.Client.Communications.Proto.CancelTransferRequest.Descriptor; } }
      public override CancelTransferRequest DefaultInstanceForType { get { return global::PelvaVio.Client.Communications.Proto.CancelTransferRequest.DefaultInstance; } }
      /// <summary>
      /// BuildPartial returns the result even without an id.
      /// </summary>
      public override CancelTransferRequest BuildPartial() { if (resultIsReadOnly) { return result; } resultIsReadOnly = true; return result.MakeReadOnly(); }
      public override Builder MergeFrom(pb::IMessage other) { if (other is CancelTransferRequest) { return MergeFrom((CancelTransferRequest) other); } else { base.MergeFrom(other); return this; } }
      /// <summary>
      /// Only a set id in other overwrites the one here.
      /// </summary>
      public override Builder MergeFrom(CancelTransferRequest other) {
        // The default instance is skipped without a copy.
        if (other == global::PelvaVio.Client.Communications.Proto.CancelTransferRequest.DefaultInstance) return this;
        PrepareBuilder();
        if (other.HasTransferId) { TransferId = other.TransferId; }
        this.MergeUnknownFields(other.UnknownFields);
        return this; }
      public override Builder MergeFrom(pb::ICodedInputStream input) { return MergeFrom(input, pb::ExtensionRegistry.Empty); }
      /// <summary>
      /// The same tag loop as the other messages; unknown fields are preserved.
      /// </summary>
      public override Builder MergeFrom(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
        PrepareBuilder();
        pb::UnknownFieldSet.Builder unknownFields = null;
        uint tag;
        string field_name;
        while (input.ReadTag(out tag, out field_name)) {
          if(tag == 0 && field_name != null) {
            int field_ordinal = global::System.Array.BinarySearch(_cancelTransferRequestFieldNames, field_name, global::System.StringComparer.Ordinal);
            if(field_ordinal >= 0) tag = _cancelTransferRequestFieldTags[field_ordinal];
            else {
              if (unknownFields == null) { unknownFields = pb::UnknownFieldSet.CreateBuilder(this.UnknownFields); }
              ParseUnknownField(input, unknownFields, extensionRegistry, tag, field_name);
              continue;
            }
          }
          switch (tag) {
            // A bare tag 0 aborts the parse.
            case 0: { throw pb::InvalidProtocolBufferException.InvalidTag(); }
            default: {
              // An end-group tag ends this message's part of a group read.
              if (pb::WireFormat.IsEndGroupTag(tag)) { if (unknownFields != null) { this.UnknownFields = unknownFields.Build(); } return this; }
              if (unknownFields == null) { unknownFields = pb::UnknownFieldSet.CreateBuilder(this.UnknownFields); }
              ParseUnknownField(input, unknownFields, extensionRegistry, tag, field_name);
              break; }
            // The last transfer_id in the input wins.
            case 10: { result.hasTransferId = input.ReadString(ref result.transferId_); break; }
          }
        }
        // Unknown fields are kept only if any were read.
        if (unknownFields != null) { this.UnknownFields = unknownFields.Build(); }
        return this; }
      public bool HasTransferId { get { return result.hasTransferId; } }
      public string TransferId { get { return result.TransferId; } set { SetTransferId(value); } }
      /// <summary>
      /// Null throws; an empty id counts as set.
      /// </summary>
      public Builder SetTransferId(string value) { pb::ThrowHelper.ThrowIfNull(value, "value"); PrepareBuilder(); result.hasTransferId = true; result.transferId_ = value; return this; }
      public Builder ClearTransferId() { PrepareBuilder(); result.hasTransferId = false; result.transferId_ = ""; return this; }
    }
    /// <summary>
    /// This forces the Transfer holder's static setup before the descriptor is read.
    /// </summary>
    static CancelTransferRequest() { object.ReferenceEquals(global::PelvaVio.Client.Communications.Proto.Generated.Transfer.Descriptor, null); }
  }
  public sealed partial class DownloadRequest : pb::GeneratedMessage<DownloadRequest, DownloadRequest.Builder> {
    /// <summary>
    /// DownloadRequest has the same fields as TransferRequest, except that field 1 is a single
    /// optional transfer id string instead of a repeated document id list. Unlike the other
    /// transfer-id messages, it does not require the id. DownloadResponse embeds it as its next
    /// field.
    /// </summary>
    private DownloadRequest() { }
    private static readonly DownloadRequest defaultInstance = new DownloadRequest().MakeReadOnly();
    /// <summary>
    /// With the names in ordinal order, "transfer_id" sorts last, so WriteTo takes field 1's name
    /// from index 5.
    /// </summary>
    private static readonly string[] _downloadRequestFieldNames = new string[] { "compressed_length", "flags", "md5_check_sum", "modified", "original_length", "transfer_id" };
    /// <summary>
    /// 32 = 4*8 varint compressed_length, 16 = 2*8 varint flags, 50 = 6*8+2 checksum, 42 = 5*8+2
    /// nested modified, 24 = 3*8 varint original_length, 10 = 1*8+2 transfer_id.
    /// </summary>
    private static readonly uint[] _downloadRequestFieldTags = new uint[] { 32, 16, 50, 42, 24, 10 };
    public static DownloadRequest DefaultInstance { get { return defaultInstance; } }
    public override DownloadRequest DefaultInstanceForType { get { return DefaultInstance; } }
    protected override DownloadRequest ThisMessage { get { return this; } }
    public static pbd::MessageDescriptor Descriptor { get { return global::PelvaVio.Client.Communications.Proto.Generated.Transfer.internal__static_PelvaVio_Client_ProtoBuffers_DownloadRequest__Descriptor; } }
    protected override pb::FieldAccess.FieldAccessorTable<DownloadRequest, DownloadRequest.Builder> InternalFieldAccessors { get { return global::PelvaVio.Client.Communications.Proto.Generated.Transfer.internal__static_PelvaVio_Client_ProtoBuffers_DownloadRequest__FieldAccessorTable; } }
    public const int TransferIdFieldNumber = 1;
    private bool hasTransferId;
    /// <summary>
    /// The id is optional here and reads as empty while unset.
    /// </summary>
    private string transferId_ = "";
    public bool HasTransferId { get { return hasTransferId; } }
    public string TransferId { get { return transferId_; } }
    public const int FlagsFieldNumber = 2;
    private bool hasFlags;
    /// <summary>
    /// Flags reads NORMAL while unset; only HasFlags shows whether it was sent.
    /// </summary>
    private global::PelvaVio.Client.Communications.Proto.TransferFlags flags_ = global::PelvaVio.Client.Communications.Proto.TransferFlags.NORMAL;
    public bool HasFlags { get { return hasFlags; } }
    public global::PelvaVio.Client.Communications.Proto.TransferFlags Flags { get { return flags_; } }
    public const int OriginalLengthFieldNumber = 3;
    private bool hasOriginalLength;
    /// <summary>
    /// Both lengths are signed 64-bit varints; negative values cost ten bytes.
    /// </summary>
    private long originalLength_ = 0L;
    public bool HasOriginalLength { get { return hasOriginalLength; } }
    public long OriginalLength { get { return originalLength_; } }
    public const int CompressedLengthFieldNumber = 4;
    private bool hasCompressedLength;
    private long compressedLength_ = 0L;
    public bool HasCompressedLength { get { return hasCompressedLength; } }
    public long CompressedLength { get { return compressedLength_; } }
    public const int ModifiedFieldNumber = 5;
    private bool hasModified;
    /// <summary>
    /// This stays null until set; the getter substitutes DateTime.DefaultInstance.
    /// </summary>
    private global::PelvaVio.Client.Communications.Proto.Generated.DateTime modified_;
    public bool HasModified { get { return hasModified; } }
    public global::PelvaVio.Client.Communications.Proto.Generated.DateTime Modified { get { return modified_ ?? global::PelvaVio.Client.Communications.Proto.Generated.DateTime.DefaultInstance; } }
    public const int Md5CheckSumFieldNumber = 6;
    private bool hasMd5CheckSum;
    /// <summary>
    /// The checksum is never null, because its setter rejects null.
    /// </summary>
    private string md5CheckSum_ = "";
    public bool HasMd5CheckSum { get { return hasMd5CheckSum; } }
    public string Md5CheckSum { get { return md5CheckSum_; } }
    /// <summary>
    /// Only a present Modified is checked, so an empty DownloadRequest is valid. This is also what
    /// DownloadResponse's check relies on for its next field.
    /// </summary>
    public override bool IsInitialized { get {
      if (HasModified) { if (!Modified.IsInitialized) return false; }
      return true; } }
    public override void WriteTo(pb::ICodedOutputStream output) {
      int size = SerializedSize;
      string[] field_names = _downloadRequestFieldNames;
      // Fields are written in number order; field 1 uses name index 5, field 5 uses index 3.
      if (hasTransferId) { output.WriteString(1, field_names[5], TransferId); }
      if (hasFlags) { output.WriteEnum(2, field_names[1], (int) Flags, Flags); }
      if (hasOriginalLength) { output.WriteInt64(3, field_names[4], OriginalLength); }
      if (hasCompressedLength) { output.WriteInt64(4, field_names[0], CompressedLength); }
      // The nested timestamp goes out with a length prefix from its own size.
      if (hasModified) { output.WriteMessage(5, field_names[3], Modified); }
      if (hasMd5CheckSum) { output.WriteString(6, field_names[2], Md5CheckSum); }
      UnknownFields.WriteTo(output);
    }
    /// <summary>
    /// The value -1 means the size is not yet computed; a Builder never changes a message after
    /// handing it out, so the cache stays valid.
    /// </summary>
    private int memoizedSerializedSize = -1;
    public override int SerializedSize { get {
      int size = memoizedSerializedSize;
      if (size != -1) return size;
      size = 0;
      // For example, an id "d1" costs a tag byte, a length byte and 2 bytes, 4 in all.
      if (hasTransferId) { size += pb::CodedOutputStream.ComputeStringSize(1, TransferId); }
      if (hasFlags) { size += pb::CodedOutputStream.ComputeEnumSize(2, (int) Flags); }
      // OriginalLength 300 costs 3 bytes: one tag byte and a two-byte varint.
      if (hasOriginalLength) { size += pb::CodedOutputStream.ComputeInt64Size(3, OriginalLength); }
      if (hasCompressedLength) { size += pb::CodedOutputStream.ComputeInt64Size(4, CompressedLength); }
      // This counts the tag, the length prefix and Modified's own size.
      if (hasModified) { size += pb::CodedOutputStream.ComputeMessageSize(5, Modified); }
      if (hasMd5CheckSum) { size += pb::CodedOutputStream.ComputeStringSize(6, Md5CheckSum); }
      size += UnknownFields.SerializedSize;
      memoizedSerializedSize = size;
      return size; } }
    /// <summary>
    /// Every overload parses into a fresh Builder and ends in BuildParsed, which rejects only an
    /// invalid nested Modified.
    /// </summary>
    public static DownloadRequest ParseFrom(pb::ByteString data) { return ((Builder) CreateBuilder().MergeFrom(data)).BuildParsed(); }
    public static DownloadRequest ParseFrom(pb::ByteString data, pb::ExtensionRegistry extensionRegistry) { return ((Builder) CreateBuilder().MergeFrom(data, extensionRegistry)).BuildParsed(); }
    public static DownloadRequest ParseFrom(byte[] data) { return ((Builder) CreateBuilder().MergeFrom(data)).BuildParsed(); }
    public static DownloadRequest ParseFrom(byte[] data, pb::ExtensionRegistry extensionRegistry) { return ((Builder) CreateBuilder().MergeFrom(data, extensionRegistry)).BuildParsed(); }
    public static DownloadRequest ParseFrom(global::System.IO.Stream input) { return ((Builder) CreateBuilder().MergeFrom(input)).BuildParsed(); }
    public static DownloadRequest ParseFrom(global::System.IO.Stream input, pb::ExtensionRegistry extensionRegistry) { return ((Builder) CreateBuilder().MergeFrom(input, extensionRegistry)).BuildParsed(); }
    public static DownloadRequest ParseFrom(pb::ICodedInputStream input) { return ((Builder) CreateBuilder().MergeFrom(input)).BuildParsed(); }
    public static DownloadRequest ParseFrom(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) { return ((Builder) CreateBuilder().MergeFrom(input, extensionRegistry)).BuildParsed(); }
    /// <summary>
    /// The delimited form reads a varint byte count first.
    /// </summary>
    public static DownloadRequest ParseDelimitedFrom(global::System.IO.Stream input) { return CreateBuilder().MergeDelimitedFrom(input).BuildParsed(); }
    public static DownloadRequest ParseDelimitedFrom(global::System.IO.Stream input, pb::ExtensionRegistry extensionRegistry) { return CreateBuilder().MergeDelimitedFrom(input, extensionRegistry).BuildParsed(); }
    /// <summary>
    /// There is no list to freeze; only the Builder writes the fields.
    /// </summary>
    private DownloadRequest MakeReadOnly() {
      return this; }
    public static Builder CreateBuilder() { return new Builder(); }
    public override Builder ToBuilder() { return CreateBuilder(this); }
    public override Builder CreateBuilderForType() { return new Builder(); }
    public static Builder CreateBuilder(DownloadRequest prototype) { return new Builder(prototype); }
    public sealed partial class Builder : pb::GeneratedBuilder<DownloadRequest, Builder> {
      protected override Builder ThisBuilder { get { return this; } }
      /// <summary>
      /// The Builder starts from the default instance and copies on the first write.
      /// </summary>
      public Builder() { result = DefaultInstance; resultIsReadOnly = true; }
      /// <summary>
      /// The prototype is shared until a setter runs.
      /// </summary>
      internal Builder(DownloadRequest cloneFrom) { result = cloneFrom; resultIsReadOnly = true; }
      private bool resultIsReadOnly;
      private DownloadRequest result;
      private DownloadRequest PrepareBuilder() {
        // Copy-on-write; the flag is cleared before the merge so PrepareBuilder is not re-entered
        // with it set.
        if (resultIsReadOnly) { DownloadRequest original = result; result = new DownloadRequest(); resultIsReadOnly = false; MergeFrom(original); }
        return result; }
      public override bool IsInitialized { get { return result.IsInitialized; } }
      protected override DownloadRequest MessageBeingBuilt { get { return PrepareBuilder(); } }
      /// <summary>
      /// Clear drops every field, including unknown ones.
      /// </summary>
      public override Builder Clear() { result = DefaultInstance; resultIsReadOnly = true; return this; }
      public override Builder Clone() { if (resultIsReadOnly) { return new Builder(result); } else { return new Builder().MergeFrom(result); } }
      public override pbd::MessageDescriptor DescriptorForType { get { return global::PelvaVio.Client.Communications.Proto.DownloadRequest.Descriptor; } }
      public override DownloadRequest DefaultInstanceForType { get { return global::PelvaVio.Client.Communications.Proto.DownloadRequest.DefaultInstance; } }
      /// <summary>
      /// BuildPartial returns the result unchecked; repeated calls return the same instance.
      /// </summary>
      public override DownloadRequest BuildPartial() { if (resultIsReadOnly) { return result; } resultIsReadOnly = true; return result.MakeReadOnly(); }
      public override Builder MergeFrom(pb::IMessage other) { if (other is DownloadRequest) { return MergeFrom((DownloadRequest) other); } else { base.MergeFrom(other); return this; } }
      /// <summary>
      /// Set fields of other overwrite the ones here, and Modified is merged field by field through
      /// MergeModified.
      /// </summary>
      public override Builder MergeFrom(DownloadRequest other) {
        // Merging the default instance does nothing.
        if (other == global::PelvaVio.Client.Communications.Proto.DownloadRequest.DefaultInstance) return this;
        PrepareBuilder();
        if (other.HasTransferId) { TransferId = other.TransferId; }
        if (other.HasFlags) { Flags = other.Flags; }
        if (other.HasOriginalLength) { OriginalLength = other.OriginalLength; }
        if (other.HasCompressedLength) { CompressedLength = other.CompressedLength; }
        if (other.HasModified) { MergeModified(other.Modified); }
        if (other.HasMd5CheckSum) { Md5CheckSum = other.Md5CheckSum; }
        this.MergeUnknownFields(other.UnknownFields);
        return this; }
      public override Builder MergeFrom(pb::ICodedInputStream input) { return MergeFrom(input, pb::ExtensionRegistry.Empty); }
      /// <summary>
      /// Parsing follows the TransferRequest loop, except that field 1 is a single string.
      /// </summary>
      public override Builder MergeFrom(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
        PrepareBuilder();
        pb::UnknownFieldSet.Builder unknownFields = null;
        uint tag;
        string field_name;
        while (input.ReadTag(out tag, out field_name)) {
          if(tag == 0 && field_name != null) {
            // The name lookup relies on the ordinal order of _downloadRequestFieldNames.
            int field_ordinal = global::System.Array.BinarySearch(_downloadRequestFieldNames, field_name, global::System.StringComparer.Ordinal);
            if(field_ordinal >= 0) tag = _downloadRequestFieldTags[field_ordinal];
            else {
              if (unknownFields == null) { unknownFields = pb::UnknownFieldSet.CreateBuilder(this.UnknownFields); }
              ParseUnknownField(input, unknownFields, extensionRegistry, tag, field_name);
              continue;
            }
          }
          switch (tag) {
            // A bare tag 0 throws.
            case 0: { throw pb::InvalidProtocolBufferException.InvalidTag(); }
            default: {
              // An end-group tag stops this message's parse and returns.
              if (pb::WireFormat.IsEndGroupTag(tag)) { if (unknownFields != null) { this.UnknownFields = unknownFields.Build(); } return this; }
              if (unknownFields == null) { unknownFields = pb::UnknownFieldSet.CreateBuilder(this.UnknownFields); }
              // Unknown numbered fields are kept for rewriting.
              ParseUnknownField(input, unknownFields, extensionRegistry, tag, field_name);
              break; }
            // A repeated transfer_id keeps the last value.
            case 10: { result.hasTransferId = input.ReadString(ref result.transferId_); break; }
            // An undefined flag number is kept as an unknown varint under field 2 and does not set
            // HasFlags.
            case 16: { object unknown; if(input.ReadEnum(ref result.flags_, out unknown)) { result.hasFlags = true; } else if(unknown is int) { if (unknownFields == null) { unknownFields = pb::UnknownFieldSet.CreateBuilder(this.UnknownFields); } unknownFields.MergeVarintField(2, (ulong)(int)unknown); } break; }
            case 24: { result.hasOriginalLength = input.ReadInt64(ref result.originalLength_); break; }
            case 32: { result.hasCompressedLength = input.ReadInt64(ref result.compressedLength_); break; }
            // A second modified field is merged into the first; the setter marks HasModified.
            case 42: { global::PelvaVio.Client.Communications.Proto.Generated.DateTime.Builder subBuilder = global::PelvaVio.Client.Communications.Proto.Generated.DateTime.CreateBuilder(); if (result.hasModified) { subBuilder.MergeFrom(Modified); } input.ReadMessage(subBuilder, extensionRegistry); Modified = subBuilder.BuildPartial(); break; }
            // The checksum is read as a length-delimited string.
            case 50: { result.hasMd5CheckSum = input.ReadString(ref result.md5CheckSum_); break; }
          }
        }
        // Gathered unknown fields replace the held set only if some were found.
        if (unknownFields != null) { this.UnknownFields = unknownFields.Build(); }
        return this; }
      public bool HasTransferId { get { return result.hasTransferId; } }
      public string TransferId { get { return result.TransferId; } set { SetTransferId(value); } }
      /// <summary>
      /// Null is rejected; an empty id is allowed and counts as present.
      /// </summary>
      public Builder SetTransferId(string value) { pb::ThrowHelper.ThrowIfNull(value, "value"); PrepareBuilder(); result.hasTransferId = true; result.transferId_ = value; return this; }
      public Builder ClearTransferId() { PrepareBuilder(); result.hasTransferId = false; result.transferId_ = ""; return this; }
      public bool HasFlags { get { return result.hasFlags; } }
      public global::PelvaVio.Client.Communications.Proto.TransferFlags Flags { get { return result.Flags; } set { SetFlags(value); } }
      /// <summary>
      /// Setting NORMAL explicitly still marks the flags as present.
      /// </summary>
      public Builder SetFlags(global::PelvaVio.Client.Communications.Proto.TransferFlags value) { PrepareBuilder(); result.hasFlags = true; result.flags_ = value; return this; }
      public Builder ClearFlags() { PrepareBuilder(); result.hasFlags = false; result.flags_ = global::PelvaVio.Client.Communications.Proto.TransferFlags.NORMAL; return this; }
      public bool HasOriginalLength { get { return result.hasOriginalLength; } }
      public long OriginalLength { get { return result.OriginalLength; } set { SetOriginalLength(value); } }
      public Builder SetOriginalLength(long value) { PrepareBuilder(); result.hasOriginalLength = true; result.originalLength_ = value; return this; }
      public Builder ClearOriginalLength() { PrepareBuilder(); result.hasOriginalLength = false; result.originalLength_ = 0L; return this; }
      public bool HasCompressedLength { get { return result.hasCompressedLength; } }
      public long CompressedLength { get { return result.CompressedLength; } set { SetCompressedLength(value); } }
      public Builder SetCompressedLength(long value) { PrepareBuilder(); result.hasCompressedLength = true; result.compressedLength_ = value; return this; }
      public Builder ClearCompressedLength() { PrepareBuilder(); result.hasCompressedLength = false; result.compressedLength_ = 0L; return this; }
      public bool HasModified { get { return result.hasModified; } }
      public global::PelvaVio.Client.Communications.Proto.Generated.DateTime Modified { get { return result.Modified; } set { SetModified(value); } }
      /// <summary>
      /// This replaces Modified outright.
      /// </summary>
      public Builder SetModified(global::PelvaVio.Client.Communications.Proto.Generated.DateTime value) { pb::ThrowHelper.ThrowIfNull(value, "value"); PrepareBuilder(); result.hasModified = true; result.modified_ = value; return this; }
      /// <summary>
      /// Build on the nested builder runs that builder's own initialization check first.
      /// </summary>
      public Builder SetModified(global::PelvaVio.Client.Communications.Proto.Generated.DateTime.Builder builderForValue) { pb::ThrowHelper.ThrowIfNull(builderForValue, "builderForValue"); PrepareBuilder(); result.hasModified = true; result.modified_ = builderForValue.Build(); return this; }
      /// <summary>
      /// Merges into an existing non-default Modified, or otherwise stores value as it is;
      /// HasModified ends up true.
      /// </summary>
      public Builder MergeModified(global::PelvaVio.Client.Communications.Proto.Generated.DateTime value) { pb::ThrowHelper.ThrowIfNull(value, "value"); PrepareBuilder(); if (result.hasModified && result.modified_ != global::PelvaVio.Client.Communications.Proto.Generated.DateTime.DefaultInstance) { result.modified_ = global::PelvaVio.Client.Communications.Proto.Generated.DateTime.CreateBuilder(result.modified_).MergeFrom(value).BuildPartial(); } else { result.modified_ = value; } result.hasModified = true; return this; }
      /// <summary>
      /// The field is set back to null; the getter returns the default DateTime.
      /// </summary>
      public Builder ClearModified() { PrepareBuilder(); result.hasModified = false; result.modified_ = null; return this; }
      public bool HasMd5CheckSum { get { return result.hasMd5CheckSum; } }
      public string Md5CheckSum { get { return result.Md5CheckSum; } set { SetMd5CheckSum(value); } }
      public Builder SetMd5CheckSum(string value) { pb::ThrowHelper.ThrowIfNull(value, "value"); PrepareBuilder(); result.hasMd5CheckSum = true; result.md5CheckSum_ = value; return this; }
      public Builder ClearMd5CheckSum() { PrepareBuilder(); result.hasMd5CheckSum = false; result.md5CheckSum_ = ""; return this; }
    }
    /// <summary>
    /// This forces the Transfer holder's static setup first.
    /// </summary>
    static DownloadRequest() { object.ReferenceEquals(global::PelvaVio.Client.Communications.Proto.Generated.Transfer.Descriptor, null); }
  }
  public sealed partial class DownloadResponse : pb::GeneratedMessage<DownloadResponse, DownloadResponse.Builder> {
    /// <summary>
    /// DownloadResponse carries an optional TransferState, an optional nested DownloadRequest
    /// called next, and an optional byte payload. None of them is required.
    /// </summary>
    private DownloadResponse() { }
    private static readonly DownloadResponse defaultInstance = new DownloadResponse().MakeReadOnly();
    /// <summary>
    /// Sorted names: bytes, next, transfer_state.
    /// </summary>
    private static readonly string[] _downloadResponseFieldNames = new string[] { "bytes", "next", "transfer_state" };
    /// <summary>
    /// 26 = 3*8+2 bytes, 18 = 2*8+2 nested next, 8 = 1*8+0 transfer_state as a varint.
    /// </summary>
    private static readonly uint[] _downloadResponseFieldTags = new uint[] { 26, 18, 8 };
    public static DownloadResponse DefaultInstance { get { return defaultInstance; } }
    public override DownloadResponse DefaultInstanceForType { get { return DefaultInstance; } }
    protected override DownloadResponse ThisMessage { get { return this; } }
    public static pbd::MessageDescriptor Descriptor { get { return global::PelvaVio.Client.Communications.Proto.Generated.Transfer.internal__static_PelvaVio_Client_ProtoBuffers_DownloadResponse__Descriptor; } }
    protected override pb::FieldAccess.FieldAccessorTable<DownloadResponse, DownloadResponse.Builder> InternalFieldAccessors { get { return global::PelvaVio.Client.Communications.Proto.Generated.Transfer.internal__static_PelvaVio_Client_ProtoBuffers_DownloadResponse__FieldAccessorTable; } }
    public const int TransferStateFieldNumber = 1;
    private bool hasTransferState;
    /// <summary>
    /// TransferState reads INPROGRESS while unset, here as in TransferResponse.
    /// </summary>
    private global::PelvaVio.Client.Communications.Proto.TransferState transferState_ = global::PelvaVio.Client.Communications.Proto.TransferState.INPROGRESS;
    public bool HasTransferState { get { return hasTransferState; } }
    public global::PelvaVio.Client.Communications.Proto.TransferState TransferState { get { return transferState_; } }
    public const int NextFieldNumber = 2;
    private bool hasNext;
    /// <summary>
    /// This stays null until set; the getter below returns DownloadRequest.DefaultInstance instead.
    /// </summary>
    private global::PelvaVio.Client.Communications.Proto.DownloadRequest next_;
    public bool HasNext { get { return hasNext; } }
    /// <summary>
    /// Next never returns null; HasNext tells an absent next request from an empty one.
    /// </summary>
    public global::PelvaVio.Client.Communications.Proto.DownloadRequest Next { get { return next_ ?? global::PelvaVio.Client.Communications.Proto.DownloadRequest.DefaultInstance; } }
    public const int BytesFieldNumber = 3;
    private bool hasBytes;
    /// <summary>
    /// The payload reads ByteString.Empty while unset.
    /// </summary>
    private pb::ByteString bytes_ = pb::ByteString.Empty;
    public bool HasBytes { get { return hasBytes; } }
    public pb::ByteString Bytes { get { return bytes_; } }
    /// <summary>
    /// Only a present Next is checked. Its check in turn covers Next's own Modified, so an invalid
    /// timestamp two levels down makes this response fail.
    /// </summary>
    public override bool IsInitialized { get {
      if (HasNext) { if (!Next.IsInitialized) return false; }
      return true; } }
    public override void WriteTo(pb::ICodedOutputStream output) {
      int size = SerializedSize;
      string[] field_names = _downloadResponseFieldNames;
      // Field 1 uses name index 2, field 2 index 1, field 3 index 0.
      if (hasTransferState) { output.WriteEnum(1, field_names[2], (int) TransferState, TransferState); }
      // The nested request is written with a length prefix taken from its own SerializedSize.
      if (hasNext) { output.WriteMessage(2, field_names[1], Next); }
      if (hasBytes) { output.WriteBytes(3, field_names[0], Bytes); }
      UnknownFields.WriteTo(output);
    }
    /// <summary>
    /// The value -1 means the size is not yet computed.
    /// </summary>
    private int memoizedSerializedSize = -1;
    public override int SerializedSize { get {
      int size = memoizedSerializedSize;
      if (size != -1) return size;
      size = 0;
      if (hasTransferState) { size += pb::CodedOutputStream.ComputeEnumSize(1, (int) TransferState); }
      // This counts tag 18, the length prefix and the nested request's own cached size.
      if (hasNext) { size += pb::CodedOutputStream.ComputeMessageSize(2, Next); }
      // For example, a 200-byte payload costs 1 tag byte, 2 length bytes and 200 data bytes, 203
      // in all.
      if (hasBytes) { size += pb::CodedOutputStream.ComputeBytesSize(3, Bytes); }
      size += UnknownFields.SerializedSize;
      memoizedSerializedSize = size;
      return size; } }
    /// <summary>
    /// Each overload parses into a new Builder and ends in BuildParsed, which applies the nested
    /// check on Next.
    /// </summary>
    public static DownloadResponse ParseFrom(pb::ByteString data) { return ((Builder) CreateBuilder().MergeFrom(data)).BuildParsed(); }
    public static DownloadResponse ParseFrom(pb::ByteString data, pb::ExtensionRegistry extensionRegistry) { return ((Builder) CreateBuilder().MergeFrom(data, extensionRegistry)).BuildParsed(); }
    public static DownloadResponse ParseFrom(byte[] data) { return ((Builder) CreateBuilder().MergeFrom(data)).BuildParsed(); }
    public static DownloadResponse ParseFrom(byte[] data, pb::ExtensionRegistry extensionRegistry) { return ((Builder) CreateBuilder().MergeFrom(data, extensionRegistry)).BuildParsed(); }
    public static DownloadResponse ParseFrom(global::System.IO.Stream input) { return ((Builder) CreateBuilder().MergeFrom(input)).BuildParsed(); }
    public static DownloadResponse ParseFrom(global::System.IO.Stream input, pb::ExtensionRegistry extensionRegistry) { return ((Builder) CreateBuilder().MergeFrom(input, extensionRegistry)).BuildParsed(); }
    public static DownloadResponse ParseFrom(pb::ICodedInputStream input) { return ((Builder) CreateBuilder().MergeFrom(input)).BuildParsed(); }
    public static DownloadResponse ParseFrom(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) { return ((Builder) CreateBuilder().MergeFrom(input, extensionRegistry)).BuildParsed(); }
    /// <summary>
    /// The delimited form reads a varint length first.
    /// </summary>
    public static DownloadResponse ParseDelimitedFrom(global::System.IO.Stream input) { return CreateBuilder().MergeDelimitedFrom(input).BuildParsed(); }
    public static DownloadResponse ParseDelimitedFrom(global::System.IO.Stream input, pb::ExtensionRegistry extensionRegistry) { return CreateBuilder().MergeDelimitedFrom(input, extensionRegistry).BuildParsed(); }
    /// <summary>
    /// There is no list field to freeze.
    /// </summary>
    private DownloadResponse MakeReadOnly() {
      return this; }
    public static Builder CreateBuilder() { return new Builder(); }
    public override Builder ToBuilder() { return CreateBuilder(this); }
    public override Builder CreateBuilderForType() { return new Builder(); }
    public static Builder CreateBuilder(DownloadResponse prototype) { return new Builder(prototype); }
    public sealed partial class Builder : pb::GeneratedBuilder<DownloadResponse, Builder> {
      protected override Builder ThisBuilder { get { return this; } }
      /// <summary>
      /// The Builder starts from the shared default instance and copies on its first write.
      /// </summary>
      public Builder() { result = DefaultInstance; resultIsReadOnly = true; }
      /// <summary>
      /// The prototype is shared until a setter forces a copy.
      /// </summary>
      internal Builder(DownloadResponse cloneFrom) { result = cloneFrom; resultIsReadOnly = true; }
      private bool resultIsReadOnly;
      private DownloadResponse result;
      private DownloadResponse PrepareBuilder() {
        // The flag is cleared before merging the original, so the nested PrepareBuilder call does
        // not copy again.
        if (resultIsReadOnly) { DownloadResponse original = result; result = new DownloadResponse(); resultIsReadOnly = false; MergeFrom(original); }
        return result; }
      public override bool IsInitialized { get { return result.IsInitialized; } }
      protected override DownloadResponse MessageBeingBuilt { get { return PrepareBuilder(); } }
      /// <summary>
      /// Clear resets every field, including next and the payload.
      /// </summary>
      public override Builder Clear() { result = DefaultInstance; resultIsReadOnly = true; return this; }
      public override Builder Clone() { if (resultIsReadOnly) { return new Builder(result); } else { return new Builder().MergeFrom(result); } }
      public override pbd::MessageDescriptor DescriptorForType { get { return global::PelvaVio.Client.Communications.Proto.DownloadResponse.Descriptor; } }
      public override DownloadResponse DefaultInstanceForType { get { return global::PelvaVio.Client.Communications.Proto.DownloadResponse.DefaultInstance; } }
      /// <summary>
      /// BuildPartial does not run the nested check on Next.
      /// </summary>
      public override DownloadResponse BuildPartial() { if (resultIsReadOnly) { return result; } resultIsReadOnly = true; return result.MakeReadOnly(); }
      public override Builder MergeFrom(pb::IMessage other) { if (other is DownloadResponse) { return MergeFrom((DownloadResponse) other); } else { base.MergeFrom(other); return this; } }
      /// <summary>
      /// TransferState and the payload are overwritten when set in other; Next is merged field by
      /// field through MergeNext.
      /// </summary>
      public override Builder MergeFrom(DownloadResponse other) {
        // Merging the default instance changes nothing.
        if (other == global::PelvaVio.Client.Communications.Proto.DownloadResponse.DefaultInstance) return this;
        PrepareBuilder();
        if (other.HasTransferState) { TransferState = other.TransferState; }
        if (other.HasNext) { MergeNext(other.Next); }
        if (other.HasBytes) { Bytes = other.Bytes; }
        this.MergeUnknownFields(other.UnknownFields);
        return this; }
      public override Builder MergeFrom(pb::ICodedInputStream input) { return MergeFrom(input, pb::ExtensionRegistry.Empty); }
      /// <summary>
      /// The parse loop matches the other messages; unknown fields are gathered lazily.
      /// </summary>
      public override Builder MergeFrom(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
        PrepareBuilder();
        pb::UnknownFieldSet.Builder unknownFields = null;
        uint tag;
        string field_name;
        while (input.ReadTag(out tag, out field_name)) {
          if(tag == 0 && field_name != null) {
            // The name lookup depends on the ordinal order of the three names.
            int field_ordinal = global::System.Array.BinarySearch(_downloadResponseFieldNames, field_name, global::System.StringComparer.Ordinal);
            if(field_ordinal >= 0) tag = _downloadResponseFieldTags[field_ordinal];
            else {
              if (unknownFields == null) { unknownFields = pb::UnknownFieldSet.CreateBuilder(this.UnknownFields); }
              ParseUnknownField(input, unknownFields, extensionRegistry, tag, field_name);
              continue;
            }
          }
          switch (tag) {
            // A bare tag 0 throws.
            case 0: { throw pb::InvalidProtocolBufferException.InvalidTag(); }
            default: {
              // An end-group tag returns to the enclosing reader.
              if (pb::WireFormat.IsEndGroupTag(tag)) { if (unknownFields != null) { this.UnknownFields = unknownFields.Build(); } return this; }
              if (unknownFields == null) { unknownFields = pb::UnknownFieldSet.CreateBuilder(this.UnknownFields); }
              // Unknown numbered fields are kept for rewriting.
              ParseUnknownField(input, unknownFields, extensionRegistry, tag, field_name);
              break; }
            // TransferState is field 1 here, so an undefined number is kept as an unknown varint
            // under field 1, not 2, and does not set HasTransferState.
            case 8: { object unknown; if(input.ReadEnum(ref result.transferState_, out unknown)) { result.hasTransferState = true; } else if(unknown is int) { if (unknownFields == null) { unknownFields = pb::UnknownFieldSet.CreateBuilder(this.UnknownFields); } unknownFields.MergeVarintField(1, (ulong)(int)unknown); } break; }
            // A second next field is merged into the first before the setter stores it;
            // BuildPartial defers the nested check to IsInitialized.
            case 18: { global::PelvaVio.Client.Communications.Proto.DownloadRequest.Builder subBuilder = global::PelvaVio.Client.Communications.Proto.DownloadRequest.CreateBuilder(); if (result.hasNext) { subBuilder.MergeFrom(Next); } input.ReadMessage(subBuilder, extensionRegistry); Next = subBuilder.BuildPartial(); break; }
            // A repeated payload replaces the earlier one.
            case 26: { result.hasBytes = input.ReadBytes(ref result.bytes_); break; }
          }
        }
        // Unknown fields are stored only if some were found.
        if (unknownFields != null) { this.UnknownFields = unknownFields.Build(); }
        return this; }
      public bool HasTransferState { get { return result.hasTransferState; } }
      public global::PelvaVio.Client.Communications.Proto.TransferState TransferState { get { return result.TransferState; } set { SetTransferState(value); } }
      /// <summary>
      /// Setting INPROGRESS explicitly still marks field 1 as present.
      /// </summary>
      public Builder SetTransferState(global::PelvaVio.Client.Communications.Proto.TransferState value) { PrepareBuilder(); result.hasTransferState = true; result.transferState_ = value; return this; }
      public Builder ClearTransferState() { PrepareBuilder(); result.hasTransferState = false; result.transferState_ = global::PelvaVio.Client.Communications.Proto.TransferState.INPROGRESS; return this; }
      public bool HasNext { get { return result.hasNext; } }
      public global::PelvaVio.Client.Communications.Proto.DownloadRequest Next { get { return result.Next; } set { SetNext(value); } }
      /// <summary>
      /// This replaces Next outright; null throws.
      /// </summary>
      public Builder SetNext(global::PelvaVio.Client.Communications.Proto.DownloadRequest value) { pb::ThrowHelper.ThrowIfNull(value, "value"); PrepareBuilder(); result.hasNext = true; result.next_ = value; return this; }
      /// <summary>
      /// Build runs the nested builder's own check before the value is stored.
      /// </summary>
      public Builder SetNext(global::PelvaVio.Client.Communications.Proto.DownloadRequest.Builder builderForValue) { pb::ThrowHelper.ThrowIfNull(builderForValue, "builderForValue"); PrepareBuilder(); result.hasNext = true; result.next_ = builderForValue.Build(); return this; }
      /// <summary>
      /// Merges into an existing non-default Next field by field, so a set transfer id and lengths
      /// combine; otherwise value is stored as it is. HasNext ends up true.
      /// </summary>
      public Builder MergeNext(global::PelvaVio.Client.Communications.Proto.DownloadRequest value) { pb::ThrowHelper.ThrowIfNull(value, "value"); PrepareBuilder(); if (result.hasNext && result.next_ != global::PelvaVio.Client.Communications.Proto.DownloadRequest.DefaultInstance) { result.next_ = global::PelvaVio.Client.Communications.Proto.DownloadRequest.CreateBuilder(result.next_).MergeFrom(value).BuildPartial(); } else { result.next_ = value; } result.hasNext = true; return this; }
      /// <summary>
      /// Next is set back to null; the getter then returns the default DownloadRequest.
      /// </summary>
      public Builder ClearNext() { PrepareBuilder(); result.hasNext = false; result.next_ = null; return this; }
      public bool HasBytes { get { return result.hasBytes; } }
      public pb::ByteString Bytes { get { return result.Bytes; } set { SetBytes(value); } }
      /// <summary>
      /// Null is rejected; an empty payload is still written as a zero-length field 3.
      /// </summary>
      public Builder SetBytes(pb::ByteString value) { pb::ThrowHelper.ThrowIfNull(value, "value"); PrepareBuilder(); result.hasBytes = true; result.bytes_ = value; return this; }
      public Builder ClearBytes() { PrepareBuilder(); result.hasBytes = false; result.bytes_ = pb::ByteString.Empty; return this; }
    }
    /// <summary>
    /// This forces the Transfer holder's static setup before the descriptor lookups.
    /// </summary>
    static DownloadResponse() { object.ReferenceEquals(global::PelvaVio.Client.Communications.Proto.Generated.Transfer.Descriptor, null); }
  }
}
#pragma warning restore 1591, 0612, 3021
