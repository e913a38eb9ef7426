// Written for this project (no source of it came with the parts): reads the JSON form of a
// BelnoRen.Proto message, as the vault's token service hands it out.
using Google.ProtocolBuffers;
using Google.ProtocolBuffers.Serialization;

namespace BelnoRen.Proto
{
    public static class ProtoSerializer
    {
        /// <summary>
        /// The message of type <typeparamref name="T"/> that <paramref name="json"/> holds. An error
        /// the message carries is not checked here.
        /// </summary>
        public static T TransformJsonStringToMessage<T>(string json) where T : IMessage
        {
            IMessageLite prototype = (IMessageLite)typeof(T).GetProperty("DefaultInstance").GetValue(null, null);
            IBuilderLite builder = prototype.WeakCreateBuilderForType();
            JsonFormatReader.CreateInstance(json).Merge(builder);
            return (T)builder.WeakBuild();
        }
    }
}
