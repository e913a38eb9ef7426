// Stand-in for the Google.ProtocolBuffers library, written for this project: writes a message as a
// JSON object. Generated WriteTo code pushes each set field here with its .proto field name; values
// are JSON numbers, strings, true/false, nested objects and arrays, enums by member name and bytes as
// base64 text. Unknown fields are not written.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace Google.ProtocolBuffers.Serialization
{
    public sealed class JsonFormatWriter : ICodedOutputStream
    {
        private readonly TextWriter output;
        private bool formatted;
        /// <summary>One entry per open object or array: true while it has no element yet.</summary>
        private readonly Stack<bool> empty = new Stack<bool>();

        private JsonFormatWriter(TextWriter output)
        {
            this.output = output;
        }

        /// <summary>Writes UTF-8 without a byte order mark, so the text starts with '{'.</summary>
        public static JsonFormatWriter CreateInstance(Stream output)
        {
            return new JsonFormatWriter(new StreamWriter(output, new UTF8Encoding(false)));
        }

        public static JsonFormatWriter CreateInstance(TextWriter output)
        {
            return new JsonFormatWriter(output);
        }

        /// <summary>Puts each member on its own line, indented two spaces per level.</summary>
        public JsonFormatWriter Formatted()
        {
            formatted = true;
            return this;
        }

        public void Flush()
        {
            output.Flush();
        }

        /// <summary>Writes the message as a JSON object and flushes the text to the output.</summary>
        public void WriteMessage(IMessageLite message)
        {
            WriteObject(message);
            if (empty.Count == 0)
                output.Flush();
        }

        #region Structure

        private void WriteObject(IMessageLite message)
        {
            output.Write('{');
            empty.Push(true);
            message.WriteTo(this);
            if (!empty.Pop())
                NewLine();
            output.Write('}');
        }

        private void BeginElement()
        {
            if (!empty.Peek())
                output.Write(',');
            else
            {
                empty.Pop();
                empty.Push(false);
            }
            NewLine();
        }

        private void NewLine()
        {
            if (!formatted) return;
            output.Write(Environment.NewLine);
            output.Write(new string(' ', 2 * empty.Count));
        }

        private void WriteName(string fieldName)
        {
            BeginElement();
            WriteQuoted(fieldName);
            output.Write(formatted ? ": " : ":");
        }

        private void WriteField(string fieldName, string json)
        {
            WriteName(fieldName);
            output.Write(json);
        }

        private void WriteArray<T>(string fieldName, IEnumerable<T> list, Action<T> writeValue)
        {
            WriteName(fieldName);
            output.Write('[');
            empty.Push(true);
            foreach (T item in list)
            {
                BeginElement();
                writeValue(item);
            }
            if (!empty.Pop())
                NewLine();
            output.Write(']');
        }

        private void WriteQuoted(string text)
        {
            output.Write('"');
            foreach (char c in text)
            {
                switch (c)
                {
                    case '"': output.Write("\\\""); break;
                    case '\\': output.Write("\\\\"); break;
                    case '\b': output.Write("\\b"); break;
                    case '\f': output.Write("\\f"); break;
                    case '\n': output.Write("\\n"); break;
                    case '\r': output.Write("\\r"); break;
                    case '\t': output.Write("\\t"); break;
                    default:
                        if (c < 0x20)
                            output.Write("\\u" + ((int)c).ToString("x4", CultureInfo.InvariantCulture));
                        else
                            output.Write(c);
                        break;
                }
            }
            output.Write('"');
        }

        #endregion

        #region Value text

        private static string Text(long value) { return value.ToString(CultureInfo.InvariantCulture); }
        private static string Text(ulong value) { return value.ToString(CultureInfo.InvariantCulture); }
        private static string Text(bool value) { return value ? "true" : "false"; }

        private static string Text(double value)
        {
            string text = value.ToString("R", CultureInfo.InvariantCulture);
            // JSON has no literal for NaN or infinity; they are written as strings.
            return double.IsNaN(value) || double.IsInfinity(value) ? "\"" + text + "\"" : text;
        }

        private static string Text(float value)
        {
            string text = value.ToString("R", CultureInfo.InvariantCulture);
            return float.IsNaN(value) || float.IsInfinity(value) ? "\"" + text + "\"" : text;
        }

        private string EnumText(int value, object rawValue)
        {
            Enum member = rawValue as Enum;
            if (member != null && Enum.IsDefined(member.GetType(), member))
                return "\"" + member + "\"";
            return Text(value);
        }

        #endregion

        #region ICodedOutputStream

        public void WriteDouble(int fieldNumber, string fieldName, double value) { WriteField(fieldName, Text(value)); }
        public void WriteFloat(int fieldNumber, string fieldName, float value) { WriteField(fieldName, Text(value)); }
        public void WriteUInt64(int fieldNumber, string fieldName, ulong value) { WriteField(fieldName, Text(value)); }
        public void WriteInt64(int fieldNumber, string fieldName, long value) { WriteField(fieldName, Text(value)); }
        public void WriteInt32(int fieldNumber, string fieldName, int value) { WriteField(fieldName, Text(value)); }
        public void WriteFixed64(int fieldNumber, string fieldName, ulong value) { WriteField(fieldName, Text(value)); }
        public void WriteFixed32(int fieldNumber, string fieldName, uint value) { WriteField(fieldName, Text(value)); }
        public void WriteBool(int fieldNumber, string fieldName, bool value) { WriteField(fieldName, Text(value)); }
        public void WriteUInt32(int fieldNumber, string fieldName, uint value) { WriteField(fieldName, Text(value)); }
        public void WriteSFixed32(int fieldNumber, string fieldName, int value) { WriteField(fieldName, Text(value)); }
        public void WriteSFixed64(int fieldNumber, string fieldName, long value) { WriteField(fieldName, Text(value)); }
        public void WriteSInt32(int fieldNumber, string fieldName, int value) { WriteField(fieldName, Text(value)); }
        public void WriteSInt64(int fieldNumber, string fieldName, long value) { WriteField(fieldName, Text(value)); }
        public void WriteEnum(int fieldNumber, string fieldName, int value, object rawValue) { WriteField(fieldName, EnumText(value, rawValue)); }

        public void WriteString(int fieldNumber, string fieldName, string value)
        {
            WriteName(fieldName);
            WriteQuoted(value);
        }

        public void WriteBytes(int fieldNumber, string fieldName, ByteString value)
        {
            WriteName(fieldName);
            WriteQuoted(value.ToBase64());
        }

        public void WriteMessage(int fieldNumber, string fieldName, IMessageLite value)
        {
            WriteName(fieldName);
            WriteObject(value);
        }

        public void WriteDoubleArray(int fieldNumber, string fieldName, IEnumerable<double> list) { WriteArray(fieldName, list, v => output.Write(Text(v))); }
        public void WriteFloatArray(int fieldNumber, string fieldName, IEnumerable<float> list) { WriteArray(fieldName, list, v => output.Write(Text(v))); }
        public void WriteUInt64Array(int fieldNumber, string fieldName, IEnumerable<ulong> list) { WriteArray(fieldName, list, v => output.Write(Text(v))); }
        public void WriteInt64Array(int fieldNumber, string fieldName, IEnumerable<long> list) { WriteArray(fieldName, list, v => output.Write(Text(v))); }
        public void WriteInt32Array(int fieldNumber, string fieldName, IEnumerable<int> list) { WriteArray(fieldName, list, v => output.Write(Text(v))); }
        public void WriteFixed64Array(int fieldNumber, string fieldName, IEnumerable<ulong> list) { WriteArray(fieldName, list, v => output.Write(Text(v))); }
        public void WriteFixed32Array(int fieldNumber, string fieldName, IEnumerable<uint> list) { WriteArray(fieldName, list, v => output.Write(Text(v))); }
        public void WriteBoolArray(int fieldNumber, string fieldName, IEnumerable<bool> list) { WriteArray(fieldName, list, v => output.Write(Text(v))); }
        public void WriteStringArray(int fieldNumber, string fieldName, IEnumerable<string> list) { WriteArray(fieldName, list, WriteQuoted); }
        public void WriteBytesArray(int fieldNumber, string fieldName, IEnumerable<ByteString> list) { WriteArray(fieldName, list, v => WriteQuoted(v.ToBase64())); }
        public void WriteUInt32Array(int fieldNumber, string fieldName, IEnumerable<uint> list) { WriteArray(fieldName, list, v => output.Write(Text(v))); }
        public void WriteSFixed32Array(int fieldNumber, string fieldName, IEnumerable<int> list) { WriteArray(fieldName, list, v => output.Write(Text(v))); }
        public void WriteSFixed64Array(int fieldNumber, string fieldName, IEnumerable<long> list) { WriteArray(fieldName, list, v => output.Write(Text(v))); }
        public void WriteSInt32Array(int fieldNumber, string fieldName, IEnumerable<int> list) { WriteArray(fieldName, list, v => output.Write(Text(v))); }
        public void WriteSInt64Array(int fieldNumber, string fieldName, IEnumerable<long> list) { WriteArray(fieldName, list, v => output.Write(Text(v))); }

        public void WriteEnumArray<T>(int fieldNumber, string fieldName, IEnumerable<T> list)
            where T : struct, IComparable, IFormattable
        {
            WriteArray(fieldName, list, v => output.Write(EnumText(((IConvertible)v).ToInt32(CultureInfo.InvariantCulture), v)));
        }

        public void WriteMessageArray<T>(int fieldNumber, string fieldName, IEnumerable<T> list)
            where T : IMessageLite
        {
            WriteArray(fieldName, list, v => WriteObject(v));
        }

        #endregion
    }
}
