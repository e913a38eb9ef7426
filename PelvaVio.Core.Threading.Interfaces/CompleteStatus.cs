namespace PelvaVio.Core.Threading.Interfaces
{
    /// <summary>
    ///   How a task ended. The tree names the same outcome in several ways; those names share
    ///   one value.
    /// </summary>
    public enum CompleteStatus
    {
        Success,
        Failure,
        Fail = Failure,
        Error = Failure,
        Cancelled,
        Canceled = Cancelled,
        Cancel = Cancelled,
        UserCancel = Cancelled,
        Warning,
        Rejected,
    }
}
