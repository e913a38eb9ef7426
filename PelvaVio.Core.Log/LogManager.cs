using System;
using System.IO;
using System.Configuration;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.CompilerServices;

using log4net;

using PelvaVio.Core.Log.Implementation;

namespace PelvaVio.Core.Log {
    /// <summary>
    /// Wrapper class to provide an application-independent logger.
    /// </summary>
    [DebuggerStepThrough]
    public sealed class LogManager {
        internal static readonly bool DEBUGGING;
        internal static readonly bool DEBUG_STACKSEARCH;
        internal static readonly bool DEBUG_STACK;

        static LogManager() {
            DEBUGGING = Debugger.IsAttached;

            // True when a debugger is attached or the setting parses as true; a missing or invalid
            // setting gives false.
            DEBUG_STACKSEARCH = DEBUGGING || bool.TryParse(ConfigurationManager.AppSettings["DEBUG_STACKSEARCH"], out DEBUG_STACKSEARCH) && DEBUG_STACKSEARCH;
            // DEBUG_STACKSEARCH implies DEBUG_STACK.
            DEBUG_STACK = DEBUG_STACKSEARCH || bool.TryParse(ConfigurationManager.AppSettings["DEBUG_STACK"], out DEBUG_STACK) && DEBUG_STACK;

            Log4NetConfig.Configure();

            // Delete any existing log files from last session
            try
            {
                // Failures are swallowed because an exception escaping a static constructor would
                // leave LogManager unusable for the process.
                var appdataDir = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                if (!string.IsNullOrEmpty(appdataDir))
                {
                    var logDirectory = Path.Combine(appdataDir, @"BelnoRen\Log");
                    
                    if (Directory.Exists(logDirectory))
                    {
                        // Each delete has its own catch, so one locked file does not stop the
                        // rest.
                        var files = Directory.GetFiles(logDirectory, "BelnoRen.txt*");
                        foreach (var file in files)
                        {
                            try
                            {
                                File.Delete(file);
                            }
                            catch { }
                        }
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Enabled/disabled logging at runtime. This property does not check for the runtime flag,
        /// so can be used at any point to enable or disable logging.
        /// </summary>
        public static bool Enabled
        {
            get { return Log4NetConfig.Enabled; }
            set { Log4NetConfig.Enabled = value; }
        }

        /// <summary>
        /// Gets a logger instance for the specified type.
        /// </summary>
        /// <param name="type">The type to log for.</param>
        public static ILog GetLogger(Type type)
        {
            // A new adapter is created on every call.
            return new Log4NetAdapter(type);
        }

        /// <summary>
        /// Gets a logger instance for the inferred type.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ILog GetLogger()
        {
            Type declaringType = null;

            try
            {
                // Frame 1 is the caller; NoInlining keeps this method as frame 0 so frame 1 is not
                // the caller's caller.
                var stack = new StackFrame(1, false);
                declaringType = stack.GetMethod().DeclaringType;
            }
            catch
            {
                declaringType = typeof(UnknownType);
            }

            return GetLogger(declaringType);
        }
    }
}
