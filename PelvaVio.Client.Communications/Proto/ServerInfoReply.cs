namespace PelvaVio.Client.Communications.Proto
{
    public sealed partial class ServerInfoReply
    {
        public sealed partial class Builder
        {
            /// <summary>
            /// The server version travels as its text, e.g. "4.2".
            /// </summary>
            public Builder SetServerVersion(System.Version value)
            {
                return SetServerVersion(value.ToString());
            }
        }
    }
}
