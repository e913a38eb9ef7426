using System;
using System.Diagnostics;
using System.CodeDom.Compiler;
using System.Runtime.Serialization;
using static BelnoRen.Server.Server;

namespace BelnoRen.Server
{
	/// <summary>
	/// Auto-generated exception class for: UnsupportedGroupInInvitation 
	/// </summary>
	[Serializable]
	[GeneratedCode("CSharpTest.Net.Generators", "2.0")]
	[DebuggerStepThrough, DebuggerNonUserCode]
	public sealed partial class UnsupportedGroupInInvitationException : BelnoRenException
	{
		internal UnsupportedGroupInInvitationException(SerializationInfo info, StreamingContext context)
			: base(info, context) { }

		internal static Exception Create(int hResult, string message)
		{ return new UnsupportedGroupInInvitationException(null, hResult, message); }
		private UnsupportedGroupInInvitationException(Exception innerException, int hResult, string message)
			: base(message, innerException)
		{
			HResult = hResult;
			HelpLink = ExceptionStrings.HelpLinkFormat(HResult, GetType().FullName);
		}

		public UnsupportedGroupInInvitationException(object _0) : this(_0, null) { }
		/// <summary>
		/// Initializes a new instance of the BelnoRenException with a formatted message and inner exception.
		/// </summary>
		/// <param name="innerException">Optional exception that caused this exception or null.</param>
		public  UnsupportedGroupInInvitationException(object _0, Exception innerException)
			: this(innerException, unchecked((int)0xE1020054), ExceptionStrings.SafeFormat(ExceptionStrings.UnsupportedGroupInInvitationException, _0)) 
		{ WriteEvent(_0); }

		/// <summary>
		/// Writes the event to the event log.
		/// </summary>
		private void WriteEvent(object _0)
		{
			string[] collection = { ExceptionStrings.SafeFormat("{0}", _0) };
			Server.WriteEvent(Server.EventLogName, Server.EventSourceName, Server.EventCategoryId, EventLogEntryType.Error, 0xC1020054L, collection, this);

		}

		/// <summary>
		/// Checks the specified condition and throws this exception if it fails.
		/// </summary>
		public static void Assert(bool condition, object _0)
		{
			if (!condition) throw new UnsupportedGroupInInvitationException(_0);
		}
	}
}
