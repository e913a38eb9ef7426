/*
 * Defines an exception that carries an error number and a description. The public constructors
 * format the message from both values, keep them in the Data dictionary where the ErrorNumber and
 * Description properties read them back, and then log an error event. Every instance built by a
 * constructor other than the serialization one gets its HResult and a help link derived from it.
 * Assert throws only when its condition is false.
 */
using System;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace BelnoRen.Server
{

	/// <summary> System.ApplicationException derrived exception for exception BelnoRen.Server.HttpResponseException.</summary>
	[global::System.Serializable, global::System.Diagnostics.DebuggerNonUserCode, global::System.Diagnostics.DebuggerStepThrough, global::System.CodeDom.Compiler.GeneratedCode("CSharpTest.Net.Generators", "2.0")]
	public sealed partial class HttpResponseException : BelnoRenException
	{
		/// <summary>
		/// The deserialization path skips WriteEvent, so rebuilding an instance logs nothing.
		/// </summary>
		internal HttpResponseException(SerializationInfo info, StreamingContext context) : base(info, context) { }
		internal static Exception Create(int hResult, string message)
		{
			// Create sets neither Data entry, so ErrorNumber reads 0 and Description reads null,
			// and it logs no event.
			return new HttpResponseException(null, hResult, message);
		}
		/// <summary>Internal private constructor, used for serialization and special cases where the exception object must also have an inner exception.</summary>
		private HttpResponseException(Exception innerException, int hResult, string message)
			: base(message, innerException)
		{
			HResult = hResult;
			// This must follow the HResult assignment because the link is built from it.
			HelpLink = Server.ExceptionStrings.HelpLinkFormat(HResult, GetType().FullName);
		}

		/// <summary>ErrorNumber property.</summary>
		public int ErrorNumber
		{
			// The type test makes a missing or non-int entry read as 0 instead of failing the
			// cast.
			get { return (Data["ErrorNumber"] is int) ? (int)Data["ErrorNumber"] : 0; }
		}

		/// <summary>Description property.</summary>
		public string Description
		{
			// A missing or non-string entry reads as null.
			get { return (Data["Description"] is string) ? (string)Data["Description"] : null; }
		}

		public HttpResponseException(int errorNumber, string description) : this(errorNumber, description, null) { }
		/// <summary>Public constructor, with user defined inner-exception.</summary>
		public HttpResponseException(int errorNumber, string description, System.Exception innerException)
			: this(innerException, unchecked((int)0xe1020001), Server.ExceptionStrings.SafeFormat(Server.ExceptionStrings.HttpResponseException_int_ErrorNumber__string_Description_, errorNumber, description))
		{
			Data["ErrorNumber"] = errorNumber;
			Data["Description"] = description;
			// Runs last, so the exception passed to the log already holds both Data entries.
			WriteEvent(errorNumber, description);
		}
		void WriteEvent(int errorNumber, string description)
		{
			// Each value is turned into a string through SafeFormat with a plain placeholder.
			string[] args = new string[] {
				Server.ExceptionStrings.SafeFormat("{0}", errorNumber)
				, Server.ExceptionStrings.SafeFormat("{0}", description)
			};
			Server.WriteEvent(Server.EventLogName, Server.EventSourceName, Server.EventCategoryId, System.Diagnostics.EventLogEntryType.Error, 3238133761, args, this);
		}

		/// <summary>Throws the exception if condition is false.</summary>
		public static void Assert( bool condition, int errorNumber, string description)
			 { if(!condition) { throw new HttpResponseException(errorNumber, description); } }
	}
}
