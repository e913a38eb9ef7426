using System;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace BelnoRen.Server
{

	/// <summary> System.ApplicationException derrived exception for exception BelnoRen.Server.AccountNotFoundException.</summary>
	[global::System.Serializable, global::System.Diagnostics.DebuggerNonUserCode, global::System.Diagnostics.DebuggerStepThrough, global::System.CodeDom.Compiler.GeneratedCode("CSharpTest.Net.Generators", "2.0")]
	public sealed class AccountNotFoundException : BelnoRenException
	{
		/// <summary>
		/// Deserialization constructor; it only rebuilds base state and never writes an event log
		/// entry.
		/// </summary>
		internal AccountNotFoundException(SerializationInfo info, StreamingContext context) : base(info, context) { }
		/// <summary>
		/// Builds an instance with a caller-chosen HResult and message, and does not write an
		/// event.
		/// </summary>
		internal static Exception Create(int hResult, string message)
		{
			return new AccountNotFoundException((null), hResult, message);
		}
		/// <summary>Internal private constructor, used for serialization and special cases where the exception object must also have an inner exception.</summary>
		private AccountNotFoundException(Exception innerException, int hResult, string message)
			: base(message, innerException)
		{
			// HResult is assigned before HelpLink because the help link is formatted from it.
			HResult = hResult;
			HelpLink = Server.ExceptionStrings.HelpLinkFormat(HResult, GetType().FullName);
		}

		/// <summary>Public constructor, with default inner-exception.</summary>
		public AccountNotFoundException()
			: this(null, unchecked((int)0xe1020007), Server.ExceptionStrings.AccountNotFoundException)
		{
			// Every public constructor writes one event, so each instance created this way leaves
			// one log entry.
			WriteEvent();
		}
		/// <summary>Public constructor, with user defined inner-exception.</summary>
		public AccountNotFoundException(System.Exception innerException)
			: this(innerException, unchecked((int)0xe1020007), Server.ExceptionStrings.AccountNotFoundException)
		{
			WriteEvent();
		}
		void WriteEvent()
		{
			// This error has no message arguments, so the event gets an empty argument list.
			string[] args = new string[] { };
			// Event id 3238133767 is 0xC1020007, matching the low bits of the HResult 0xE1020007.
			Server.WriteEvent(Server.EventLogName, Server.EventSourceName, Server.EventCategoryId, System.Diagnostics.EventLogEntryType.Error, 3238133767, args, this);
		}

		/// <summary>Throws the exception if condition is false.</summary>
		public static void Assert(bool condition) { if(!condition) { throw new AccountNotFoundException(); } }
	}
}
