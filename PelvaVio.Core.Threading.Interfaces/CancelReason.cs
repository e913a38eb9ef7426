namespace PelvaVio.Core.Threading.Interfaces
{
    /// <summary>
    ///   Why a task was asked to cancel. The tree names the same reason in several ways; those
    ///   names share one value.
    /// </summary>
    public enum CancelReason
    {
        None,
        User,
        UserCancel = User,
        UserCancelled = User,
        UserRequest = User,
        App,
        System,
        Forced,
        Error,
        Exception = Error,
    }
}
