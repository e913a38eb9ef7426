/*
 * Implements this library's ILog over one log4net logger per type. Each logging method checks its
 * level first, then calls DebugLocation.SetCurrent so layouts can show the caller, then forwards
 * to log4net. Format methods go through Format, which uses the invariant culture by default and
 * swaps Exception arguments for ExceptionLogFormat text. Start opens a Log4NetContext scope, and
 * StartSilent raises a per-thread counter that mutes debug output until it is disposed.
 */
using System;
using System.Text;
using System.Globalization;
using System.Diagnostics;

namespace PelvaVio.Core.Log.Implementation {
	/// <summary>
	/// c'mon, given the complexity of the Log4Net framework, who wants to deal with their API methods directly???
	/// this simple adapter code assures our friendlier LogManager wrapper API does the job.
	/// </summary>
	[DebuggerStepThrough()]
	internal sealed class Log4NetAdapter : ILog {
		private Type _type;
		private log4net.ILog _log;

		internal Log4NetAdapter(Type type) {
			// A null type is logged under UnknownType rather than passed to log4net.
			this._type = (type == null ? typeof(UnknownType) : type);
			_log = log4net.LogManager.GetLogger(_type);
		}


		public bool IsDebugEnabled { get { return _log.IsDebugEnabled; } }
		public bool IsInfoEnabled { get { return _log.IsInfoEnabled; } }
		/// <summary>
		/// Tracks the Fatal level, so this turns false only when fatal messages are filtered out.
		/// </summary>
		public bool IsEnabled { get { return _log.IsFatalEnabled; } }

		public void ClearContext() {
			Log4NetContext.ClearState();
		}

		public ILogContext Start(string format, params object[] args) {
			return new Log4NetContext(this, Format(null, format, args));
		}
		public ILogContext Start(string what) {
			// Passing the text as an argument keeps any braces in it literal, so they are not read
			// as format items.
			return Start("{0}", what);
		}

		/// <summary>
		/// Per-thread nesting count. Only the Debug overloads and the scope Begin, End and Cleared
		/// messages check it, so Info, Warn, Error and Fatal still log while silent.
		/// </summary>
		[ThreadStatic()]
		private static int __InSilentContext;
		internal bool IsSilent { get { return __InSilentContext > 0; } }
		public IDisposable StartSilent() {
			return new EndSilent();
		}
		private class EndSilent : IDisposable {
			public EndSilent() {
				__InSilentContext++;
				_disposed = false;
			}
			~EndSilent() {
				Dispose();
			}
			private bool _disposed;
			/// <summary>
			/// The flag makes repeated Dispose calls decrement only once, including the finalizer
			/// running after an explicit Dispose. Two nested StartSilent scopes must both be
			/// disposed before output resumes.
			/// </summary>
			public void Dispose() {
				if (!_disposed) {
					__InSilentContext--;
				}
				_disposed = true;
			}
		}

		public void Debug(string message) {
			if (IsSilent || !_log.IsDebugEnabled) return;
			// SetCurrent must be called directly from this public method because it counts two
			// frames up to reach the caller; an extra helper in between would report the wrong
			// location. Checking the level first avoids walking the stack for messages that would
			// be dropped.
			DebugLocation.SetCurrent();
			_log.Debug(message);
		}

		public void Debug(string message, Exception exception) {
			if (IsSilent || !_log.IsDebugEnabled) return;
			DebugLocation.SetCurrent();
			_log.Debug(message, exception);
		}

		public void DebugFormat(string format, params object[] args) {
			if (IsSilent || !_log.IsDebugEnabled) return;
			DebugLocation.SetCurrent();
			_log.Debug(Format(null, format, args));
		}

		public void DebugFormat(IFormatProvider provider, string format, params object[] args) {
			if (IsSilent || !_log.IsDebugEnabled) return;
			DebugLocation.SetCurrent();
			_log.Debug(Format(provider, format, args));
		}

		public void Error(string message) {
			if (!_log.IsErrorEnabled) return;
			DebugLocation.SetCurrent();
			_log.Error(message);
		}

		public void Error(Exception exception) {
			if (!_log.IsErrorEnabled) return;
			DebugLocation.SetCurrent();
			// The exception's message becomes the log message, and the exception object is passed
			// alongside it.
			_log.Error(MessageFromEx(exception), exception);
		}

		public void Error(string message, Exception exception) {
			if (!_log.IsErrorEnabled) return;
			DebugLocation.SetCurrent();
			_log.Error(message, exception);
		}

		public void ErrorFormat(string format, params object[] args) {
			if (!_log.IsErrorEnabled) return;
			DebugLocation.SetCurrent();
			_log.Error(Format(null, format, args));
		}

