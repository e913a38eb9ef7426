/*
 * Builds the NLog configuration once per process: a daily rolling file target always, plus a
 * colored console target in debug mode. An existing configuration is never replaced, so the first
 * caller's debug flag wins.
 */
using NLog;
using NLog.Config;
using NLog.Layouts;
using NLog.Targets;

namespace Intuit.Applications.PTDesktopSDK.Core.Log
{
    public class LogConfiguration
    {
        public void InitializeConfig(bool isDebug)
        {
            // Skips setup when a configuration already exists, such as one loaded from an NLog
            // config file or set by an earlier PTCore.
            if (LogManager.Configuration != null)
                return;

            var config = new LoggingConfiguration();
            string layout = @"${longdate} | ${level} | ${logger} | ${callsite} | ${message} | ${exception:innerFormat=StackTrace,ToString:format=ToString,StackTrace}";
            FileTarget fileTarget = SetupFileTarget(layout);
            config.AddTarget("file", fileTarget);

            // Debug mode sends Trace and above to both targets; otherwise only Error and above
            // reaches the file.
            if (isDebug)
            {
                var consoleTarget = new ColoredConsoleTarget();
                config.AddTarget("console", consoleTarget);
                consoleTarget.Layout = layout;
                AddLoggingRule(config, consoleTarget, LogLevel.Trace);
                AddLoggingRule(config, fileTarget, LogLevel.Trace);
            }
            else
            {
                AddLoggingRule(config, fileTarget, LogLevel.Error);
            }

            LogManager.Configuration = config;
        }

        private void AddLoggingRule(LoggingConfiguration config, Target aTarget, LogLevel aLogLevel)
        {
            // The name pattern matches loggers whose names start with this namespace, which
            // GetCurrentClassLogger produces for classes here.
            var loggingRuleForConsole = new LoggingRule("Intuit.Applications.PTDesktopSDK.*", aLogLevel,
                                                        aTarget);
            config.LoggingRules.Add(loggingRuleForConsole);
        }

        /// <summary>
        /// Logs under the common application data folder, rolling the archive daily and keeping
        /// seven files. ConcurrentWrites with KeepFileOpen off lets several processes write to the
        /// same file.
        /// </summary>
        private FileTarget SetupFileTarget(string layout)
        {
            string roaming = @"${specialfolder:dir=:file=:folder=CommonApplicationData}\Intuit\PTDesktop\Log\";
            var fileTarget = new FileTarget
            {
                Layout = layout,
                FileName = roaming + @"PTDesktopAPI.txt",
                ArchiveFileName = roaming + @"PTDesktopAPI{#}.txt",
                ArchiveEvery = FileArchivePeriod.Day,
                ArchiveNumbering = ArchiveNumberingMode.Rolling,
                MaxArchiveFiles = 7,
                ConcurrentWrites = true,
                KeepFileOpen = false,
            };
            return fileTarget;
        }
    }
}
