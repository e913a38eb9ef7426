// Stand-in for the Google.ProtocolBuffers.Rpc library, written for this project: the headers that
// go before a call's request and reply messages, in protobuf encoding (each header is written
// length-delimited, the message follows it to the end).
using System;
using System.IO;

namespace Google.ProtocolBuffers.Rpc.Messages
{
    public sealed class RpcRequestHeader
    {
        private const int MethodNameField = 1;

        internal RpcRequestHeader(string methodName)
        {
            MethodName = methodName;
        }

        public string MethodName { get; private set; }

        internal void WriteDelimitedTo(Stream stream)
        {
            MemoryStream body = new MemoryStream();
            CodedOutputStream output = CodedOutputStream.CreateInstance(body);
            output.WriteString(MethodNameField, "method_name", MethodName);
            output.Flush();
            Headers.WriteDelimited(stream, body);
        }

        internal static RpcRequestHeader ParseDelimitedFrom(CodedInputStream input)
        {
            string methodName = "";
            int limit = input.PushLimit((int)input.ReadRawVarint32());
            uint tag;
            string name;
            while (input.ReadTag(out tag, out name))
            {
                if ((int)(tag >> 3) == MethodNameField)
                    input.ReadString(ref methodName);
                else
                    input.SkipField();
            }
            input.PopLimit(limit);
            return new RpcRequestHeader(methodName);
        }
    }

    public sealed class RpcResponseHeader
    {
        private const int SuccessField = 1, ErrorTypeField = 2, ErrorMessageField = 3, ErrorDataField = 4;

        private RpcResponseHeader()
        {
            ErrorType = ErrorMessage = "";
        }

        public bool Success { get; private set; }

        /// <summary>The full name of the exception type the server's method threw.</summary>
        public string ErrorType { get; private set; }

        public string ErrorMessage { get; private set; }

        /// <summary>The exception in binary serialization, when it could be serialized.</summary>
        public ByteString ErrorData { get; private set; }

        public sealed class Builder
        {
            private readonly RpcResponseHeader _result = new RpcResponseHeader();

            internal Builder()
            {
            }

            public Builder SetSuccess(bool value)
            {
                _result.Success = value;
                return this;
            }

            public Builder SetErrorType(string value)
            {
                _result.ErrorType = value;
                return this;
            }

            public Builder SetErrorMessage(string value)
            {
                _result.ErrorMessage = value;
                return this;
            }

            public Builder SetErrorData(ByteString value)
            {
                _result.ErrorData = value;
                return this;
            }

            public RpcResponseHeader Build()
            {
                return _result;
            }
        }

        internal static Builder CreateBuilder()
        {
            return new Builder();
        }

        internal void WriteDelimitedTo(Stream stream)
        {
            MemoryStream body = new MemoryStream();
            CodedOutputStream output = CodedOutputStream.CreateInstance(body);
            output.WriteBool(SuccessField, "success", Success);
            if (!Success)
            {
                output.WriteString(ErrorTypeField, "error_type", ErrorType ?? "");
                output.WriteString(ErrorMessageField, "error_message", ErrorMessage ?? "");
                if (ErrorData != null)
                    output.WriteBytes(ErrorDataField, "error_data", ErrorData);
            }
            output.Flush();
            Headers.WriteDelimited(stream, body);
        }

        internal static RpcResponseHeader ParseDelimitedFrom(CodedInputStream input)
        {
            RpcResponseHeader header = new RpcResponseHeader();
            bool success = false;
            string errorType = "", errorMessage = "";
            ByteString errorData = null;
            int limit = input.PushLimit((int)input.ReadRawVarint32());
            uint tag;
            string name;
            while (input.ReadTag(out tag, out name))
            {
                switch ((int)(tag >> 3))
                {
                    case SuccessField: input.ReadBool(ref success); break;
                    case ErrorTypeField: input.ReadString(ref errorType); break;
                    case ErrorMessageField: input.ReadString(ref errorMessage); break;
                    case ErrorDataField: input.ReadBytes(ref errorData); break;
                    default: input.SkipField(); break;
                }
            }
            input.PopLimit(limit);
            header.Success = success;
            header.ErrorType = errorType;
            header.ErrorMessage = errorMessage;
            header.ErrorData = errorData;
            return header;
        }
    }

    internal static class Headers
    {
        public static void WriteDelimited(Stream stream, MemoryStream body)
        {
            CodedOutputStream output = CodedOutputStream.CreateInstance(stream);
            output.WriteRawVarint32((uint)body.Length);
            output.Flush();
            body.WriteTo(stream);
        }
    }
}
