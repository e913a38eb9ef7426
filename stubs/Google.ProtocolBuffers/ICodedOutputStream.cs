// Stand-in for the Google.ProtocolBuffers library, written for this project: the writer that
// generated WriteTo code pushes fields into. Each call carries the field number (binary) and the
// field name (text formats). The binary CodedOutputStream and the JSON writer implement it.
using System;
using System.Collections.Generic;

namespace Google.ProtocolBuffers
{
    public interface ICodedOutputStream
    {
        void WriteDouble(int fieldNumber, string fieldName, double value);
        void WriteFloat(int fieldNumber, string fieldName, float value);
        void WriteUInt64(int fieldNumber, string fieldName, ulong value);
        void WriteInt64(int fieldNumber, string fieldName, long value);
        void WriteInt32(int fieldNumber, string fieldName, int value);
        void WriteFixed64(int fieldNumber, string fieldName, ulong value);
        void WriteFixed32(int fieldNumber, string fieldName, uint value);
        void WriteBool(int fieldNumber, string fieldName, bool value);
        void WriteString(int fieldNumber, string fieldName, string value);
        void WriteMessage(int fieldNumber, string fieldName, IMessageLite value);
        void WriteBytes(int fieldNumber, string fieldName, ByteString value);
        void WriteUInt32(int fieldNumber, string fieldName, uint value);
        void WriteEnum(int fieldNumber, string fieldName, int value, object rawValue);
        void WriteSFixed32(int fieldNumber, string fieldName, int value);
        void WriteSFixed64(int fieldNumber, string fieldName, long value);
        void WriteSInt32(int fieldNumber, string fieldName, int value);
        void WriteSInt64(int fieldNumber, string fieldName, long value);

        void WriteDoubleArray(int fieldNumber, string fieldName, IEnumerable<double> list);
        void WriteFloatArray(int fieldNumber, string fieldName, IEnumerable<float> list);
        void WriteUInt64Array(int fieldNumber, string fieldName, IEnumerable<ulong> list);
        void WriteInt64Array(int fieldNumber, string fieldName, IEnumerable<long> list);
        void WriteInt32Array(int fieldNumber, string fieldName, IEnumerable<int> list);
        void WriteFixed64Array(int fieldNumber, string fieldName, IEnumerable<ulong> list);
        void WriteFixed32Array(int fieldNumber, string fieldName, IEnumerable<uint> list);
        void WriteBoolArray(int fieldNumber, string fieldName, IEnumerable<bool> list);
        void WriteStringArray(int fieldNumber, string fieldName, IEnumerable<string> list);
        void WriteBytesArray(int fieldNumber, string fieldName, IEnumerable<ByteString> list);
        void WriteUInt32Array(int fieldNumber, string fieldName, IEnumerable<uint> list);
        void WriteSFixed32Array(int fieldNumber, string fieldName, IEnumerable<int> list);
        void WriteSFixed64Array(int fieldNumber, string fieldName, IEnumerable<long> list);
        void WriteSInt32Array(int fieldNumber, string fieldName, IEnumerable<int> list);
        void WriteSInt64Array(int fieldNumber, string fieldName, IEnumerable<long> list);
        void WriteEnumArray<T>(int fieldNumber, string fieldName, IEnumerable<T> list)
            where T : struct, IComparable, IFormattable;
        void WriteMessageArray<T>(int fieldNumber, string fieldName, IEnumerable<T> list)
            where T : IMessageLite;
    }
}
