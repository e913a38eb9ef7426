/*
 * Lets event args and subscribers expose a user context, which Subscription compares before it
 * delivers.
 */
namespace PelvaVio.Core.EventBroker
{
    public interface IHaveUserContext
    {
        IUserContext Context { get; }
    }
}
