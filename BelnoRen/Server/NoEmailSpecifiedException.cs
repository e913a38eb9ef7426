using System;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace BelnoRen.Server
{

	/// <summary> System.ApplicationException derrived exception for exception BelnoRen.Server.NoEmailSpecifiedException.</summary>
	[global::System.Serializable, global::System.Diagnostics.DebuggerNonUserCode, global::System.Diagnostics.DebuggerStepThrough, global::System.CodeDom.Compiler.GeneratedCode("CSharpTest.Net.Generators", "2.0")]
	public sealed class NoEmailSpecifiedException : BelnoRenException
	{
		/// <summary>
		/// Deserialization constructor; it only rebuilds base state and never writes an event log
		/// entry.
		/// </summary>
		internal NoEmailSpecifiedException(SerializationInfo info, StreamingContext context) : base(info, context) { }
		/// <summary>
		/// Builds an instance with a caller-chosen HResult and message, and does not write an
		/// event.
		/// </summary>
		internal static Exception Create(int hResult, string message)
		{
			return new NoEmailSpecifiedException((null), hResult, message);
		}
		/// <summary>Internal private constructor, used for serialization and special cases where the exception object must also have an inner exception.</summary>
		private NoEmailSpecifiedException(Exception innerException, int hResult, string message)
			: base(message, innerException)
		{
			// HResult is assigned before HelpLink because the help link is formatted from it.
			HResult = hResult;
			HelpLink = Server.ExceptionStrings.HelpLinkFormat(HResult, GetType().FullName);
		}

		/// <summary>Public constructor, with default inner-exception.</summary>
		public NoEmailSpecifiedException()
			: this(null, unchecked((int)0xe102000c), Server.ExceptionStrings.NoEmailSpecifiedException)
		{
			// Every public constructor writes one event, so each instance created this way leaves
			// one log entry.
			WriteEvent();
		}
		/// <summary>Public constructor, with user defined inner-exception.</summary>
		public NoEmailSpecifiedException(System.Exception innerException)
			: this(innerException, unchecked((int)0xe102000c), Server.ExceptionStrings.NoEmailSpecifiedException)
		{
			WriteEvent();
		}
		void WriteEvent()
		{
			// This error has no message arguments, so the event gets an empty argument list.
			string[] args = new string[] { };
			// Event id 3238133772 is 0xC102000C, matching the low bits of the HResult 0xE102000C.
			Server.WriteEvent(Server.EventLogName, Server.EventSourceName, Server.EventCategoryId, System.Diagnostics.EventLogEntryType.Error, 3238133772, args, this);
		}

		/// <summary>Throws the exception if condition is false.</summary>
		public static void Assert(bool condition) { if(!condition) { throw new NoEmailSpecifiedException(); } }
	}
}
