// Stand-in for the Google.ProtocolBuffers library, written for this project: the errors raised
// while parsing malformed input and while building a message that lacks required fields.
using System;
using System.IO;

namespace Google.ProtocolBuffers
{
    /// <summary>Thrown when the input is not a valid protobuf encoding.</summary>
    public class InvalidProtocolBufferException : IOException
    {
        internal InvalidProtocolBufferException(string message)
            : base(message)
        {
        }

        public static InvalidProtocolBufferException InvalidTag()
        {
            return new InvalidProtocolBufferException("Protocol message contained an invalid tag (zero).");
        }

        internal static InvalidProtocolBufferException TruncatedMessage()
        {
            return new InvalidProtocolBufferException(
                "While parsing a protocol message, the input ended unexpectedly in the middle of a field.");
        }

        internal static InvalidProtocolBufferException NegativeSize()
        {
            return new InvalidProtocolBufferException("Protocol message contained a field with a negative size.");
        }

        internal static InvalidProtocolBufferException MalformedVarint()
        {
            return new InvalidProtocolBufferException("Protocol message contained a malformed varint.");
        }

        internal static InvalidProtocolBufferException InvalidWireType()
        {
            return new InvalidProtocolBufferException("Protocol message contained a tag with an invalid wire type.");
        }

        internal static InvalidProtocolBufferException InvalidEndTag()
        {
            return new InvalidProtocolBufferException("Protocol message end-group tag did not match the expected tag.");
        }
    }

    /// <summary>Thrown by Build() when a required field of the message is not set.</summary>
    public class UninitializedMessageException : Exception
    {
        internal UninitializedMessageException(IMessageLite message)
            : base("Message " + message.GetType().FullName + " is missing required fields.")
        {
        }

        internal InvalidProtocolBufferException AsInvalidProtocolBufferException()
        {
            return new InvalidProtocolBufferException(Message);
        }
    }
}
