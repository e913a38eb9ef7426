// Stand-in for the Google.ProtocolBuffers library, written for this project: the message and builder
// interfaces that generated code implements and that callers (RPC dispatch, serializers) work through.
using System;
using System.IO;
using Google.ProtocolBuffers.Descriptors;

namespace Google.ProtocolBuffers
{
    public interface IMessageLite
    {
        bool IsInitialized { get; }
        int SerializedSize { get; }
        void WriteTo(ICodedOutputStream output);
        void WriteTo(Stream output);
        void WriteDelimitedTo(Stream output);
        byte[] ToByteArray();
        ByteString ToByteString();
        IBuilderLite WeakCreateBuilderForType();
        IBuilderLite WeakToBuilder();
        IMessageLite WeakDefaultInstanceForType { get; }
    }

    public interface IMessageLite<TMessage, TBuilder> : IMessageLite
        where TMessage : IMessageLite<TMessage, TBuilder>
        where TBuilder : IBuilderLite<TMessage, TBuilder>
    {
        TMessage DefaultInstanceForType { get; }
        TBuilder CreateBuilderForType();
        TBuilder ToBuilder();
    }

    public interface IMessage : IMessageLite
    {
        MessageDescriptor DescriptorForType { get; }
        UnknownFieldSet UnknownFields { get; }
    }

    public interface IMessage<TMessage, TBuilder> : IMessage, IMessageLite<TMessage, TBuilder>
        where TMessage : IMessage<TMessage, TBuilder>
        where TBuilder : IBuilder<TMessage, TBuilder>
    {
    }

    public interface IBuilderLite
    {
        bool IsInitialized { get; }
        IMessageLite WeakBuild();
        IMessageLite WeakBuildPartial();
        IBuilderLite WeakMergeFrom(IMessageLite message);
        IBuilderLite WeakMergeFrom(ICodedInputStream input, ExtensionRegistry registry);
    }

    public interface IBuilderLite<TMessage, TBuilder> : IBuilderLite
        where TMessage : IMessageLite<TMessage, TBuilder>
        where TBuilder : IBuilderLite<TMessage, TBuilder>
    {
        TMessage DefaultInstanceForType { get; }
        TMessage Build();
        TMessage BuildPartial();
        TBuilder Clear();
        TBuilder Clone();
        TBuilder MergeFrom(IMessageLite other);
        TBuilder MergeFrom(ICodedInputStream input);
        TBuilder MergeFrom(ICodedInputStream input, ExtensionRegistry extensionRegistry);
        TBuilder MergeFrom(ByteString data);
        TBuilder MergeFrom(byte[] data);
        TBuilder MergeFrom(Stream input);
        TBuilder MergeDelimitedFrom(Stream input);
    }

    public interface IBuilder : IBuilderLite
    {
        MessageDescriptor DescriptorForType { get; }
        UnknownFieldSet UnknownFields { get; set; }
        new IMessage WeakBuild();
        new IMessage WeakBuildPartial();
    }

    public interface IBuilder<TMessage, TBuilder> : IBuilder, IBuilderLite<TMessage, TBuilder>
        where TMessage : IMessage<TMessage, TBuilder>
        where TBuilder : IBuilder<TMessage, TBuilder>
    {
        TBuilder MergeFrom(IMessage other);
        TBuilder MergeFrom(TMessage other);
    }

    /// <summary>
    /// Calls a service method by name; generated service code implements it on both sides of an RPC
    /// connection.
    /// </summary>
    public interface IRpcDispatch
    {
        TMessage CallMethod<TMessage, TBuilder>(string method, IMessageLite request, IBuilderLite<TMessage, TBuilder> response)
            where TMessage : IMessageLite<TMessage, TBuilder>
            where TBuilder : IBuilderLite<TMessage, TBuilder>;
    }

    /// <summary>
    /// The server side of a generated service: parses the request for the named method from the input
    /// and returns the reply message.
    /// </summary>
    public interface IRpcServerStub : IDisposable
    {
        IMessageLite CallMethod(string methodName, ICodedInputStream input, ExtensionRegistry registry);
    }
}
