// Stand-in for the Google.ProtocolBuffers library, written for this project: reads the protobuf
// binary wire format from a stream or an array, with nested length limits for embedded messages.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using WireType = Google.ProtocolBuffers.WireFormat.WireType;

namespace Google.ProtocolBuffers
{
    public sealed class CodedInputStream : ICodedInputStream
    {
        private const int BufferSize = 4096;
        private static readonly Encoding Utf8 = new UTF8Encoding(false);

        private readonly Stream input;
        private readonly byte[] buffer;
        private int bufferSize;
        private int bufferPos;
        /// <summary>Bytes of the input that came before the current buffer.</summary>
        private int totalBytesRetired;
        /// <summary>Absolute position where the current message ends.</summary>
        private int currentLimit = int.MaxValue;

        private uint lastTag;
        private uint nextTag;
        private bool hasNextTag;

        private CodedInputStream(byte[] buffer, int offset, int length)
        {
            this.buffer = buffer;
            bufferPos = offset;
            bufferSize = offset + length;
            totalBytesRetired = -offset;
        }

        private CodedInputStream(Stream input)
        {
            this.input = input;
            buffer = new byte[BufferSize];
        }

        public static CodedInputStream CreateInstance(Stream input)
        {
            return new CodedInputStream(input);
        }

        public static CodedInputStream CreateInstance(byte[] buffer)
        {
            return new CodedInputStream(buffer, 0, buffer.Length);
        }

        private int Position
        {
            get { return totalBytesRetired + bufferPos; }
        }

        /// <summary>True at the end of the input or of the current length limit.</summary>
        internal bool IsAtEnd
        {
            get
            {
                if (hasNextTag) return false;
                if (Position >= currentLimit) return true;
                return bufferPos == bufferSize && !RefillBuffer();
            }
        }

        internal bool ReachedLimit
        {
            get { return !hasNextTag && Position >= currentLimit; }
        }

        /// <summary>
        /// Limits reading to the next <paramref name="byteLimit"/> bytes; returns the previous limit,
        /// which must be restored with PopLimit.
        /// </summary>
        public int PushLimit(int byteLimit)
        {
            if (byteLimit < 0)
                throw InvalidProtocolBufferException.NegativeSize();
            int newLimit = Position + byteLimit;
            int oldLimit = currentLimit;
            if (newLimit > oldLimit)
                throw InvalidProtocolBufferException.TruncatedMessage();
            currentLimit = newLimit;
            return oldLimit;
        }

        public void PopLimit(int oldLimit)
        {
            currentLimit = oldLimit;
        }

        #region Tags

        public bool ReadTag(out uint fieldTag, out string fieldName)
        {
            fieldName = null;
            if (hasNextTag)
            {
                hasNextTag = false;
                fieldTag = lastTag = nextTag;
                return true;
            }
            if (IsAtEnd)
            {
                fieldTag = lastTag = 0;
                return false;
            }
            fieldTag = lastTag = ReadRawVarint32();
            if (fieldTag == 0)
                throw InvalidProtocolBufferException.InvalidTag();
            return true;
        }

        private bool PeekNextTag(out uint tag)
        {
            if (!hasNextTag)
            {
                if (IsAtEnd)
                {
                    tag = 0;
                    return false;
                }
                nextTag = ReadRawVarint32();
                if (nextTag == 0)
                    throw InvalidProtocolBufferException.InvalidTag();
                hasNextTag = true;
            }
            tag = nextTag;
            return true;
        }

