namespace PelvaVio.Client.BusinessObjects
{
    /// <summary>
    /// The codes a failed SingupReply carries in ErrorCode.
    /// </summary>
    public static class ApplicationErrorCode
    {
        public enum ErrorCode
        {
            UserAlreadyExists = 1
        }
    }
}
