// Stand-in for the CSharpTest.Net library, written for this project: lock strategies whose Read()
// and Write() return the held lock as an IDisposable.
using System;
using System.Threading;

namespace CSharpTest.Net.Synchronization
{
    public interface ILockStrategy : IDisposable
    {
        /// <summary>Takes the lock for reading; disposing the result releases it.</summary>
        IDisposable Read();

        /// <summary>Takes the lock for writing; disposing the result releases it.</summary>
        IDisposable Write();
    }

    /// <summary>Many readers or one writer (recursion allowed).</summary>
    public class ReaderWriterLocking : ILockStrategy
    {
        private readonly ReaderWriterLockSlim _lock = new ReaderWriterLockSlim(LockRecursionPolicy.SupportsRecursion);

        public IDisposable Read()
        {
            _lock.EnterReadLock();
            return new Release(_lock.ExitReadLock);
        }

        public IDisposable Write()
        {
            _lock.EnterWriteLock();
            return new Release(_lock.ExitWriteLock);
        }

        public void Dispose()
        {
            _lock.Dispose();
        }

        private sealed class Release : IDisposable
        {
            private Action _exit;

            public Release(Action exit)
            {
                _exit = exit;
            }

            public void Dispose()
            {
                Action exit = Interlocked.Exchange(ref _exit, null);
                if (exit != null)
                    exit();
            }
        }
    }
}
