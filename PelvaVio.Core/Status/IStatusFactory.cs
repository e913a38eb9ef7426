/*
 * Builds a status provider for a context object; ITask passes its sender.
 */
namespace PelvaVio.Core.Status
{
    public interface IStatusFactory
    {
        IStatusProvider Make(object contextObject);
    }
}
