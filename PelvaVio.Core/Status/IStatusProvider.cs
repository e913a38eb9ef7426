/*
 * Status provider that reports messages, progress, clears and errors, raises the IStatusEvents
 * events, and can aggregate another event source.
 */
using System;

namespace PelvaVio.Core.Status
{
    public interface IStatusProvider : IStatusEvents
    {
        void SetStatusMessage(string text);
        void SetProgress(int current, int max);
        void Clear();
        void HandleError(string message);
        void HandleError(string message, Exception error);
        void AggregateEvents(IStatusEvents events);
    }
}
