using System;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace BelnoRen.Server
{

	/// <summary> System.ApplicationException derrived exception for exception BelnoRen.Server.DataFormatException.</summary>
	[global::System.Serializable, global::System.Diagnostics.DebuggerNonUserCode, global::System.Diagnostics.DebuggerStepThrough, global::System.CodeDom.Compiler.GeneratedCode("CSharpTest.Net.Generators", "2.0")]
	public sealed partial class DataFormatException : BelnoRenException
	{
		/// <summary>
		/// Deserialization constructor; it only rebuilds base state and never writes an event log
		/// entry.
		/// </summary>
		internal DataFormatException(SerializationInfo info, StreamingContext context) : base(info, context) { }
		/// <summary>
		/// Builds an instance with a caller-chosen HResult and message, and does not write an
		/// event.
		/// </summary>
		internal static Exception Create(int hResult, string message)
		{
			return new DataFormatException((null), hResult, message);
		}
		/// <summary>Internal private constructor, used for serialization and special cases where the exception object must also have an inner exception.</summary>
		private DataFormatException(Exception innerException, int hResult, string message)
			: base(message, innerException)
		{
			// HResult is assigned before HelpLink because the help link is formatted from it.
			HResult = hResult;
			HelpLink = Server.ExceptionStrings.HelpLinkFormat(HResult, GetType().FullName);
		}

		public DataFormatException(object _0, object _1) : this(_0, _1, null) { }
		/// <summary>Public constructor, with user defined inner-exception.</summary>
		public DataFormatException(object _0, object _1, System.Exception innerException)
			: this(innerException, unchecked((int)0xe102000d), Server.ExceptionStrings.SafeFormat(Server.ExceptionStrings.DataFormatException, _0, _1))
		{
			// Both arguments go to the message and to the event in the same order, so the two stay
			// aligned.
			WriteEvent(_0, _1);
		}
		void WriteEvent(object _0, object _1)
		{
			// The event argument order must match the message order, with the first argument first
			// and the second argument second.
			string[] args = new string[] {
				Server.ExceptionStrings.SafeFormat("{0}", _0)
				, Server.ExceptionStrings.SafeFormat("{0}", _1)
			};
			// Event id 3238133773 is 0xC102000D, matching the low bits of the HResult 0xE102000D.
			Server.WriteEvent(Server.EventLogName, Server.EventSourceName, Server.EventCategoryId, System.Diagnostics.EventLogEntryType.Error, 3238133773, args, this);
		}

		/// <summary>Throws the exception if condition is false.</summary>
		public static void Assert( bool condition, object _0, object _1)
			 { if(!condition) { throw new DataFormatException(_0, _1); } }
	}
}
