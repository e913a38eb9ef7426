/*
 * Declares the logging contract: five severity levels, each with plain-message,
 * message-with-exception and format overloads, plus flags that let callers skip building messages
 * when a level is off. It also has calls that open and clear a scoped log context.
 */
using System;

namespace PelvaVio.Core.Log
{
	/// <summary>
	/// Application-independent logger, obtained from LogManager.GetLogger.
	/// </summary>
	public interface ILog
	{
		bool IsDebugEnabled { get; }
		bool IsInfoEnabled { get; }
		bool IsEnabled { get; }

		void ClearContext();
		ILogContext Start(string format, params object[] args);
		ILogContext Start(string what);
		IDisposable StartSilent();

		void Debug(string message);
		void Debug(string message, Exception exception);
		void DebugFormat(string format, params object[] args);
		void DebugFormat(IFormatProvider provider, string format, params object[] args);

		void Error(string message);
		/// <summary>
		/// Error, Fatal and Warn also accept a bare exception; Debug and Info need a message to go
		/// with one.
		/// </summary>
		void Error(Exception exception);
		void Error(string message, Exception exception);
		void ErrorFormat(string format, params object[] args);
		void ErrorFormat(IFormatProvider provider, string format, params object[] args);

		void Fatal(string message);
		void Fatal(Exception exception);
		void Fatal(string message, Exception exception);
		void FatalFormat(string format, params object[] args);
		void FatalFormat(IFormatProvider provider, string format, params object[] args);

		void Info(string message);
		void Info(string message, Exception exception);
		void InfoFormat(string format, params object[] args);
		void InfoFormat(IFormatProvider provider, string format, params object[] args);

		void Warn(string message);
		void Warn(Exception exception);
		void Warn(string message, Exception exception);
		void WarnFormat(string format, params object[] args);
		void WarnFormat(IFormatProvider provider, string format, params object[] args);
	}
}
