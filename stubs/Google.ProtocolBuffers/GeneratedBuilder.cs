// Stand-in for the Google.ProtocolBuffers library, written for this project: the base class of
// generated builders. The generated builder parses its own fields in MergeFrom(ICodedInputStream,
// ExtensionRegistry); this base feeds it from arrays, byte strings and streams, checks required
// fields on Build, and keeps fields it does not know.
using System;
using System.IO;
using Google.ProtocolBuffers.Descriptors;

namespace Google.ProtocolBuffers
{
    public abstract class GeneratedBuilder<TMessage, TBuilder> : IBuilder<TMessage, TBuilder>
        where TMessage : GeneratedMessage<TMessage, TBuilder>
        where TBuilder : GeneratedBuilder<TMessage, TBuilder>
    {
        protected abstract TBuilder ThisBuilder { get; }

        /// <summary>The message under construction (a private copy the builder may change).</summary>
        protected abstract TMessage MessageBeingBuilt { get; }

        public abstract TMessage DefaultInstanceForType { get; }

        public virtual MessageDescriptor DescriptorForType
        {
            get { return DefaultInstanceForType.DescriptorForType; }
        }

        public virtual bool IsInitialized
        {
            get { return MessageBeingBuilt.IsInitialized; }
        }

        public abstract TBuilder Clear();

        public abstract TBuilder Clone();

        public abstract TMessage BuildPartial();

        public abstract TBuilder MergeFrom(TMessage other);

        public abstract TBuilder MergeFrom(ICodedInputStream input, ExtensionRegistry extensionRegistry);

        /// <summary>Merges a message of this builder's type; generated code handles that case itself.</summary>
        public virtual TBuilder MergeFrom(IMessage other)
        {
            TMessage same = other as TMessage;
            if (same != null)
                return MergeFrom(same);
            throw new ArgumentException("Cannot merge a message of type " + (other == null ? "null" : other.GetType().FullName)
                                        + " into a builder of " + typeof(TMessage).FullName + ".");
        }

        public virtual TBuilder MergeFrom(IMessageLite other)
        {
            IMessage message = other as IMessage;
            if (message == null)
                throw new ArgumentException("Cannot merge a message of type " + (other == null ? "null" : other.GetType().FullName)
                                            + " into a builder of " + typeof(TMessage).FullName + ".");
            return MergeFrom(message);
        }

        public virtual TBuilder MergeFrom(ICodedInputStream input)
        {
            return MergeFrom(input, ExtensionRegistry.Empty);
        }

        public virtual TBuilder MergeFrom(ByteString data)
        {
            return MergeFrom(data.ToByteArray(), ExtensionRegistry.Empty);
        }

        public virtual TBuilder MergeFrom(ByteString data, ExtensionRegistry extensionRegistry)
        {
            return MergeFrom(data.ToByteArray(), extensionRegistry);
        }

        public virtual TBuilder MergeFrom(byte[] data)
        {
            return MergeFrom(data, ExtensionRegistry.Empty);
        }

        public virtual TBuilder MergeFrom(byte[] data, ExtensionRegistry extensionRegistry)
        {
            return MergeFrom(CodedInputStream.CreateInstance(data), extensionRegistry);
        }

        /// <summary>Reads the message from the rest of the stream.</summary>
        public virtual TBuilder MergeFrom(Stream input)
        {
            return MergeFrom(input, ExtensionRegistry.Empty);
        }

        public virtual TBuilder MergeFrom(Stream input, ExtensionRegistry extensionRegistry)
        {
            return MergeFrom(CodedInputStream.CreateInstance(input), extensionRegistry);
        }

        /// <summary>
        /// Reads one message written by WriteDelimitedTo: a varint size, then that many bytes. The stream
        /// is left right after the message.
        /// </summary>
        public virtual TBuilder MergeDelimitedFrom(Stream input)
        {
            return MergeDelimitedFrom(input, ExtensionRegistry.Empty);
        }

        public virtual TBuilder MergeDelimitedFrom(Stream input, ExtensionRegistry extensionRegistry)
        {
            int size = ReadDelimitedSize(input);
            byte[] data = new byte[size];
            int done = 0;
            while (done < size)
            {
                int read = input.Read(data, done, size - done);
                if (read <= 0)
                    throw InvalidProtocolBufferException.TruncatedMessage();
                done += read;
            }
            return MergeFrom(data, extensionRegistry);
        }

        private static int ReadDelimitedSize(Stream input)
        {
            int result = 0;
            for (int shift = 0; shift < 35; shift += 7)
            {
                int b = input.ReadByte();
                if (b < 0)
                    throw InvalidProtocolBufferException.TruncatedMessage();
                result |= (b & 0x7F) << shift;
                if ((b & 0x80) == 0)
                {
                    if (result < 0)
                        throw InvalidProtocolBufferException.NegativeSize();
                    return result;
                }
            }
            throw InvalidProtocolBufferException.MalformedVarint();
        }

        /// <summary>Builds the message; throws UninitializedMessageException when a required field is missing.</summary>
        public TMessage Build()
        {
            TMessage result = BuildPartial();
            if (!result.IsInitialized)
                throw new UninitializedMessageException(result);
            return result;
        }

        /// <summary>Build for messages just parsed: a missing required field means the input was invalid.</summary>
        public TMessage BuildParsed()
        {
            TMessage result = BuildPartial();
            if (!result.IsInitialized)
                throw new UninitializedMessageException(result).AsInvalidProtocolBufferException();
            return result;
        }

        public UnknownFieldSet UnknownFields
        {
            get { return MessageBeingBuilt.UnknownFields; }
            set { MessageBeingBuilt.SetUnknownFields(value); }
        }

        public TBuilder MergeUnknownFields(UnknownFieldSet unknownFields)
        {
            if (unknownFields != null && unknownFields.SerializedSize > 0)
                UnknownFields = UnknownFieldSet.CreateBuilder(UnknownFields).MergeFrom(unknownFields).Build();
            return ThisBuilder;
        }

        /// <summary>
        /// Handles a field the generated code does not know: binary fields are kept in
        /// <paramref name="unknownFields"/>, named fields of text formats are skipped.
        /// </summary>
        protected virtual bool ParseUnknownField(ICodedInputStream input, UnknownFieldSet.Builder unknownFields,
                                                 ExtensionRegistry extensionRegistry, uint tag, string fieldName)
        {
            CodedInputStream binary = input as CodedInputStream;
            if (binary != null && tag != 0)
            {
                unknownFields.MergeFieldFrom(tag, binary);
                return true;
            }
            return input.SkipField();
        }

        IMessageLite IBuilderLite.WeakBuild()
        {
            return Build();
        }

        IMessage IBuilder.WeakBuild()
        {
            return Build();
        }

        IMessageLite IBuilderLite.WeakBuildPartial()
        {
            return BuildPartial();
        }

        IMessage IBuilder.WeakBuildPartial()
        {
            return BuildPartial();
        }

        IBuilderLite IBuilderLite.WeakMergeFrom(IMessageLite message)
        {
            return MergeFrom(message);
        }

        IBuilderLite IBuilderLite.WeakMergeFrom(ICodedInputStream input, ExtensionRegistry registry)
        {
            return MergeFrom(input, registry);
        }
    }
}
