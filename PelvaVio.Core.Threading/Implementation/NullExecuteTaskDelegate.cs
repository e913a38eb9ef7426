/*
 * A task body that does nothing and reports Success at once, so a waiter on its status returns
 * immediately.
 */
namespace PelvaVio.Core.Threading.Implementation
{
    using PelvaVio.Core.Threading.Interfaces;

    public class NullExecuteTaskDelegate
    {
        public void Execute(IStatusComplete status)
        {
            status.ReportComplete(new CompleteDetail(CompleteStatus.Success));
        }
    }
}
