// Stand-in for the Google.ProtocolBuffers library, written for this project: the base class of
// generated message classes. The generated class does the per-field work (WriteTo, SerializedSize);
// this base turns it into byte arrays, streams, delimited records, equality and text.
using System.IO;
using Google.ProtocolBuffers.Descriptors;
using Google.ProtocolBuffers.FieldAccess;
using Google.ProtocolBuffers.Serialization;

namespace Google.ProtocolBuffers
{
    [System.Serializable]
    public abstract class GeneratedMessage<TMessage, TBuilder> : IMessage<TMessage, TBuilder>
        where TMessage : GeneratedMessage<TMessage, TBuilder>
        where TBuilder : GeneratedBuilder<TMessage, TBuilder>
    {
        private UnknownFieldSet unknownFields = UnknownFieldSet.DefaultInstance;

        protected abstract TMessage ThisMessage { get; }

        /// <summary>The table built from the message's descriptor by the generated file holder.</summary>
        protected abstract FieldAccessorTable<TMessage, TBuilder> InternalFieldAccessors { get; }

        public abstract TMessage DefaultInstanceForType { get; }

        public abstract TBuilder CreateBuilderForType();

        public abstract TBuilder ToBuilder();

        /// <summary>False while a required field is missing; generated code overrides it.</summary>
        public virtual bool IsInitialized
        {
            get { return true; }
        }

        public abstract void WriteTo(ICodedOutputStream output);

        public abstract int SerializedSize { get; }

        public virtual MessageDescriptor DescriptorForType
        {
            get
            {
                FieldAccessorTable<TMessage, TBuilder> table = InternalFieldAccessors;
                return table == null ? null : table.Descriptor;
            }
        }

        public UnknownFieldSet UnknownFields
        {
            get { return unknownFields; }
        }

        internal void SetUnknownFields(UnknownFieldSet fields)
        {
            unknownFields = fields ?? UnknownFieldSet.DefaultInstance;
        }

        public byte[] ToByteArray()
        {
            byte[] result = new byte[SerializedSize];
            CodedOutputStream output = CodedOutputStream.CreateInstance(result);
            WriteTo(output);
            output.CheckNoSpaceLeft();
            return result;
        }

        public ByteString ToByteString()
        {
            return ByteString.AttachBytes(ToByteArray());
        }

        public void WriteTo(Stream output)
        {
            CodedOutputStream coded = CodedOutputStream.CreateInstance(output);
            WriteTo(coded);
            coded.Flush();
        }

        /// <summary>Writes the size as a varint, then the message, so several can follow one another.</summary>
        public void WriteDelimitedTo(Stream output)
        {
            CodedOutputStream coded = CodedOutputStream.CreateInstance(output);
            coded.WriteRawVarint32((uint)SerializedSize);
            WriteTo(coded);
            coded.Flush();
        }

        IBuilderLite IMessageLite.WeakCreateBuilderForType()
        {
            return CreateBuilderForType();
        }

        IBuilderLite IMessageLite.WeakToBuilder()
        {
            return ToBuilder();
        }

        IMessageLite IMessageLite.WeakDefaultInstanceForType
        {
            get { return DefaultInstanceForType; }
        }

        /// <summary>Two messages are equal when they are of one type and encode to the same bytes.</summary>
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(obj, this)) return true;
            TMessage other = obj as TMessage;
            if (other == null || other.GetType() != GetType()) return false;
            byte[] mine = ToByteArray(), theirs = other.ToByteArray();
            if (mine.Length != theirs.Length) return false;
            for (int i = 0; i < mine.Length; i++)
                if (mine[i] != theirs[i]) return false;
            return true;
        }

        public override int GetHashCode()
        {
            int hash = GetType().GetHashCode();
            foreach (byte b in ToByteArray())
                hash = hash * 31 + b;
            return hash;
        }

        /// <summary>The message as JSON text.</summary>
        public override string ToString()
        {
            StringWriter text = new StringWriter();
            JsonFormatWriter.CreateInstance(text).WriteMessage(this);
            return text.ToString();
        }
    }
}
