/*
 * Contract for disposable commands that run with a status-and-control view; CommandWraper adapts
 * them to the queue.
 */
namespace PelvaVio.Core.Threading.Interfaces
{
    using System;

    public interface ICommandWithStatus : IDisposable
    {
        void Execute(IStatusAndControl control);
    }
}
