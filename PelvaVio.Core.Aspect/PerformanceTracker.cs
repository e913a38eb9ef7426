/*
 * Times a unit of work between Start and Stop using TimeProvider.Now, then logs the event count,
 * elapsed milliseconds, events per second and seconds per event. Instrument wraps a delegate in
 * that pair and uses its return value as the event count.
 */
using System;
using PelvaVio.Core.Log;

namespace PelvaVio.Core.Aspect
{
    public class PerformanceTracker
    {
        public delegate T InstrumentHandler<T>();

        private static readonly ILog Logger = LogManager.GetLogger();
        private readonly string _processDescription;
        private double _events;
        private DateTime _start;
        private DateTime _stop;

        public PerformanceTracker(string processDescription)
        {
            _processDescription = processDescription;
        }

        public void Start()
        {
            _events = 0;
            _start = TimeProvider.Now;
        }

        public void Stop(double events)
        {
            _events = events;
            _stop = TimeProvider.Now;

            double totalMilliseconds = (_stop - _start).TotalMilliseconds;
            double totalSeconds = totalMilliseconds/1000;
            // Equal start and stop times yield "NA" instead of dividing by zero; e.g. 500 events
            // over 2000 ms give 250 e/s and 0.004 s/e.
            string eventsPerSecond = totalSeconds==0 ? "NA" : (_events/totalSeconds).ToString();
            string secondPerEvents = _events==0? "NA" : (totalSeconds/_events).ToString();

            Logger.InfoFormat(_processDescription + " consumed '{0}' events in '{1}' ms. e/s = '{2}'. s/e = '{3}'",
                              _events, totalMilliseconds, eventsPerSecond, secondPerEvents);
        }

        public T Instrument<T>(InstrumentHandler<T> process)
        {
            Start();

            T rtn = default(T);
            try
            {
                rtn = process();
            }
            finally
            {
                // Runs in finally so timing is logged even when process throws; rtn then still
                // holds default(T), which logs zero events for numeric T.
                Stop(Convert.ToDouble(rtn));
            }

            return rtn;
        }
    }
}