		public void ErrorFormat(IFormatProvider provider, string format, params object[] args) {
			if (!_log.IsErrorEnabled) return;
			DebugLocation.SetCurrent();
			_log.Error(Format(provider, format, args));
		}

		public void Fatal(string message) {
			if (!_log.IsFatalEnabled) return;
			DebugLocation.SetCurrent();
			_log.Fatal(message);
		}

		public void Fatal(Exception exception) {
			if (!_log.IsFatalEnabled) return;
			DebugLocation.SetCurrent();
			_log.Fatal(MessageFromEx(exception), exception);
		}

		public void Fatal(string message, Exception exception) {
			if (!_log.IsFatalEnabled) return;
			DebugLocation.SetCurrent();
			_log.Fatal(message, exception);
		}

		public void FatalFormat(string format, params object[] args) {
			if (!_log.IsFatalEnabled) return;
			DebugLocation.SetCurrent();
			_log.Fatal(Format(null, format, args));
		}

		public void FatalFormat(IFormatProvider provider, string format, params object[] args) {
			if (!_log.IsFatalEnabled) return;
			DebugLocation.SetCurrent();
			_log.Fatal(Format(provider, format, args));
		}

		public void Info(string message) {
			if (!_log.IsInfoEnabled) return;
			DebugLocation.SetCurrent();
			_log.Info(message);
		}

		public void Info(string message, Exception exception) {
			if (!_log.IsInfoEnabled) return;
			DebugLocation.SetCurrent();
			_log.Info(message, exception);
		}

		public void InfoFormat(string format, params object[] args) {
			if (!_log.IsInfoEnabled) return;
			DebugLocation.SetCurrent();
			_log.Info(Format(null, format, args));
		}

		public void InfoFormat(IFormatProvider provider, string format, params object[] args) {
			if (!_log.IsInfoEnabled) return;
			DebugLocation.SetCurrent();
			_log.Info(Format(provider, format, args));
		}

		public void Warn(string message) {
			if (!_log.IsWarnEnabled) return;
			DebugLocation.SetCurrent();
			_log.Warn(message);
		}

		public void Warn(Exception exception) {
			if (!_log.IsWarnEnabled) return;
			DebugLocation.SetCurrent();
			_log.Warn(MessageFromEx(exception), exception);
		}

		public void Warn(string message, Exception exception) {
			if (!_log.IsWarnEnabled) return;
			DebugLocation.SetCurrent();
			_log.Warn(message, exception);
		}

		public void WarnFormat(string format, params object[] args) {
			if (!_log.IsWarnEnabled) return;
			DebugLocation.SetCurrent();
			_log.Warn(Format(null, format, args));
		}

		public void WarnFormat(IFormatProvider provider, string format, params object[] args) {
			if (!_log.IsWarnEnabled) return;
			DebugLocation.SetCurrent();
			_log.Warn(Format(provider, format, args));
		}

		/// <summary>
		/// Lets Log4NetContext write its Begin message straight to log4net, bypassing Format.
		/// </summary>
		internal log4net.ILog Logger { get { return _log; } }

		private string MessageFromEx(Exception e) {
			try {
				return e.Message;
			}
			catch {//some exceptions may cause entire process to fail. this to the rescue.
				// Example: a null exception throws on e.Message and yields "null".
				return (e == null ? "null" : e.GetType().FullName);
			}
		}

		private string Format(IFormatProvider provider, string format, params object[] args) {
			try {
				if (provider == null) {
					provider = CultureInfo.InvariantCulture;
				}

				args = args ?? new object[0];
				for (int i = 0; i < args.Length; i++) {
					// Replaces entries in the args array itself, so an array that the caller
					// passed explicitly is changed too.
					if (args[i] is Exception) {
						args[i] = new ExceptionLogFormat((Exception)args[i], 2);
					}
				}

				return string.Format(provider, format, args);
			}
			catch (Exception err) {
				try {
					StringBuilder msg = new StringBuilder();
					msg.AppendFormat("Error formatting string '{0}' with arguments (", format == null ? "null" : format);
					if (args == null) {
						msg.Append("null");
					}
					else {
						int j = 0;
						foreach (object o in args) {
							try {
								// Example: format "{1}" with the single argument "a" produces
								// Error formatting string '{1}' with arguments ('a') error =
								// followed by the FormatException message.
								msg.AppendFormat("{0}{1}", (j++ == 0 ? "'" : "', '"), o);
							}
							catch {//anything
								msg.AppendFormat("{0}{1}", (j++ == 0 ? "'" : "', '"), o == null ? null : o.GetType());
							}
						}
						msg.Append('\'');
					}
					msg.AppendFormat(") error = {0}", err.Message);
					return msg.ToString();
				}
				catch {//anything
				}
				// Reached only if building the message above fails too.
				return err.ToString();
			}
		}
	}
}
