/*
 * Sets up log4net for this library. Configure first publishes global properties: some as fixed
 * strings, and some as objects whose ToString runs whenever log4net asks for the value. It then
 * loads settings from the application's log4net section or, if that section is absent, from an
 * embedded default file. Finally it adjusts every repository: exceptions get ExceptionRenderer,
 * and known appender types get fixed layouts. The debug-location properties read the thread-static
 * value that DebugLocation.SetCurrent stores before each message, so they show data only when that
 * capture is on.
 */
using System;
using System.Diagnostics;
using System.Configuration;

using log4net;
using log4net.Config;
using log4net.Appender;
using log4net.Repository;
using log4net.Layout;
using log4net.Util;
using log4net.Core;

using System.Reflection;
using System.IO;

using System.Collections.Generic;
using System.Linq;
using System.Text;


namespace PelvaVio.Core.Log.Implementation {
	[DebuggerStepThrough()]
	internal static class Log4NetConfig {
		private class StaticContextReport {
			#region ToString()
			public override string ToString() {
				try {
					// Example: scopes started as A and then B yield "A::B". The stack enumerates
					// innermost first, hence the Reverse.
					IEnumerable<Log4NetContext> contextEnumerator = Log4NetContext.GetCurrentContext();
					if (contextEnumerator == null) {
						return string.Empty;
					}
					List<Log4NetContext> contextList = new List<Log4NetContext>(contextEnumerator);
					contextList.Reverse();
					StringBuilder sb = new StringBuilder();
					foreach (Log4NetContext context in contextList) {
						if (sb.Length > 0) {
							sb.Append("::");
						}
						sb.Append(context.Name);
					}
					return sb.ToString();
				}
				catch {//anything
					return string.Empty;
				}
			}
			#endregion
		}
		private class YieldCurrentThreadId {
			#region ToString()
			public override string ToString() {
				return System.Threading.Thread.CurrentThread.ManagedThreadId.ToString();
			}
			#endregion
		}
		private class YieldCurrentProcessName {
			#region ToString()
			public override string ToString() {
				try {
					// Returns an empty string if the process information cannot be read.
					return Process.GetCurrentProcess().MainModule.ModuleName;
				}
				catch {//anything
					return string.Empty;
				}
			}
			#endregion
		}
		private class YieldCurrentEntryAssembly {
			#region ToString()
			public override string ToString() {
				Assembly ass = Assembly.GetEntryAssembly();
				if (ass != null) {
					return ass.GetName().Name;
				}
				return string.Empty;
			}
			#endregion
		}
		private class YieldCurrentDefaultLogFile {
			#region ToString()
			public override string ToString() {
				try {
					// Reads the strings that AddGlobalProperties stored earlier, so processname
					// and entryassembly must be set before this runs. The AppDomain name is used
					// only when both are empty, with characters that are invalid in file names
					// replaced by '-'.
					string name = (GlobalContext.Properties["processname"] as string);
					if (!String.IsNullOrEmpty(name)) return name;

					name = (GlobalContext.Properties["entryassembly"] as string);
					if (!String.IsNullOrEmpty(name)) return name;

					name = AppDomain.CurrentDomain.FriendlyName;
					if (name != null) {
						string invalidChars = @"\/:*?""<>|";
						foreach (char ch in invalidChars) {
							name = name.Replace(ch, '-');
						}
						return name;
					}
				}
				catch {
				}
				return "PelvaVio";
			}
			#endregion
		}
		private class YieldCurrentDefaultLogDir {
			#region ToString()
			public override string ToString() {
				// Falls back to a fixed folder on the C drive when the per-user application data
				// folder is unavailable.
				string userPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
				if (!string.IsNullOrEmpty(userPath)) {
					return Path.Combine(userPath, @"BelnoRen\Log");
				}

				return @"C:\PelvaVioLog";
			}
			#endregion
		}
		private class YieldDebugLocationFull {
			#region ToString()
			public override string ToString() {
				return DebugLocation.CurrentLocation.ToString();
			}
			#endregion
		}
		private class YieldDebugLocationFile {
			#region ToString()
			public override string ToString() {
				return DebugLocation.CurrentLocation.FileName;
			}
			#endregion
		}
		private class YieldDebugLocationFileLine {
			#region ToString()
			public override string ToString() {
				DebugLocation loc = DebugLocation.CurrentLocation;
				// Empty for NoLocation; a location captured without file information shows 0.
				if (!loc.IsNone) {
					return loc.FileLine.ToString();
				}
				return string.Empty;
			}
			#endregion
		}
		private class YieldDebugLocationFileCol {
			#region ToString()
			public override string ToString() {
				DebugLocation loc = DebugLocation.CurrentLocation;
				if (!loc.IsNone) {
					return loc.FileColumn.ToString();
				}
				return string.Empty;
			}
			#endregion
		}
		private class YieldDebugLocationMethod {
			#region ToString()
			public override string ToString() {
				return DebugLocation.CurrentLocation.Method;
			}
			#endregion
		}
		private class YieldDebugLocationMethodType {
			#region ToString()
			public override string ToString() {
				return DebugLocation.CurrentLocation.MethodType.FullName;
			}
			#endregion
		}
		private class YieldDebugLocationMethodName {
			#region ToString()
			public override string ToString() {
				return DebugLocation.CurrentLocation.MethodName;
			}
			#endregion
		}
		private class YieldDebugLocationMethodArgs {
			#region ToString()
			public override string ToString() {
				return DebugLocation.CurrentLocation.MethodArgs;
			}
			#endregion
		}

