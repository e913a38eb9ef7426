/*
 * Listens on a background thread for the named events "{instanceKey}.{signal}" and passes each
 * received signal to a relay callback. The constructor takes the "{instanceKey}.LOCK" mutex to
 * serialise startup. It then hands the mutex to the worker thread, which holds it as long as it
 * listens, so broadcasters can tell this instance is alive. After each signal the event is reset,
 * and an "{instanceKey}.ACK" event is set if it already existed. Dispose stops the loop.
 */
using System;
using System.Threading;
using PelvaVio.Client.Communications.Proto;
using PelvaVio.Core.Log;

namespace PelvaVio.Client.Communications.IpcSignals
{
    public class IpcSignalMonitor : IDisposable
    {
        private static readonly ILog Logger = LogManager.GetLogger();

        private readonly string _prefix;
        private readonly Mutex _exclusive;
        /// <summary>
        /// Indexed by signal value. Slot 0 holds the private quit event, so the index WaitAny
        /// returns casts straight to IpcSignalType.
        /// </summary>
        private readonly EventWaitHandle[] _handles;
        private readonly Thread _thread;
        private readonly Action<IpcSignalType> _relay;
        private readonly ManualResetEvent _quit;

        public IpcSignalMonitor(Action<IpcSignalType> relay)
        {
            bool created;

            _exclusive = new Mutex(true, string.Format("{0}.LOCK", BelnoRenServices.InstanceKey), out created);
            try
            {
                // Another holder gets one second to release the mutex before construction fails.
                // An abandoned mutex counts as acquired.
                if (!created && !_exclusive.WaitOne(1000, false)) throw new ApplicationException();
            }
            catch (AbandonedMutexException) { }

            try
            {
                _relay = relay;
                _prefix = BelnoRenServices.InstanceKey;
                
                int maximum = int.MinValue;
                foreach (object value in Enum.GetValues(typeof(IpcSignalType)))
                    if ((int)value > maximum)
                        maximum = (int)value;

                // Every value from 1 to the largest enum value gets a named event, whether or not
                // that value is defined.
                _handles = new EventWaitHandle[maximum + 1];
                _handles[0] = _quit = new ManualResetEvent(false);

                for (int i = 1; i <= maximum; i++)
                {
                    IpcSignalType message = (IpcSignalType)i;
                    string name = string.Format("{0}.{1}", _prefix, message);
                    _handles[i] = new EventWaitHandle(false, EventResetMode.ManualReset, name);
                }

                _thread = new Thread(Run);
                _thread.IsBackground = true;
                _thread.Name = GetType().FullName;
                _thread.SetApartmentState(ApartmentState.MTA);

                using (var signal = new ManualResetEvent(false))
                {
                    _thread.Start(signal);
                    // Blocks until Run has started, so the mutex is released below only once the
                    // thread is running and about to claim it. A Mutex belongs to the thread that
                    // acquired it, so the worker must take it itself.
                    signal.WaitOne();
                }
            }
            finally { _exclusive.ReleaseMutex(); }
        }

        private void Run(object osignal)
        {
            ((ManualResetEvent)osignal).Set();
            _exclusive.WaitOne();
            try
            {
                int event_index = -1;
                while (event_index != 0)
                {
                    try
                    {
                        event_index = EventWaitHandle.WaitAny(_handles);
                        IpcSignalType type = (IpcSignalType)event_index;
                        Logger.DebugFormat("Received IpcSignal: {0}", type);
                        _relay(type);
                    }
                    catch(ThreadAbortException) { return; }
                    catch(Exception ex)
                    {
                        Logger.Error(ex);
                    }
                    finally
                    {
                        if (event_index > 0)
                        {
                            // Manual-reset events stay signalled until reset here; without this,
                            // WaitAny would return the same index again at once.
                            _handles[event_index].Reset();
                            string name = string.Format("{0}.ACK", _prefix);
                            bool created;
                            using (var handle = new EventWaitHandle(false,
                                EventResetMode.ManualReset, name, out created))
                            {
                                // The ACK event is set only if it already existed. One created
                                // here is just closed again.
                                if (!created)
                                    handle.Set();
                            }
                        }
                    }
                }
            }
            finally
            {
                _exclusive.ReleaseMutex();
            }
        }

        public void Dispose()
        {
            _quit.Set();
            _thread.Join(10000);
        }
    }
}
