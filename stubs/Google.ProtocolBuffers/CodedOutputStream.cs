// Stand-in for the Google.ProtocolBuffers library, written for this project: writes the protobuf
// binary wire format (varints, zigzag, little-endian fixed32/fixed64, length-delimited values) to a
// stream or a flat array, and computes encoded sizes for generated SerializedSize code.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using WireType = Google.ProtocolBuffers.WireFormat.WireType;

namespace Google.ProtocolBuffers
{
    public sealed class CodedOutputStream : ICodedOutputStream
    {
        private const int DefaultBufferSize = 4096;
        private static readonly Encoding Utf8 = new UTF8Encoding(false);

        private readonly byte[] buffer;
        private readonly int limit;
        private int position;
        private readonly Stream output;

        private CodedOutputStream(byte[] buffer, int offset, int length)
        {
            this.buffer = buffer;
            position = offset;
            limit = offset + length;
        }

        private CodedOutputStream(Stream output, byte[] buffer)
        {
            this.output = output;
            this.buffer = buffer;
            limit = buffer.Length;
        }

        public static CodedOutputStream CreateInstance(Stream output)
        {
            return new CodedOutputStream(output, new byte[DefaultBufferSize]);
        }

        /// <summary>Writes into the given array; writing past its end throws.</summary>
        internal static CodedOutputStream CreateInstance(byte[] flatArray)
        {
            return new CodedOutputStream(flatArray, 0, flatArray.Length);
        }

        /// <summary>Writes what is buffered to the underlying stream.</summary>
        public void Flush()
        {
            if (output != null)
                RefreshBuffer();
        }

        internal int SpaceLeft
        {
            get
            {
                if (output != null)
                    throw new InvalidOperationException("SpaceLeft is only known when writing to a flat array.");
                return limit - position;
            }
        }

        #region Fields

        public void WriteDouble(int fieldNumber, string fieldName, double value)
        {
            WriteTag(fieldNumber, WireType.Fixed64);
            WriteDoubleNoTag(value);
        }

        public void WriteFloat(int fieldNumber, string fieldName, float value)
        {
            WriteTag(fieldNumber, WireType.Fixed32);
            WriteFloatNoTag(value);
        }

        public void WriteUInt64(int fieldNumber, string fieldName, ulong value)
        {
            WriteTag(fieldNumber, WireType.Varint);
            WriteRawVarint64(value);
        }

        public void WriteInt64(int fieldNumber, string fieldName, long value)
        {
            WriteTag(fieldNumber, WireType.Varint);
            WriteRawVarint64((ulong)value);
        }

        public void WriteInt32(int fieldNumber, string fieldName, int value)
        {
            WriteTag(fieldNumber, WireType.Varint);
            WriteInt32NoTag(value);
        }

        public void WriteFixed64(int fieldNumber, string fieldName, ulong value)
        {
            WriteTag(fieldNumber, WireType.Fixed64);
            WriteRawLittleEndian64(value);
        }

        public void WriteFixed32(int fieldNumber, string fieldName, uint value)
        {
            WriteTag(fieldNumber, WireType.Fixed32);
            WriteRawLittleEndian32(value);
        }

        public void WriteBool(int fieldNumber, string fieldName, bool value)
        {
            WriteTag(fieldNumber, WireType.Varint);
            WriteRawByte(value ? (byte)1 : (byte)0);
        }

        public void WriteString(int fieldNumber, string fieldName, string value)
        {
            WriteTag(fieldNumber, WireType.LengthDelimited);
            WriteStringNoTag(value);
        }

        public void WriteMessage(int fieldNumber, string fieldName, IMessageLite value)
        {
            WriteTag(fieldNumber, WireType.LengthDelimited);
            WriteMessageNoTag(value);
        }

        public void WriteBytes(int fieldNumber, string fieldName, ByteString value)
        {
            WriteTag(fieldNumber, WireType.LengthDelimited);
            WriteBytesNoTag(value);
        }

        public void WriteUInt32(int fieldNumber, string fieldName, uint value)
        {
            WriteTag(fieldNumber, WireType.Varint);
            WriteRawVarint32(value);
        }

        public void WriteEnum(int fieldNumber, string fieldName, int value, object rawValue)
        {
            WriteTag(fieldNumber, WireType.Varint);
            WriteInt32NoTag(value);
        }

