using System;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace BelnoRen.Server
{

	/// <summary> System.ApplicationException derrived exception for exception BelnoRen.Server.DownloadFailedException.</summary>
	[global::System.Serializable, global::System.Diagnostics.DebuggerNonUserCode, global::System.Diagnostics.DebuggerStepThrough, global::System.CodeDom.Compiler.GeneratedCode("CSharpTest.Net.Generators", "2.0")]
	public sealed partial class DownloadFailedException : BelnoRenException
	{
		/// <summary>
		/// Deserialization constructor; it only rebuilds base state and never writes an event log
		/// entry.
		/// </summary>
		internal DownloadFailedException(SerializationInfo info, StreamingContext context) : base(info, context) { }
		/// <summary>
		/// Builds an instance with a caller-chosen HResult and message, and does not write an
		/// event.
		/// </summary>
		internal static Exception Create(int hResult, string message)
		{
			return new DownloadFailedException((null), hResult, message);
		}
		/// <summary>Internal private constructor, used for serialization and special cases where the exception object must also have an inner exception.</summary>
		private DownloadFailedException(Exception innerException, int hResult, string message)
			: base(message, innerException)
		{
			// HResult is assigned before HelpLink because the help link is formatted from it.
			HResult = hResult;
			HelpLink = Server.ExceptionStrings.HelpLinkFormat(HResult, GetType().FullName);
		}

		public DownloadFailedException(object _0) : this(_0, null) { }
		/// <summary>Public constructor, with user defined inner-exception.</summary>
		public DownloadFailedException(object _0, System.Exception innerException)
			: this(innerException, unchecked((int)0xe1020010), Server.ExceptionStrings.SafeFormat(Server.ExceptionStrings.DownloadFailedException, _0))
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
			// Event id 3238133776 is 0xC1020010, matching the low bits of the HResult 0xE1020010.
			Server.WriteEvent(Server.EventLogName, Server.EventSourceName, Server.EventCategoryId, System.Diagnostics.EventLogEntryType.Error, 3238133776, args, this);
		}

		/// <summary>Throws the exception if condition is false.</summary>
		public static void Assert(bool condition, object _0)
			 { if(!condition) { throw new DownloadFailedException(_0); } }
	}
}