		#region Enabled
		public static bool Enabled {
			get {
				// Only the first repository decides the result, and a threshold of Off means
				// disabled.
				foreach (ILoggerRepository rep in log4net.LogManager.GetAllRepositories()) {
					return rep.Threshold != log4net.Core.Level.Off;
				}

				// if it doesn't exist, it's not enabled
				return false;
			}
			set {
				// we assume that when we turn it on and off, we turn it on or off everywhere
				foreach (ILoggerRepository rep in log4net.LogManager.GetAllRepositories()) {
					rep.Threshold = (value ? log4net.Core.Level.All : log4net.Core.Level.Off);
				}
			}
		}
		#endregion
		#region Configure()
		public static void Configure() {
			Trace.WriteLine("Configuring log4net", typeof(Log4NetConfig).FullName);

			try {
				// Properties are published before XmlConfigurator runs so that settings applied
				// during configuration can already refer to them.
				AddGlobalProperties();

				object configData = ConfigurationManager.GetSection("log4net");
				if (configData != null) {
					XmlConfigurator.Configure();
				}
				else {
					// The resource name is the namespace of LogManager followed by
					// .log4net.default.config.
					using (Stream s = typeof(LogManager).Assembly.GetManifestResourceStream(string.Format("{0}.log4net.default.config", typeof(LogManager).Namespace))) {
						XmlConfigurator.Configure(s);
					}
				}

				foreach (ILoggerRepository rep in log4net.LogManager.GetAllRepositories()) {
					ConfigureRepository(rep);
				}
			}
			catch (Exception err) {
				// Failures are reported only to Trace and standard error. The method still writes
				// its start-up debug message afterwards.
				Trace.WriteLine(err.ToString(), typeof(Log4NetConfig).FullName);
				System.Console.Error.WriteLine("{1}: {0}", err.ToString(), typeof(Log4NetConfig).FullName);
			}

			log4net.LogManager.GetLogger(typeof(Log4NetConfig)).Debug("log4net started.");
		}
		private static void ConfigureRepository(ILoggerRepository rep) {
			// log4net matches renderers by type hierarchy, so derived exception types also use
			// ExceptionRenderer.
			rep.RendererMap.Put(typeof(Exception), new ExceptionRenderer());

			foreach (IAppender apndr in rep.GetAppenders()) {
				ConfigureAppender(rep, apndr);
			}
		}
		#endregion
		#region ConfigureLogger()
		private static void ConfigureAppender(ILoggerRepository rep, IAppender apndr) {
			AppenderSkeleton appender = apndr as AppenderSkeleton;
			if (appender == null) {
				return;
			}

			Type appenderType = appender.GetType();
			// These are exact type comparisons: subclasses of these appenders, other than the
			// listed PelvaVio FileAppender, keep their configured layout.
			if ((appenderType == typeof(AspNetTraceAppender)) ||
				(appenderType == typeof(DebugAppender)) ||
				(appenderType == typeof(TraceAppender))) {
				appender.Layout = new PatternLayout("[%property{threadid}] %level - %message%property{debug}%newline");
			}
			else if ((appenderType == typeof(ConsoleAppender)) ||
				(appenderType == typeof(ColoredConsoleAppender))) {
				appender.Layout = new PatternLayout("[%2property{threadid}] %-5level %message%newline");
			}
			else if ((appenderType == typeof(FileAppender)) ||
				(appenderType == typeof(RollingFileAppender)) || 
				(appenderType == typeof(PelvaVio.Core.Log.Log4Net.FileAppender))) {
				// The cast gives null for a type that is not a log4net FileAppender; in that case
				// the flush setting and the append check are skipped.
				FileAppender fileAppender = appender as FileAppender;
				if (fileAppender != null) {
					fileAppender.ImmediateFlush = true;
				}

				// A message-only layout is installed first so that the one-off Emergency event
				// below is written as raw text. The CSV layout replaces it afterwards, and this
				// order must stay.
				appender.Layout = new PatternLayout("%message");
				string fileHeader = (string.Format("date,thread,level,type,stack,message{0}", Environment.NewLine));
				string emergencyText = fileHeader;
				// When appending to an existing file, a banner of star lines with the command line
				// and start time goes before the header, so each run is separated in the file.
				if ((fileAppender != null) && fileAppender.AppendToFile) {
					emergencyText = string.Format(
						"{0}{1}{0}{1}{0}PROGRAM: {2}{0}STARTED: {3}{0}{1}{0}{1}{0}{4}",
						Environment.NewLine,
						new string('*', 80),
						Environment.CommandLine,
						DateTime.Now.ToString("U"),
						fileHeader
					);
				}
				LoggingEvent e = new LoggingEvent(typeof(Log4NetConfig), rep, typeof(Log4NetConfig).FullName, Level.Emergency, emergencyText, null);
				appender.DoAppend(e);

				// Each row holds date, thread id, level, logger name, scope stack and message,
				// matching the header columns; the layout also carries the header as its Header.
				PatternLayout layout = new PatternLayout("%date{yyyy-MM-dd HH:mm:ss.fff},%property{threadid},%level,%logger,%property{stack},%message%property{debug}%newline");
				layout.Header = fileHeader;
				appender.Layout = layout;
			}
		}
		#endregion
		#region AddGlobalProperties()
		private static void AddGlobalProperties() {
			// Objects are stored for values that change per event or per thread; process and
			// directory names are stored once as strings. processname and entryassembly must come
			// before defaultlogfile, which reads them.
			GlobalContext.Properties["stack"] = new StaticContextReport();
			GlobalContext.Properties["threadid"] = new YieldCurrentThreadId();
			GlobalContext.Properties["processname"] = new YieldCurrentProcessName().ToString();
			GlobalContext.Properties["entryassembly"] = new YieldCurrentEntryAssembly().ToString();
			GlobalContext.Properties["defaultlogfile"] = new YieldCurrentDefaultLogFile().ToString();
			GlobalContext.Properties["defaultlogdir"] = new YieldCurrentDefaultLogDir().ToString();

			GlobalContext.Properties["debug"] = new YieldDebugLocationFull();
			GlobalContext.Properties["file"] = new YieldDebugLocationFile();
			GlobalContext.Properties["line"] = new YieldDebugLocationFileLine();
			GlobalContext.Properties["column"] = new YieldDebugLocationFileCol();
			GlobalContext.Properties["method"] = new YieldDebugLocationMethod();
			GlobalContext.Properties["method.type"] = new YieldDebugLocationMethodType();
			GlobalContext.Properties["method.name"] = new YieldDebugLocationMethodName();
			GlobalContext.Properties["method.args"] = new YieldDebugLocationMethodArgs();
		}
		#endregion
	}
}
