using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Runtime.Serialization;
using static BelnoRen.Server.Server;

namespace BelnoRen.Server;

/// <summary>A BelnoRen not account base group.</summary>
[Serializable]
[GeneratedCode("CSharpTest.Net.Generators", "2.0")]
[DebuggerNonUserCode, DebuggerStepThrough]
public sealed partial class NotAccountBaseGroupException : BelnoRenException
{
	internal NotAccountBaseGroupException(SerializationInfo info, StreamingContext context) : base(info, context) { }
	internal static Exception Create(int hResult, string message) => new NotAccountBaseGroupException(null, hResult, message);

	private NotAccountBaseGroupException(Exception innerException, int hResult, string message) : base(message, innerException)
	{
		this.HResult = hResult;
		this.HelpLink = ExceptionStrings.HelpLinkFormat(this.HResult, this.GetType().FullName!);
	}

	public NotAccountBaseGroupException(object? _0) : this(_0, null) { }
	/// <summary>Creates a new instance of NotAccountBaseGroupException with the default message.</summary>
	public NotAccountBaseGroupException(object? _0, Exception? innerException) : this(innerException, unchecked((int)0xE1020086), ExceptionStrings.SafeFormat(ExceptionStrings.NotAccountBaseGroupException, _0))
		=> WriteEvent(_0);

	private void WriteEvent(object? _0)
	{
		var arguments = new[] { ExceptionStrings.SafeFormat("{0}", _0) };

		Server.WriteEvent(Server.EventLogName, Server.EventSourceName, Server.EventCategoryId, EventLogEntryType.Error, 0xC1020086, arguments, this);
	}

	/// <summary>Throws NotAccountBaseGroupException if the condition is false.</summary>
	public static void Assert(bool condition, object? _0)
	{
		if (!condition) throw new NotAccountBaseGroupException(_0);
	}
}
