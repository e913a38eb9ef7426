using System;
using System.Diagnostics;
using System.CodeDom.Compiler;
using System.Runtime.Serialization;
using static BelnoRen.Server.Server;

namespace BelnoRen.Server
{
	/// <summary>
	/// Auto-generated exception class for: UserInvitationAlreadyProcessed 
	/// </summary>
	[Serializable]
	[GeneratedCode("CSharpTest.Net.Generators", "2.0")]
	[DebuggerStepThrough, DebuggerNonUserCode]
	public sealed class UserInvitationAlreadyProcessedException : BelnoRenException
	{
		internal UserInvitationAlreadyProcessedException(SerializationInfo info, StreamingContext context)
			: base(info, context) { }

		internal static Exception Create(int hResult, string message)
		{ return new UserInvitationAlreadyProcessedException(null, hResult, message); }
		private UserInvitationAlreadyProcessedException(Exception innerException, int hResult, string message)
			: base(message, innerException)
		{
			HResult = hResult;
			HelpLink = ExceptionStrings.HelpLinkFormat(HResult, GetType().FullName);
		}

		public UserInvitationAlreadyProcessedException()
			: this(null, unchecked((int)0xE102004C), ExceptionStrings.UserInvitationAlreadyProcessedException)
		{ WriteEvent(); }

		public UserInvitationAlreadyProcessedException(Exception innerException)
			: this(innerException, unchecked((int)0xE102004C), ExceptionStrings.UserInvitationAlreadyProcessedException)
		{ WriteEvent(); }

		private void WriteEvent()
		{
			
			string[] collection = new string[0];
			Server.WriteEvent(Server.EventLogName, Server.EventSourceName, Server.EventCategoryId, EventLogEntryType.Error, 0xC102004CL, collection, this);

		}

		/// <summary>
		/// Checks the specified condition and throws this exception if it fails.
		/// </summary>
		public static void Assert(bool condition)
		{
			if (!condition) throw new UserInvitationAlreadyProcessedException();
		}
	}
}
