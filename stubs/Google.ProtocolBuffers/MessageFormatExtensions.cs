// Stand-in for the Google.ProtocolBuffers library, written for this project: the extension method that
// fills a builder from JSON text.
using Google.ProtocolBuffers.Serialization;

namespace Google.ProtocolBuffers
{
    public static class MessageFormatExtensions
    {
        /// <summary>Merges the JSON object in <paramref name="json"/> into the builder and returns it.</summary>
        public static TBuilder MergeFromJson<TBuilder>(this TBuilder builder, string json) where TBuilder : IBuilderLite
        {
            return JsonFormatReader.CreateInstance(json).Merge(builder);
        }
    }
}
