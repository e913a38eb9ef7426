/*
 * Turns an exception into log text and prints the full details only the first time a given
 * exception object is formatted. A GUID kept in the exception's Data ties later mentions to that
 * first report, which then appear as a short ExceptionGuid(...) reference. The full report holds
 * the exception text, its GUID and a trimmed copy of the current stack, framed by marker lines.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.IO;


namespace PelvaVio.Core.Log.Implementation {
	[DebuggerNonUserCode()]
	internal class ExceptionLogFormat {
		public ExceptionLogFormat(Exception error, int ignoreDepth) {
			using (StringWriter sw = new StringWriter()) {
				bool headerShown = false;
				try {
					string exceptionGuid = null;
					// Takes the first InstanceGuid found while walking from the outer exception
					// inward. A value that does not parse as a GUID is discarded.
					for (Exception ex = error; ex != null && exceptionGuid == null; ex = ex.InnerException) {
						if (ex.Data.Contains("InstanceGuid")) {
							exceptionGuid = ex.Data["InstanceGuid"] as string;
						}
					}
					if (exceptionGuid != null) {
						try {
							new Guid(exceptionGuid);
						}
						catch {//anything
							exceptionGuid = null;
						}
					}
					// Assigning a new GUID also clears HasLogged, so an exception with a fresh
					// GUID always gets the full report.
					if (exceptionGuid == null) {
						error.Data["InstanceGuid"] = exceptionGuid = Guid.NewGuid().ToString();
						error.Data.Remove("HasLogged");
					}

					if (error.Data.Contains("HasLogged")) {
						sw.Write("ExceptionGuid({0})", exceptionGuid);
					}
					else {
						error.Data["HasLogged"] = true;
						sw.WriteLine(BEGIN_EXCEPTION);
						headerShown = true;

						sw.WriteLine(error);
						if (!(error is BelnoRen.BelnoRenException)) {
							sw.WriteLine("Exception Guid: {0}", exceptionGuid);
						}
						sw.WriteLine("--- Stack ---");

						WriteStack(sw, error);
					}
				}
				catch (Exception err) {
					try {
						// Example: a null error fails at error.Data and is written as "null: "
						// followed by the text of that failure.
						sw.Write("{0}: ", error == null ? "null" : error.GetType().FullName);
					}
					catch {

					}
					sw.WriteLine(err);
				}

				if (headerShown) {
					sw.WriteLine(_END_EXCEPTION_);
				}

				_errorText = sw.ToString().TrimEnd();
			}
		}

		public const string BEGIN_EXCEPTION = "######################### EXCEPTION #########################";
		public const string _END_EXCEPTION_ = "#############################################################";

		private void WriteStack(TextWriter sw, Exception error) {
			try {
				// This is the stack where formatting happens, not the exception's own trace. File
				// and line details are requested only when IsDevelopment is set.
				string rawStackTrace = new StackTrace(0, IsDevelopment).ToString();
				string line;
				bool isInternal = false;
				StringReader stackReader = new StringReader(rawStackTrace);
				try {
					while ((line = stackReader.ReadLine()) != null) {
						// Keeps only frames whose text contains PelvaVio after its start; each run
						// of other frames becomes one "...".
						bool lineIsInternal = line.IndexOf("PelvaVio") > 0;
						// Trace: frames Other, PelvaVio.A, PelvaVio.B, Other, Other, PelvaVio.C
						// give A, B, "...", C, because a leading run of other frames prints
						// nothing.
						if ((lineIsInternal != isInternal) && !lineIsInternal) {
							sw.WriteLine("   ...");
						}

						if (lineIsInternal) {
							sw.WriteLine(line);
						}

						isInternal = lineIsInternal;
					}
				}
				finally {
					if (stackReader != null) {
						stackReader.Dispose();
					}
				}
			}
			catch {//anything
			}
		}

		private static readonly bool IsDevelopment;

		static ExceptionLogFormat() {
			try {
				// Case-sensitive match on the Environment app setting; a missing setting leaves
				// this false.
				IsDevelopment = "Development" == ConfigurationManager.AppSettings["Environment"];
			}
			catch {
				IsDevelopment = false;
			}
		}

		private readonly string _errorText;

		public override string ToString() { return _errorText; }
	}
}
