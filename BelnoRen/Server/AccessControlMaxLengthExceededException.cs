using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Runtime.Serialization;
using static BelnoRen.Server.Server;

namespace BelnoRen.Server;

/// <summary>A BelnoRen access control max length exceeded.</summary>
[Serializable]
[GeneratedCode("CSharpTest.Net.Generators", "2.0")]
[DebuggerNonUserCode, DebuggerStepThrough]
public sealed class AccessControlMaxLengthExceededException : BelnoRenException
{
	internal AccessControlMaxLengthExceededException(SerializationInfo info, StreamingContext context) : base(info, context) { }
	internal static Exception Create(int hResult, string message) => new AccessControlMaxLengthExceededException(null, hResult, message);

	private AccessControlMaxLengthExceededException(Exception innerException, int hResult, string message) : base(message, innerException)
	{
		this.HResult = hResult;
		this.HelpLink = ExceptionStrings.HelpLinkFormat(this.HResult, this.GetType().FullName!);
	}

	/// <summary>Creates a new instance of AccessControlMaxLengthExceededException with the default message.</summary>
	public AccessControlMaxLengthExceededException() : this(null, unchecked((int)0xE1020095), ExceptionStrings.AccessControlMaxLengthExceededException)
		=> WriteEvent();

	/// <summary>Creates a new instance of AccessControlMaxLengthExceededException with the default message.</summary>
	public AccessControlMaxLengthExceededException(Exception innerException) : this(innerException, unchecked((int)0xE1020095), ExceptionStrings.AccessControlMaxLengthExceededException)
		=> WriteEvent();

	private void WriteEvent()
	{
		var arguments = new string[0];

		Server.WriteEvent(Server.EventLogName, Server.EventSourceName, Server.EventCategoryId, EventLogEntryType.Error, 0xC1020095, arguments, this);
	}

	/// <summary>Throws AccessControlMaxLengthExceededException if the condition is false.</summary>
	public static void Assert(bool condition)
	{
		if (!condition) throw new AccessControlMaxLengthExceededException();
	}
}