        public void WriteSFixed32(int fieldNumber, string fieldName, int value)
        {
            WriteTag(fieldNumber, WireType.Fixed32);
            WriteRawLittleEndian32((uint)value);
        }

        public void WriteSFixed64(int fieldNumber, string fieldName, long value)
        {
            WriteTag(fieldNumber, WireType.Fixed64);
            WriteRawLittleEndian64((ulong)value);
        }

        public void WriteSInt32(int fieldNumber, string fieldName, int value)
        {
            WriteTag(fieldNumber, WireType.Varint);
            WriteRawVarint32(EncodeZigZag32(value));
        }

        public void WriteSInt64(int fieldNumber, string fieldName, long value)
        {
            WriteTag(fieldNumber, WireType.Varint);
            WriteRawVarint64(EncodeZigZag64(value));
        }

        #endregion

        #region Repeated fields (one tag per element)

        public void WriteDoubleArray(int fieldNumber, string fieldName, IEnumerable<double> list)
        {
            foreach (double v in list) WriteDouble(fieldNumber, fieldName, v);
        }

        public void WriteFloatArray(int fieldNumber, string fieldName, IEnumerable<float> list)
        {
            foreach (float v in list) WriteFloat(fieldNumber, fieldName, v);
        }

        public void WriteUInt64Array(int fieldNumber, string fieldName, IEnumerable<ulong> list)
        {
            foreach (ulong v in list) WriteUInt64(fieldNumber, fieldName, v);
        }

        public void WriteInt64Array(int fieldNumber, string fieldName, IEnumerable<long> list)
        {
            foreach (long v in list) WriteInt64(fieldNumber, fieldName, v);
        }

        public void WriteInt32Array(int fieldNumber, string fieldName, IEnumerable<int> list)
        {
            foreach (int v in list) WriteInt32(fieldNumber, fieldName, v);
        }

        public void WriteFixed64Array(int fieldNumber, string fieldName, IEnumerable<ulong> list)
        {
            foreach (ulong v in list) WriteFixed64(fieldNumber, fieldName, v);
        }

        public void WriteFixed32Array(int fieldNumber, string fieldName, IEnumerable<uint> list)
        {
            foreach (uint v in list) WriteFixed32(fieldNumber, fieldName, v);
        }

        public void WriteBoolArray(int fieldNumber, string fieldName, IEnumerable<bool> list)
        {
            foreach (bool v in list) WriteBool(fieldNumber, fieldName, v);
        }

        public void WriteStringArray(int fieldNumber, string fieldName, IEnumerable<string> list)
        {
            foreach (string v in list) WriteString(fieldNumber, fieldName, v);
        }

        public void WriteBytesArray(int fieldNumber, string fieldName, IEnumerable<ByteString> list)
        {
            foreach (ByteString v in list) WriteBytes(fieldNumber, fieldName, v);
        }

        public void WriteUInt32Array(int fieldNumber, string fieldName, IEnumerable<uint> list)
        {
            foreach (uint v in list) WriteUInt32(fieldNumber, fieldName, v);
        }

        public void WriteSFixed32Array(int fieldNumber, string fieldName, IEnumerable<int> list)
        {
            foreach (int v in list) WriteSFixed32(fieldNumber, fieldName, v);
        }

        public void WriteSFixed64Array(int fieldNumber, string fieldName, IEnumerable<long> list)
        {
            foreach (long v in list) WriteSFixed64(fieldNumber, fieldName, v);
        }

        public void WriteSInt32Array(int fieldNumber, string fieldName, IEnumerable<int> list)
        {
            foreach (int v in list) WriteSInt32(fieldNumber, fieldName, v);
        }

        public void WriteSInt64Array(int fieldNumber, string fieldName, IEnumerable<long> list)
        {
            foreach (long v in list) WriteSInt64(fieldNumber, fieldName, v);
        }

        public void WriteEnumArray<T>(int fieldNumber, string fieldName, IEnumerable<T> list)
            where T : struct, IComparable, IFormattable
        {
            foreach (T v in list)
                WriteEnum(fieldNumber, fieldName, ((IConvertible)v).ToInt32(CultureInfo.InvariantCulture), v);
        }

        public void WriteMessageArray<T>(int fieldNumber, string fieldName, IEnumerable<T> list)
            where T : IMessageLite
        {
            foreach (T v in list) WriteMessage(fieldNumber, fieldName, v);
        }

