/*
 * Builds an NLog configuration in code and installs it, unless a configuration already exists. A
 * daily-archived file target is always added. A debug run also adds a colored console target and
 * logs Trace and above to both targets, while a normal run logs only Error and above to the file.
 */
using NLog;
using NLog.Config;
using NLog.Targets;

namespace Intuit.Applications.PTDesktopSDK.Core.Log
{
    public class LogConfiguration
    {
        public void InitializeConfig(bool isDebug)
        {
            //set the the NLog configuration only if it's not configured yet by other dll
            if (LogManager.Configuration != null) return;

            var config = new LoggingConfiguration();
            var Layout = @"${longdate} | ${level} | ${logger} | ${callsite} | ${message} | ${exception:innerFormat=StackTrace,ToString:format=ToString,StackTrace}";

            FileTarget logfile = SetupFileTarget(Layout);
            config.AddTarget("file", logfile);

            if (isDebug)
            {
                var consoleTarget = new ColoredConsoleTarget();
                config.AddTarget("console", consoleTarget);
                consoleTarget.Layout = Layout;

                AddLoggingRule(config, consoleTarget, LogLevel.Trace);
                AddLoggingRule(config, logfile, LogLevel.Trace);
            }
            else
            {
                AddLoggingRule(config, logfile, LogLevel.Error);
            }
            LogManager.Configuration = config;
        }

        private void AddLoggingRule(LoggingConfiguration config, Target aTarget, LogLevel aLogLevel)
        {
            // The wildcard limits each rule to loggers whose names start with this namespace
            // prefix, such as the class logger in AppInfoCache.
            var rule = new LoggingRule("Intuit.Applications.PTDesktopSDK.*", aLogLevel, aTarget);
            config.LoggingRules.Add(rule);
        }

        private FileTarget SetupFileTarget(string layout)
        {
            var logdir = "${specialfolder:dir=:file=:folder=LocalApplicationData}\\Intuit\\PTDesktop\\Log\\";
            var filetarget = new FileTarget();
            filetarget.Layout = layout;
            filetarget.FileName = logdir + "PTDesktopAPI.txt";
            filetarget.ArchiveFileName = logdir + "PTDesktopAPI{#}.txt";
            // Archives once a day and keeps at most seven archive files, each numbered through the
            // {#} placeholder.
            filetarget.ArchiveEvery = FileArchivePeriod.Day;
            filetarget.ArchiveNumbering = ArchiveNumberingMode.Rolling;
            filetarget.MaxArchiveFiles = 7;
            // The file is reopened for each write, which lets several processes append to the same
            // log.
            filetarget.ConcurrentWrites = true;
            filetarget.KeepFileOpen = false;

            return filetarget;
        }
    }
}
