using System;
using System.Diagnostics;
using System.CodeDom.Compiler;
using System.Runtime.Serialization;
using static BelnoRen.Server.Server;

namespace BelnoRen.Server
{
	/// <summary>
	/// Auto-generated exception class for: UserLimitExceeded 
	/// </summary>
	[Serializable]
	[GeneratedCode("CSharpTest.Net.Generators", "2.0")]
	[DebuggerStepThrough, DebuggerNonUserCode]
	public sealed partial class UserLimitExceededException : BelnoRenException
	{
		internal UserLimitExceededException(SerializationInfo info, StreamingContext context)
			: base(info, context) { }

		internal static Exception Create(int hResult, string message)
		{ return new UserLimitExceededException(null, hResult, message); }
		private UserLimitExceededException(Exception innerException, int hResult, string message)
			: base(message, innerException)
		{
			HResult = hResult;
			HelpLink = ExceptionStrings.HelpLinkFormat(HResult, GetType().FullName);
		}

		public UserLimitExceededException(object _0) : this(_0, null) { }
		/// <summary>
		/// Initializes a new instance of the BelnoRenException with a formatted message and inner exception.
		/// </summary>
		/// <param name="innerException">Optional exception that caused this exception or null.</param>
		public  UserLimitExceededException(object _0, Exception innerException)
			: this(innerException, unchecked((int)0xE102004F), ExceptionStrings.SafeFormat(ExceptionStrings.UserLimitExceededException, _0)) 
		{ WriteEvent(_0); }

		/// <summary>
		/// Writes the event to the event log.
		/// </summary>
		private void WriteEvent(object _0)
		{
			string[] collection = { ExceptionStrings.SafeFormat("{0}", _0) };
			Server.WriteEvent(Server.EventLogName, Server.EventSourceName, Server.EventCategoryId, EventLogEntryType.Error, 0xC102004FL, collection, this);

		}

		/// <summary>
		/// Checks the specified condition and throws this exception if it fails.
		/// </summary>
		public static void Assert(bool condition, object _0)
		{
			if (!condition) throw new UserLimitExceededException(_0);
		}
	}
}
