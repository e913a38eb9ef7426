// Stand-in for the Google.ProtocolBuffers library, written for this project: keeps the fields of a
// parsed message that its generated code does not know, as their encoded bytes, so that writing the
// message again passes them on unchanged.
using System.IO;
using WireType = Google.ProtocolBuffers.WireFormat.WireType;

namespace Google.ProtocolBuffers
{
    [System.Serializable]
    public sealed class UnknownFieldSet
    {
        private static readonly UnknownFieldSet defaultInstance = new UnknownFieldSet(new byte[0]);

        /// <summary>The fields, each encoded with its tag, in the order they were read.</summary>
        private readonly byte[] data;

        private UnknownFieldSet(byte[] data)
        {
            this.data = data;
        }

        public static UnknownFieldSet DefaultInstance
        {
            get { return defaultInstance; }
        }

        public int SerializedSize
        {
            get { return data.Length; }
        }

        /// <summary>Writes the fields to a binary stream; text formats do not carry unknown fields.</summary>
        public void WriteTo(ICodedOutputStream output)
        {
            CodedOutputStream binary = output as CodedOutputStream;
            if (binary != null && data.Length > 0)
                binary.WriteRawBytes(data, 0, data.Length);
        }

        public static Builder CreateBuilder(UnknownFieldSet original)
        {
            return new Builder().MergeFrom(original);
        }

        public sealed class Builder
        {
            private readonly MemoryStream data = new MemoryStream();

            internal Builder()
            {
            }

            public Builder MergeFrom(UnknownFieldSet other)
            {
                if (other != null)
                    data.Write(other.data, 0, other.data.Length);
                return this;
            }

            /// <summary>Adds a varint field, e.g. an enum number that its enum type does not define.</summary>
            public Builder MergeVarintField(int number, ulong value)
            {
                WriteVarint(WireFormat.MakeTag(number, WireType.Varint));
                WriteVarint(value);
                return this;
            }

            /// <summary>Copies the field whose tag was just read from the input.</summary>
            internal void MergeFieldFrom(uint tag, CodedInputStream input)
            {
                WriteVarint(tag);
                input.CopyFieldValue(tag, data);
            }

            public UnknownFieldSet Build()
            {
                return data.Length == 0 ? defaultInstance : new UnknownFieldSet(data.ToArray());
            }

            private void WriteVarint(ulong value)
            {
                while (value > 0x7F)
                {
                    data.WriteByte((byte)((value & 0x7F) | 0x80));
                    value >>= 7;
                }
                data.WriteByte((byte)value);
            }
        }
    }
}