        #endregion

        #region Values without tag

        private void WriteDoubleNoTag(double value)
        {
            WriteRawLittleEndian64((ulong)BitConverter.DoubleToInt64Bits(value));
        }

        private void WriteFloatNoTag(float value)
        {
            byte[] raw = BitConverter.GetBytes(value);
            if (!BitConverter.IsLittleEndian) Array.Reverse(raw);
            WriteRawBytes(raw, 0, raw.Length);
        }

        private void WriteInt32NoTag(int value)
        {
            // Negative values are sign-extended to 64 bits, as the wire format requires.
            if (value >= 0) WriteRawVarint32((uint)value);
            else WriteRawVarint64((ulong)(long)value);
        }

        private void WriteStringNoTag(string value)
        {
            byte[] bytes = Utf8.GetBytes(value);
            WriteRawVarint32((uint)bytes.Length);
            WriteRawBytes(bytes, 0, bytes.Length);
        }

        private void WriteMessageNoTag(IMessageLite value)
        {
            WriteRawVarint32((uint)value.SerializedSize);
            value.WriteTo(this);
        }

        private void WriteBytesNoTag(ByteString value)
        {
            WriteRawVarint32((uint)value.Length);
            value.WriteTo(this);
        }

        #endregion

        #region Raw output

        internal void WriteTag(int fieldNumber, WireType type)
        {
            WriteRawVarint32(WireFormat.MakeTag(fieldNumber, type));
        }

        public void WriteRawVarint32(uint value)
        {
            while (value > 0x7F)
            {
                WriteRawByte((byte)((value & 0x7F) | 0x80));
                value >>= 7;
            }
            WriteRawByte((byte)value);
        }

        internal void WriteRawVarint64(ulong value)
        {
            while (value > 0x7F)
            {
                WriteRawByte((byte)((value & 0x7F) | 0x80));
                value >>= 7;
            }
            WriteRawByte((byte)value);
        }

        internal void WriteRawLittleEndian32(uint value)
        {
            WriteRawByte((byte)value);
            WriteRawByte((byte)(value >> 8));
            WriteRawByte((byte)(value >> 16));
            WriteRawByte((byte)(value >> 24));
        }

        internal void WriteRawLittleEndian64(ulong value)
        {
            WriteRawLittleEndian32((uint)value);
            WriteRawLittleEndian32((uint)(value >> 32));
        }

        internal void WriteRawByte(byte value)
        {
            if (position == limit)
                RefreshBuffer();
            buffer[position++] = value;
        }

        internal void WriteRawBytes(byte[] value, int offset, int length)
        {
            while (length > 0)
            {
                if (position == limit)
                    RefreshBuffer();
                int chunk = Math.Min(length, limit - position);
                Buffer.BlockCopy(value, offset, buffer, position, chunk);
                position += chunk;
                offset += chunk;
                length -= chunk;
            }
        }

        private void RefreshBuffer()
        {
            // A flat array that runs out of room throws InvalidOperationException in this stub,
            // unlike the library, which throws its own CodedOutputStream.OutOfSpaceException (an
            // IOException), so a handler written for that exception type will not catch this one.
            if (output == null)
                throw new InvalidOperationException("The message is larger than the array it is written to.");
            output.Write(buffer, 0, position);
            position = 0;
        }

        /// <summary>Checks that a flat array was filled exactly, i.e. the computed size was right.</summary>
        internal void CheckNoSpaceLeft()
        {
            if (SpaceLeft != 0)
                throw new InvalidOperationException("Did not write as much data as expected.");
        }

        internal static uint EncodeZigZag32(int n)
        {
            return (uint)((n << 1) ^ (n >> 31));
        }

        internal static ulong EncodeZigZag64(long n)
        {
            return (ulong)((n << 1) ^ (n >> 63));
        }

        #endregion

        #region Size computation

