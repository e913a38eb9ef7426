using System;
using System.Diagnostics;
using System.CodeDom.Compiler;
using System.Runtime.Serialization;
using static BelnoRen.Server.Server;

namespace BelnoRen.Server
{
	/// <summary>
	/// Auto-generated exception class for: InvalidOrderStatus 
	/// </summary>
	[Serializable]
	[GeneratedCode("CSharpTest.Net.Generators", "2.0")]
	[DebuggerStepThrough, DebuggerNonUserCode]
	public sealed partial class InvalidOrderStatusException : BelnoRenException
	{
		internal InvalidOrderStatusException(SerializationInfo info, StreamingContext context)
			: base(info, context) { }

		internal static Exception Create(int hResult, string message)
		{ return new InvalidOrderStatusException(null, hResult, message); }
		private InvalidOrderStatusException(Exception innerException, int hResult, string message)
			: base(message, innerException)
		{
			HResult = hResult;
			HelpLink = ExceptionStrings.HelpLinkFormat(HResult, GetType().FullName);
		}

		public InvalidOrderStatusException(object _0, object _1) : this(_0, _1, null) { }
		/// <summary>
		/// Initializes a new instance of the BelnoRenException with a formatted message and inner exception.
		/// </summary>
		/// <param name="innerException">Optional exception that caused this exception or null.</param>
		public  InvalidOrderStatusException(object _0, object _1, Exception innerException)
			: this(innerException, unchecked((int)0xE1020051), ExceptionStrings.SafeFormat(ExceptionStrings.InvalidOrderStatusException, _0, _1)) 
		{ WriteEvent(_0, _1); }

		/// <summary>
		/// Writes the event to the event log.
		/// </summary>
		private void WriteEvent(object _0, object _1)
		{
			string[] collection = { ExceptionStrings.SafeFormat("{0}", _0), ExceptionStrings.SafeFormat("{0}", _1) };
			Server.WriteEvent(Server.EventLogName, Server.EventSourceName, Server.EventCategoryId, EventLogEntryType.Error, 0xC1020051L, collection, this);

		}

		/// <summary>
		/// Checks the specified condition and throws this exception if it fails.
		/// </summary>
		public static void Assert(bool condition, object _0, object _1)
		{
			if (!condition) throw new InvalidOrderStatusException(_0, _1);
		}
	}
}
