using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Runtime.Serialization;
using static BelnoRen.Server.Server;

namespace BelnoRen.Server;

/// <summary>A BelnoRen user requested activation link but is expired.</summary>
[Serializable]
[GeneratedCode("CSharpTest.Net.Generators", "2.0")]
[DebuggerNonUserCode, DebuggerStepThrough]
public sealed partial class UserRequestedActivationLinkButIsExpiredException : BelnoRenException
{
	internal UserRequestedActivationLinkButIsExpiredException(SerializationInfo info, StreamingContext context) : base(info, context) { }
	internal static Exception Create(int hResult, string message) => new UserRequestedActivationLinkButIsExpiredException(null, hResult, message);

	private UserRequestedActivationLinkButIsExpiredException(Exception innerException, int hResult, string message) : base(message, innerException)
	{
		this.HResult = hResult;
		this.HelpLink = ExceptionStrings.HelpLinkFormat(this.HResult, this.GetType().FullName!);
	}

	public UserRequestedActivationLinkButIsExpiredException(object? _0) : this(_0, null) { }
	/// <summary>Creates a new instance of UserRequestedActivationLinkButIsExpiredException with the default message.</summary>
	public UserRequestedActivationLinkButIsExpiredException(object? _0, Exception? innerException) : this(innerException, unchecked((int)0xE102008A), ExceptionStrings.SafeFormat(ExceptionStrings.UserRequestedActivationLinkButIsExpiredException, _0))
		=> WriteEvent(_0);

	private void WriteEvent(object? _0)
	{
		var arguments = new[] { ExceptionStrings.SafeFormat("{0}", _0) };

		Server.WriteEvent(Server.EventLogName, Server.EventSourceName, Server.EventCategoryId, EventLogEntryType.Error, 0xC102008A, arguments, this);
	}

	/// <summary>Throws UserRequestedActivationLinkButIsExpiredException if the condition is false.</summary>
	public static void Assert(bool condition, object? _0)
	{
		if (!condition) throw new UserRequestedActivationLinkButIsExpiredException(_0);
	}
}
