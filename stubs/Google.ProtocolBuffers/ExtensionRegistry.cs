// Stand-in for the Google.ProtocolBuffers library, written for this project. The project's protos
// declare no extensions, so the registry only needs to exist and be passed along.
namespace Google.ProtocolBuffers
{
    public sealed class ExtensionRegistry
    {
        private static readonly ExtensionRegistry empty = new ExtensionRegistry();

        private ExtensionRegistry()
        {
        }

        public static ExtensionRegistry Empty
        {
            get { return empty; }
        }
    }
}