        /// <summary>True when the next field repeats <paramref name="fieldTag"/>; consumes that tag.</summary>
        private bool ContinueArray(uint fieldTag)
        {
            uint next;
            if (PeekNextTag(out next) && next == fieldTag)
            {
                hasNextTag = false;
                lastTag = next;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Always returns true in this stub, even for an end-group tag. The library returns false
        /// for such a tag and skips nothing.
        /// </summary>
        public bool SkipField()
        {
            SkipField(lastTag);
            return true;
        }

        private void SkipField(uint tag)
        {
            switch (WireFormat.GetTagWireType(tag))
            {
                case WireType.Varint:
                    ReadRawVarint64();
                    break;
                case WireType.Fixed64:
                    SkipRawBytes(8);
                    break;
                case WireType.Fixed32:
                    SkipRawBytes(4);
                    break;
                case WireType.LengthDelimited:
                    SkipRawBytes(ReadLength());
                    break;
                case WireType.StartGroup:
                    uint inner;
                    string ignored;
                    int fieldNumber = WireFormat.GetTagFieldNumber(tag);
                    while (ReadTag(out inner, out ignored))
                    {
                        if (WireFormat.IsEndGroupTag(inner))
                        {
                            if (WireFormat.GetTagFieldNumber(inner) != fieldNumber)
                                throw InvalidProtocolBufferException.InvalidEndTag();
                            return;
                        }
                        SkipField(inner);
                    }
                    throw InvalidProtocolBufferException.TruncatedMessage();
                case WireType.EndGroup:
                    break;
                default:
                    throw InvalidProtocolBufferException.InvalidWireType();
            }
        }

        /// <summary>Copies the encoded value of the field <paramref name="tag"/> (without the tag) to <paramref name="output"/>.</summary>
        internal void CopyFieldValue(uint tag, Stream output)
        {
            switch (WireFormat.GetTagWireType(tag))
            {
                case WireType.Varint:
                    ulong v = ReadRawVarint64();
                    while (v > 0x7F)
                    {
                        output.WriteByte((byte)((v & 0x7F) | 0x80));
                        v >>= 7;
                    }
                    output.WriteByte((byte)v);
                    break;
                case WireType.Fixed64:
                    output.Write(ReadRawBytes(8), 0, 8);
                    break;
                case WireType.Fixed32:
                    output.Write(ReadRawBytes(4), 0, 4);
                    break;
                case WireType.LengthDelimited:
                    int length = ReadLength();
                    uint len = (uint)length;
                    while (len > 0x7F)
                    {
                        output.WriteByte((byte)((len & 0x7F) | 0x80));
                        len >>= 7;
                    }
                    output.WriteByte((byte)len);
                    output.Write(ReadRawBytes(length), 0, length);
                    break;
                case WireType.StartGroup:
                    // Groups are kept by re-reading their fields; each is copied with its tag.
                    uint inner;
                    string ignored;
                    int fieldNumber = WireFormat.GetTagFieldNumber(tag);
                    while (ReadTag(out inner, out ignored))
                    {
                        WriteVarint(output, inner);
                        if (WireFormat.IsEndGroupTag(inner))
                        {
                            if (WireFormat.GetTagFieldNumber(inner) != fieldNumber)
                                throw InvalidProtocolBufferException.InvalidEndTag();
                            return;
                        }
                        CopyFieldValue(inner, output);
                    }
                    throw InvalidProtocolBufferException.TruncatedMessage();
                default:
                    throw InvalidProtocolBufferException.InvalidWireType();
            }
        }

        private static void WriteVarint(Stream output, uint value)
        {
            while (value > 0x7F)
            {
                output.WriteByte((byte)((value & 0x7F) | 0x80));
                value >>= 7;
            }
            output.WriteByte((byte)value);
        }

        #endregion

        #region Values

        public bool ReadDouble(ref double value)
        {
            value = BitConverter.Int64BitsToDouble((long)ReadRawLittleEndian64());
            return true;
        }

        public bool ReadFloat(ref float value)
        {
            byte[] raw = ReadRawBytes(4);
            if (!BitConverter.IsLittleEndian) Array.Reverse(raw);
            value = BitConverter.ToSingle(raw, 0);
            return true;
        }

        public bool ReadUInt64(ref ulong value)
        {
            value = ReadRawVarint64();
            return true;
        }

        public bool ReadInt64(ref long value)
        {
            value = (long)ReadRawVarint64();
            return true;
        }

        public bool ReadInt32(ref int value)
        {
            value = (int)ReadRawVarint64();
            return true;
        }

        public bool ReadFixed64(ref ulong value)
        {
            value = ReadRawLittleEndian64();
            return true;
        }

        public bool ReadFixed32(ref uint value)
        {
            value = ReadRawLittleEndian32();
            return true;
        }

        public bool ReadBool(ref bool value)
        {
            value = ReadRawVarint64() != 0;
            return true;
        }

        public bool ReadString(ref string value)
        {
            int length = ReadLength();
            value = length == 0 ? "" : Utf8.GetString(ReadRawBytes(length), 0, length);
            return true;
        }

        public bool ReadBytes(ref ByteString value)
        {
            int length = ReadLength();
            value = ByteString.AttachBytes(ReadRawBytes(length));
            return true;
        }

        public bool ReadUInt32(ref uint value)
        {
            value = (uint)ReadRawVarint64();
            return true;
        }

        public bool ReadSFixed32(ref int value)
        {
            value = (int)ReadRawLittleEndian32();
            return true;
        }

        public bool ReadSFixed64(ref long value)
        {
            value = (long)ReadRawLittleEndian64();
            return true;
        }

        public bool ReadSInt32(ref int value)
        {
            uint n = (uint)ReadRawVarint64();
            value = (int)(n >> 1) ^ -(int)(n & 1);
            return true;
        }

        public bool ReadSInt64(ref long value)
        {
            ulong n = ReadRawVarint64();
            value = (long)(n >> 1) ^ -(long)(n & 1);
            return true;
        }

        public bool ReadEnum<T>(ref T value, out object unknown) where T : struct, IComparable, IFormattable
        {
            int number = (int)ReadRawVarint64();
            if (Enum.IsDefined(typeof(T), number))
            {
                value = (T)Enum.ToObject(typeof(T), number);
                unknown = null;
                return true;
            }
            unknown = number;
            return false;
        }

        /// <summary>
        /// This stub keeps no nesting depth, so nested messages are read at any depth. The library
        /// counts the depth and throws once it passes its recursion limit.
        /// </summary>
        public void ReadMessage(IBuilderLite builder, ExtensionRegistry extensionRegistry)
        {
            int length = ReadLength();
            int oldLimit = PushLimit(length);
            builder.WeakMergeFrom(this, extensionRegistry);
            if (!ReachedLimit)
                throw InvalidProtocolBufferException.TruncatedMessage();
            PopLimit(oldLimit);
        }

        #endregion

        #region Repeated values (packed or one tag per element)

        private delegate T ValueReader<T>();

        private void ReadArray<T>(uint fieldTag, ICollection<T> list, ValueReader<T> read, bool packable)
        {
            if (packable && WireFormat.GetTagWireType(fieldTag) == WireType.LengthDelimited)
            {
                int oldLimit = PushLimit(ReadLength());
                while (!ReachedLimit)
                    list.Add(read());
                PopLimit(oldLimit);
                return;
            }
            do
            {
                list.Add(read());
            } while (ContinueArray(fieldTag));
        }

        public void ReadDoubleArray(uint fieldTag, string fieldName, ICollection<double> list)
        {
            ReadArray(fieldTag, list, () => { double v = 0; ReadDouble(ref v); return v; }, true);
        }

        public void ReadFloatArray(uint fieldTag, string fieldName, ICollection<float> list)
        {
            ReadArray(fieldTag, list, () => { float v = 0; ReadFloat(ref v); return v; }, true);
        }

        public void ReadUInt64Array(uint fieldTag, string fieldName, ICollection<ulong> list)
        {
            ReadArray(fieldTag, list, ReadRawVarint64, true);
        }

        public void ReadInt64Array(uint fieldTag, string fieldName, ICollection<long> list)
        {
            ReadArray(fieldTag, list, () => (long)ReadRawVarint64(), true);
        }

        public void ReadInt32Array(uint fieldTag, string fieldName, ICollection<int> list)
        {
            ReadArray(fieldTag, list, () => (int)ReadRawVarint64(), true);
        }

        public void ReadFixed64Array(uint fieldTag, string fieldName, ICollection<ulong> list)
        {
            ReadArray(fieldTag, list, ReadRawLittleEndian64, true);
        }

        public void ReadFixed32Array(uint fieldTag, string fieldName, ICollection<uint> list)
        {
            ReadArray(fieldTag, list, ReadRawLittleEndian32, true);
        }

        public void ReadBoolArray(uint fieldTag, string fieldName, ICollection<bool> list)
        {
            ReadArray(fieldTag, list, () => ReadRawVarint64() != 0, true);
        }

        public void ReadStringArray(uint fieldTag, string fieldName, ICollection<string> list)
        {
            ReadArray(fieldTag, list, () => { string v = null; ReadString(ref v); return v; }, false);
        }

        public void ReadBytesArray(uint fieldTag, string fieldName, ICollection<ByteString> list)
        {
            ReadArray(fieldTag, list, () => { ByteString v = null; ReadBytes(ref v); return v; }, false);
        }

        public void ReadUInt32Array(uint fieldTag, string fieldName, ICollection<uint> list)
        {
            ReadArray(fieldTag, list, () => (uint)ReadRawVarint64(), true);
        }

        public void ReadSFixed32Array(uint fieldTag, string fieldName, ICollection<int> list)
        {
            ReadArray(fieldTag, list, () => (int)ReadRawLittleEndian32(), true);
        }

        public void ReadSFixed64Array(uint fieldTag, string fieldName, ICollection<long> list)
        {
            ReadArray(fieldTag, list, () => (long)ReadRawLittleEndian64(), true);
        }

        public void ReadSInt32Array(uint fieldTag, string fieldName, ICollection<int> list)
        {
            ReadArray(fieldTag, list, () => { int v = 0; ReadSInt32(ref v); return v; }, true);
        }

        public void ReadSInt64Array(uint fieldTag, string fieldName, ICollection<long> list)
        {
            ReadArray(fieldTag, list, () => { long v = 0; ReadSInt64(ref v); return v; }, true);
        }

        public void ReadEnumArray<T>(uint fieldTag, string fieldName, ICollection<T> list, out ICollection<object> unknown)
            where T : struct, IComparable, IFormattable
        {
            List<int> numbers = new List<int>();
            ReadArray(fieldTag, numbers, () => (int)ReadRawVarint64(), true);
            // Numbers that are no member of the enum go to 'unknown' for the caller to keep.
            List<object> unknownValues = null;
            foreach (int n in numbers)
            {
                if (Enum.IsDefined(typeof(T), n))
                    list.Add((T)Enum.ToObject(typeof(T), n));
                else
                    (unknownValues ?? (unknownValues = new List<object>())).Add(n);
            }
            unknown = unknownValues;
        }

        public void ReadMessageArray<T>(uint fieldTag, string fieldName, ICollection<T> list, T messageType, ExtensionRegistry registry)
            where T : IMessageLite
        {
            ReadArray(fieldTag, list, () =>
            {
                IBuilderLite builder = messageType.WeakCreateBuilderForType();
                ReadMessage(builder, registry);
                return (T)builder.WeakBuildPartial();
            }, false);
        }

        #endregion

        #region Raw input

        private int ReadLength()
        {
            int length = (int)ReadRawVarint32();
            if (length < 0)
                throw InvalidProtocolBufferException.NegativeSize();
            return length;
        }

        public uint ReadRawVarint32()
        {
            return (uint)ReadRawVarint64();
        }

        internal ulong ReadRawVarint64()
        {
            ulong result = 0;
            for (int shift = 0; shift < 64; shift += 7)
            {
                byte b = ReadRawByte();
                result |= (ulong)(b & 0x7F) << shift;
                if ((b & 0x80) == 0)
                    return result;
            }
            throw InvalidProtocolBufferException.MalformedVarint();
        }

        private uint ReadRawLittleEndian32()
        {
            uint b1 = ReadRawByte(), b2 = ReadRawByte(), b3 = ReadRawByte(), b4 = ReadRawByte();
            return b1 | (b2 << 8) | (b3 << 16) | (b4 << 24);
        }

        private ulong ReadRawLittleEndian64()
        {
            ulong low = ReadRawLittleEndian32();
            ulong high = ReadRawLittleEndian32();
            return low | (high << 32);
        }

        internal byte ReadRawByte()
        {
            if (Position >= currentLimit)
                throw InvalidProtocolBufferException.TruncatedMessage();
            if (bufferPos == bufferSize && !RefillBuffer())
                throw InvalidProtocolBufferException.TruncatedMessage();
            return buffer[bufferPos++];
        }

        internal byte[] ReadRawBytes(int size)
        {
            if (Position + size > currentLimit)
                throw InvalidProtocolBufferException.TruncatedMessage();
            byte[] result = new byte[size];
            int done = 0;
            while (done < size)
            {
                if (bufferPos == bufferSize && !RefillBuffer())
                    throw InvalidProtocolBufferException.TruncatedMessage();
                int chunk = Math.Min(size - done, bufferSize - bufferPos);
                Buffer.BlockCopy(buffer, bufferPos, result, done, chunk);
                bufferPos += chunk;
                done += chunk;
            }
            return result;
        }

        private void SkipRawBytes(int size)
        {
            ReadRawBytes(size);
        }

        /// <summary>
        /// This stub sets no limit on the total bytes read from a stream. The library throws once
        /// the input passes its size limit.
        /// </summary>
        private bool RefillBuffer()
        {
            if (input == null)
                return false;
            totalBytesRetired += bufferSize;
            bufferPos = 0;
            bufferSize = input.Read(buffer, 0, buffer.Length);
            if (bufferSize <= 0)
            {
                bufferSize = 0;
                return false;
            }
            return true;
        }

        #endregion
    }
}
