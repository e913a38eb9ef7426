/*
 * Runs one action over an array of clients on a fixed set of background threads. The threads share
 * an atomic index counter, so each client is claimed by exactly one thread, and a shared cancel
 * flag stops them from claiming more. Call Start to launch the threads, then Dispose to block
 * until they have all finished.
 */
using PelvaVio.Client.DataModel.Objects;
using PelvaVio.Core.Log;
using System;
using System.Linq;
using System.Threading;

namespace PelvaVio.Client.Import.Implementation {
    internal class ImportWorkers : IDisposable {
        static readonly ILog Logger = LogManager.GetLogger();

        readonly ClientInfo[] _clients;
        readonly Action<ClientInfo> _task;
        readonly Thread[] _workers;

        /// <summary>
        /// Starts at -1 so the first Interlocked.Increment hands out index 0.
        /// </summary>
        int _index = -1;
        int _cancelled;

        public ImportWorkers(int nThreads, ClientInfo[] clients, Action<ClientInfo> task) {
            _clients = clients;
            _task = task;
            _workers = Enumerable.Range(0, nThreads)
                .Select((ix) => new Thread(RunTask) { IsBackground = true, Name = "Import Thread " + ix })
                .ToArray();
        }

        public void Cancel() {
            Interlocked.Exchange(ref _cancelled, 1);
        }

        public void Start() {
            foreach (var th in _workers)
                th.Start();
        }

        private void RunTask() {
            // CompareExchange with equal values is an atomic read of the flag; once it is 1, each
            // thread stops before claiming another client.
            while (Interlocked.CompareExchange(ref _cancelled, 1, 1) == 0)
                try {
                    var index = Interlocked.Increment(ref _index);
                    if (index >= _clients.Length)
                        break;

                    var client = _clients[index];
                    _task(client);
                } catch (ThreadAbortException) {
                    throw;
                } catch (OperationCanceledException) {
                    // A cancelled task sets the shared flag, so the other threads stop after their
                    // current client.
                    Cancel();
                    break;
                } catch (Exception exc) {
                    // Any other failure is logged and the thread moves on to the next client.
                    Logger.Error(exc);
                }
        }

        public void Dispose() {
            foreach (var th in _workers)
                th.Join();
        }
    }
}
