// Stand-in for the Trackerbird usage-analytics SDK, written for this project.
using System;

namespace Trackerbird.Tracker
{
    /// <summary>
    /// Starts and stops the tracking session. The stand-in only keeps the session's settings: it
    /// calls no server.
    /// </summary>
    public static class App
    {
        static readonly object _lock = new object();
        static TBConfig _config;

        public static void Start(TBConfig config)
        {
            if (config == null)
                throw new ArgumentNullException("config");
            lock (_lock)
                _config = config;
        }

        public static void Stop()
        {
            lock (_lock)
                _config = null;
        }
    }
}
