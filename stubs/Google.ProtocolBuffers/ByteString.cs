// Stand-in for the Google.ProtocolBuffers library, written for this project: an immutable byte
// sequence, the value type of protobuf "bytes" fields.
using System;

namespace Google.ProtocolBuffers
{
    [System.Serializable]
    public sealed class ByteString : IEquatable<ByteString>
    {
        private static readonly ByteString empty = new ByteString(new byte[0]);

        private readonly byte[] bytes;

        private ByteString(byte[] bytes)
        {
            this.bytes = bytes;
        }

        /// <summary>The empty byte string, the default of an unset bytes field.</summary>
        public static ByteString Empty
        {
            get { return empty; }
        }

        public int Length
        {
            get { return bytes.Length; }
        }

        /// <summary>Copies the array, so later changes to it do not show in the byte string.</summary>
        public static ByteString CopyFrom(byte[] bytes)
        {
            return new ByteString((byte[])bytes.Clone());
        }

        internal static ByteString FromBase64(string text)
        {
            return new ByteString(Convert.FromBase64String(text));
        }

        /// <summary>Takes the array without copying; only for arrays nobody else holds.</summary>
        internal static ByteString AttachBytes(byte[] bytes)
        {
            return bytes.Length == 0 ? empty : new ByteString(bytes);
        }

        public byte[] ToByteArray()
        {
            return (byte[])bytes.Clone();
        }

        internal string ToBase64()
        {
            return Convert.ToBase64String(bytes);
        }

        internal void WriteTo(CodedOutputStream output)
        {
            output.WriteRawBytes(bytes, 0, bytes.Length);
        }

        public bool Equals(ByteString other)
        {
            if (ReferenceEquals(other, null)) return false;
            if (ReferenceEquals(other, this)) return true;
            if (other.bytes.Length != bytes.Length) return false;
            for (int i = 0; i < bytes.Length; i++)
                if (bytes[i] != other.bytes[i]) return false;
            return true;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as ByteString);
        }

        public override int GetHashCode()
        {
            int hash = 23;
            foreach (byte b in bytes)
                hash = hash * 31 + b;
            return hash;
        }
    }
}
