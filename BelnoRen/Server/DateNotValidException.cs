using System;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace BelnoRen.Server
{

	/// <summary> System.ApplicationException derrived exception for exception BelnoRen.Server.DateNotValidException.</summary>
	[global::System.Serializable, global::System.Diagnostics.DebuggerNonUserCode, global::System.Diagnostics.DebuggerStepThrough, global::System.CodeDom.Compiler.GeneratedCode("CSharpTest.Net.Generators", "2.0")]
	public sealed partial class DateNotValidException : BelnoRenException
	{
		/// <summary>
		/// Deserialization constructor; it only rebuilds base state and never writes an event log
		/// entry.
		/// </summary>
		internal DateNotValidException(SerializationInfo info, StreamingContext context) : base(info, context) { }
		/// <summary>
		/// Builds an instance with a caller-chosen HResult and message, and does not write an
		/// event.
		/// </summary>
		internal static Exception Create(int hResult, string message)
		{
			return new DateNotValidException((null), hResult, message);
		}
		/// <summary>Internal private constructor, used for serialization and special cases where the exception object must also have an inner exception.</summary>
		private DateNotValidException(Exception innerException, int hResult, string message)
			: base(message, innerException)
		{
			// HResult is assigned before HelpLink because the help link is formatted from it.
			HResult = hResult;
			HelpLink = Server.ExceptionStrings.HelpLinkFormat(HResult, GetType().FullName);
		}

		public DateNotValidException(object _0) : this(_0, null) { }
		/// <summary>Public constructor, with user defined inner-exception.</summary>
		public DateNotValidException(object _0, System.Exception innerException)
			: this(innerException, unchecked((int)0xe1020009), Server.ExceptionStrings.SafeFormat(Server.ExceptionStrings.DateNotValidException, _0))
		{
			// The same argument fills both the message and the event, so the two always agree.
			WriteEvent(_0);
		}
		void WriteEvent(object _0)
		{
			// The value is formatted as text here, so any object, including null, can be passed.
			string[] args = new string[] {
				Server.ExceptionStrings.SafeFormat("{0}", _0)
			};
			// Event id 3238133769 is 0xC1020009, matching the low bits of the HResult 0xE1020009.
			Server.WriteEvent(Server.EventLogName, Server.EventSourceName, Server.EventCategoryId, System.Diagnostics.EventLogEntryType.Error, 3238133769, args, this);
		}

		/// <summary>Throws the exception if condition is false.</summary>
		public static void Assert(bool condition, object _0)
			 { if(!condition) { throw new DateNotValidException(_0); } }
	}
}
