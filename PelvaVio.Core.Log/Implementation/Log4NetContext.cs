/*
 * Keeps a per-thread stack of named scopes opened through ILog.Start. The constructor pushes the
 * scope and logs Begin. Dispose pops it together with any scopes opened inside it and logs End
 * with the elapsed time. Because the stack is thread-static, disposing on another thread acts on
 * that thread's stack.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace PelvaVio.Core.Log.Implementation {
	[DebuggerStepThrough()]
	internal class Log4NetContext : ILogContext, IDisposable {
		#region static members
		[ThreadStatic()]
		private static Stack<Log4NetContext> __threadContext;
		public static IEnumerable<Log4NetContext> GetCurrentContext() {
			return __threadContext;
		} 
		#endregion

		private readonly Log4NetAdapter _logger;
		private readonly DateTime _start;
		private readonly string _name;

		int _stackPos;

		public Log4NetContext(Log4NetAdapter log, string whatStarted) {
			if (__threadContext == null) {
				__threadContext = new Stack<Log4NetContext>();
			}

			_logger = log;
			// This is the count before the push, and Dispose pops until the count drops back to
			// it. For example, disposing outer scope A at position 0 also ends inner scope B at
			// position 1.
			_stackPos = __threadContext.Count;
			_name = whatStarted;

			_start = DateTime.UtcNow;
			__threadContext.Push(this);

			if (!_logger.IsSilent && _logger.IsDebugEnabled) {
				DebugLocation.SetCurrent();
				_logger.Logger.DebugFormat("Begin {0}", whatStarted);
			}
		}

		public DateTime StartTime { get { return _start; } }

		public string Name { get { return _name; } }

		public void Dispose() {
			try {
				Stack<Log4NetContext> ctx = __threadContext;
				if (ctx == null || _stackPos < 0) return;

				while (ctx.Count > _stackPos) {
					Log4NetContext c = ctx.Pop();
					if (!c._logger.IsSilent && c._logger.IsDebugEnabled) {
						DebugLocation.SetCurrent();
						// Elapsed time is measured from this scope's start for every entry popped
						// and shown with up to two decimals; for example, 12.3456 becomes 12.35.
						c._logger.DebugFormat("End {0} ({1}ms)", c.Name, (DateTime.UtcNow - _start).TotalMilliseconds.ToString("0.##"));
					}
				}
				// Marks the scope as done, so a second Dispose returns at once.
				_stackPos = -1;
			}
			catch {//anything
			}
		}

		internal static void ClearState() {
			try {
				Stack<Log4NetContext> ctx = __threadContext;
				if (ctx == null) return;
				while (ctx.Count > 0) {
					Log4NetContext c = ctx.Pop();
					if (!c._logger.IsSilent && c._logger.IsDebugEnabled) {
						DebugLocation.SetCurrent();
						c._logger.DebugFormat("Cleared {0}", c.Name);
					}
				}
			}
			catch {//anything
			}
		}
	}
}
