namespace PelvaVio.Core.EventBroker
{
    /// <summary>
    /// Marks the user context that a context event and its subscribers carry.
    /// </summary>
    public interface IUserContext
    {
    }
}