        public static int ComputeDoubleSize(int fieldNumber, double value) { return ComputeTagSize(fieldNumber) + 8; }
        public static int ComputeFloatSize(int fieldNumber, float value) { return ComputeTagSize(fieldNumber) + 4; }
        public static int ComputeUInt64Size(int fieldNumber, ulong value) { return ComputeTagSize(fieldNumber) + ComputeRawVarint64Size(value); }
        public static int ComputeInt64Size(int fieldNumber, long value) { return ComputeTagSize(fieldNumber) + ComputeRawVarint64Size((ulong)value); }
        public static int ComputeInt32Size(int fieldNumber, int value) { return ComputeTagSize(fieldNumber) + ComputeInt32SizeNoTag(value); }
        public static int ComputeFixed64Size(int fieldNumber, ulong value) { return ComputeTagSize(fieldNumber) + 8; }
        public static int ComputeFixed32Size(int fieldNumber, uint value) { return ComputeTagSize(fieldNumber) + 4; }
        public static int ComputeBoolSize(int fieldNumber, bool value) { return ComputeTagSize(fieldNumber) + 1; }
        public static int ComputeStringSize(int fieldNumber, string value) { return ComputeTagSize(fieldNumber) + ComputeStringSizeNoTag(value); }
        public static int ComputeMessageSize(int fieldNumber, IMessageLite value) { return ComputeTagSize(fieldNumber) + ComputeMessageSizeNoTag(value); }
        public static int ComputeBytesSize(int fieldNumber, ByteString value) { return ComputeTagSize(fieldNumber) + ComputeBytesSizeNoTag(value); }
        public static int ComputeUInt32Size(int fieldNumber, uint value) { return ComputeTagSize(fieldNumber) + ComputeRawVarint32Size(value); }
        public static int ComputeEnumSize(int fieldNumber, int value) { return ComputeTagSize(fieldNumber) + ComputeInt32SizeNoTag(value); }
        public static int ComputeSFixed32Size(int fieldNumber, int value) { return ComputeTagSize(fieldNumber) + 4; }
        public static int ComputeSFixed64Size(int fieldNumber, long value) { return ComputeTagSize(fieldNumber) + 8; }
        public static int ComputeSInt32Size(int fieldNumber, int value) { return ComputeTagSize(fieldNumber) + ComputeRawVarint32Size(EncodeZigZag32(value)); }
        public static int ComputeSInt64Size(int fieldNumber, long value) { return ComputeTagSize(fieldNumber) + ComputeRawVarint64Size(EncodeZigZag64(value)); }

        public static int ComputeUInt64SizeNoTag(ulong value) { return ComputeRawVarint64Size(value); }
        public static int ComputeInt64SizeNoTag(long value) { return ComputeRawVarint64Size((ulong)value); }
        public static int ComputeInt32SizeNoTag(int value) { return value >= 0 ? ComputeRawVarint32Size((uint)value) : 10; }
        public static int ComputeStringSizeNoTag(string value)
        {
            int byteCount = Utf8.GetByteCount(value);
            return ComputeRawVarint32Size((uint)byteCount) + byteCount;
        }
        public static int ComputeMessageSizeNoTag(IMessageLite value)
        {
            int size = value.SerializedSize;
            return ComputeRawVarint32Size((uint)size) + size;
        }
        public static int ComputeBytesSizeNoTag(ByteString value) { return ComputeRawVarint32Size((uint)value.Length) + value.Length; }
        public static int ComputeUInt32SizeNoTag(uint value) { return ComputeRawVarint32Size(value); }
        public static int ComputeEnumSizeNoTag(int value) { return ComputeInt32SizeNoTag(value); }
        public static int ComputeSInt32SizeNoTag(int value) { return ComputeRawVarint32Size(EncodeZigZag32(value)); }
        public static int ComputeSInt64SizeNoTag(long value) { return ComputeRawVarint64Size(EncodeZigZag64(value)); }

        public static int ComputeTagSize(int fieldNumber)
        {
            return ComputeRawVarint32Size(WireFormat.MakeTag(fieldNumber, WireType.Varint));
        }

        public static int ComputeRawVarint32Size(uint value)
        {
            if ((value & (0xffffffff << 7)) == 0) return 1;
            if ((value & (0xffffffff << 14)) == 0) return 2;
            if ((value & (0xffffffff << 21)) == 0) return 3;
            if ((value & (0xffffffff << 28)) == 0) return 4;
            return 5;
        }

        public static int ComputeRawVarint64Size(ulong value)
        {
            int size = 1;
            while (value > 0x7F)
            {
                value >>= 7;
                size++;
            }
            return size;
        }

        #endregion
    }
}
