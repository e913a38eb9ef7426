/*
 * Records, per thread, which source frame issued the current log call so that layout properties
 * can print its file, line and method. Adapter methods call SetCurrent just before handing a
 * message to log4net. SetCurrent walks up the stack, builds a DebugLocation and stores it in a
 * thread-static slot, which CurrentLocation later reads. When capture is off, fails or finds no
 * frame, readers get NoLocation, whose text fields are empty.
 */
using System;
using System.Text;
using System.Diagnostics;
using System.Reflection;

namespace PelvaVio.Core.Log.Implementation {
	[DebuggerStepThrough()]
	internal class DebugLocation {
		public DebugLocation(StackFrame frame) {

			try {
				if (frame != null) {
					FileName = frame.GetFileName();
					FileLine = frame.GetFileLineNumber();
					FileColumn = frame.GetFileColumnNumber();

					MethodBase method = frame.GetMethod();
					if (method != null) {
						// Falls back to DeclaringType when ReflectedType is null. If both are
						// null, the finally block substitutes UnknownType, which is what IsNone
						// tests.
						if ((MethodType = method.ReflectedType) == null) {
							MethodType = method.DeclaringType;
						}

						MethodName = method.Name;
						MethodArgs = ParamsToString(method.GetParameters());
					}
				}
				else {
					// Filling the cache here makes ToString of a frameless location, such as
					// NoLocation, return an empty string instead of a formatted line.
					_text = String.Empty;
				}
			}
			catch (Exception err) {
				Trace.WriteLine(err.ToString(), GetType().FullName);
			}
			finally {
				if (FileName == null) {
					FileName = String.Empty;
				}
				if (MethodType == null) {
					MethodType = typeof(UnknownType);
				}
				if (MethodName == null) {
					MethodName = String.Empty;
				}
				if (MethodArgs == null) {
					MethodArgs = String.Empty;
				}
			}
		}

		private string ParamsToString(ParameterInfo[] Params) {
			StringBuilder param = new StringBuilder();

			if (Params != null && Params.Length > 0) {
				for (int i = 0; i < Params.Length; i++) {
					// Example: parameters (int count, string name) give "Int32 count,String name".
					param.AppendFormat("{0}{1} {2}", (i > 0 ? "," : ""), Params[i].ParameterType.Name, Params[i].Name);
				}
			}


			return param.ToString();
		}

		private const string FORMAT = "   at {3}.{4}({5}) in {0}:line {1}";

		[ThreadStatic()]
		internal static DebugLocation __location;
		public static DebugLocation CurrentLocation {
			get {
				try {
					return (__location == null ? NoLocation : __location);
				}
				catch {//anything
					return NoLocation;
				}
			}
		}
		internal static void SetCurrent() {
			if (!LogManager.DEBUG_STACK) {
				return;
			}

			try {
				// Cleared first so that a failure below leaves NoLocation rather than the previous
				// call's location.
				__location = null;

				StackFrame frame = null;

				if (LogManager.DEBUG_STACKSEARCH) {
					for (int i = 0; i < 10; i++) {	//we expect to see some "Forward" and "InitAndLog" in between only
						frame = new StackFrame(2 + i, true);
						Type reportedType = frame.GetMethod().ReflectedType;
						// Skips frames of System types and of types marked DebuggerStepThrough or
						// DebuggerNonUserCode, which includes the classes of this logging code. If
						// all ten tries are skipped, the last frame examined, at depth 11, is
						// used.
						if ((reportedType == null) || (!reportedType.FullName.StartsWith("System.") && (reportedType.GetCustomAttributes(typeof(DebuggerStepThroughAttribute), false).Length == 0) && (reportedType.GetCustomAttributes(typeof(DebuggerNonUserCodeAttribute), false).Length == 0))) {
							break;
						}
					}
				}
				else {
					//adding 1 for the wrapper method that call us, and 1 for the actual Debug method
					frame = new StackFrame(2, false);
				}

				__location = new DebugLocation(frame);
			}
			catch {//anything
			}
		}

		private string _text;
		public readonly string FileName;
		public readonly int FileLine;
		public readonly int FileColumn;
		public readonly Type MethodType;
		public readonly string MethodName;
		public readonly string MethodArgs;
		public readonly static DebugLocation NoLocation = new DebugLocation(null);

		public bool IsNone { get { return MethodType == typeof(UnknownType); } }

		public string Method { get { return string.Format("{0}.{1}({2})", MethodType, MethodName, MethodArgs); } }

		public override string ToString() {
			if (_text != null) return _text;
			_text = String.Format(FORMAT, FileName, FileLine, FileColumn, MethodType, MethodName, MethodArgs);
			return _text;
		}
	}
}
