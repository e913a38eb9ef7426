/*
 * Signature of a task body that reports its outcome through the status it receives.
 */
namespace PelvaVio.Core.Threading.Interfaces
{
    public delegate void ExecuteTaskDelegate(IStatusComplete status);
}
