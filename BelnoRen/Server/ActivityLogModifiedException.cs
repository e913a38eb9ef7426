using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Runtime.Serialization;
using static BelnoRen.Server.Server;

namespace BelnoRen.Server;

/// <summary>A BelnoRen activity log modified.</summary>
[Serializable]
[GeneratedCode("CSharpTest.Net.Generators", "2.0")]
[DebuggerNonUserCode, DebuggerStepThrough]
public sealed class ActivityLogModifiedException : BelnoRenException
{
	internal ActivityLogModifiedException(SerializationInfo info, StreamingContext context) : base(info, context) { }
	internal static Exception Create(int hResult, string message) => new ActivityLogModifiedException(null, hResult, message);

	private ActivityLogModifiedException(Exception innerException, int hResult, string message) : base(message, innerException)
	{
		this.HResult = hResult;
		this.HelpLink = ExceptionStrings.HelpLinkFormat(this.HResult, this.GetType().FullName!);
	}

	/// <summary>Creates a new instance of ActivityLogModifiedException with the default message.</summary>
	public ActivityLogModifiedException() : this(null, unchecked((int)0xE1020093), ExceptionStrings.ActivityLogModifiedException)
		=> WriteEvent();

	/// <summary>Creates a new instance of ActivityLogModifiedException with the default message.</summary>
	public ActivityLogModifiedException(Exception innerException) : this(innerException, unchecked((int)0xE1020093), ExceptionStrings.ActivityLogModifiedException)
		=> WriteEvent();

	private void WriteEvent()
	{
		var arguments = new string[0];

		Server.WriteEvent(Server.EventLogName, Server.EventSourceName, Server.EventCategoryId, EventLogEntryType.Error, 0xC1020093, arguments, this);
	}

	/// <summary>Throws ActivityLogModifiedException if the condition is false.</summary>
	public static void Assert(bool condition)
	{
		if (!condition) throw new ActivityLogModifiedException();
	}
}
