/*
 * Disposable collection that reports readiness and a count and can ensure acquisition.
 */
using System;

namespace PelvaVio.Core.Services
{
    public interface IAcquiredCollection : IDisposable
    {
        bool CanPerform { get; }

        void AssureAcquisition();

        int Count { get; }
    }
}
