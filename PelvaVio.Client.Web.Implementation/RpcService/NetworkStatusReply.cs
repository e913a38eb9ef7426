namespace PelvaVio.Client.Communications.Proto
{
    public sealed partial class NetworkStatusReply
    {
        public sealed partial class Builder
        {
            /// <summary>
            /// The sign-in state travels as its number.
            /// </summary>
            public Builder SetIsUserSignedIn(PelvaVio.Client.Common.Interfaces.SignInStatus value)
            {
                return SetIsUserSignedIn((int)value);
            }
        }
    }
}
