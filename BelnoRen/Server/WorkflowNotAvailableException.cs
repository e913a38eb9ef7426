using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Runtime.Serialization;
using static BelnoRen.Server.Server;

namespace BelnoRen.Server;

/// <summary>A BelnoRen workflow not available.</summary>
[Serializable]
[GeneratedCode("CSharpTest.Net.Generators", "2.0")]
[DebuggerNonUserCode, DebuggerStepThrough]
public sealed class WorkflowNotAvailableException : BelnoRenException
{
	internal WorkflowNotAvailableException(SerializationInfo info, StreamingContext context) : base(info, context) { }
	internal static Exception Create(int hResult, string message) => new WorkflowNotAvailableException(null, hResult, message);

	private WorkflowNotAvailableException(Exception innerException, int hResult, string message) : base(message, innerException)
	{
		this.HResult = hResult;
		this.HelpLink = ExceptionStrings.HelpLinkFormat(this.HResult, this.GetType().FullName!);
	}

	/// <summary>Creates a new instance of WorkflowNotAvailableException with the default message.</summary>
	public WorkflowNotAvailableException() : this(null, unchecked((int)0xE102007F), ExceptionStrings.WorkflowNotAvailableException)
		=> WriteEvent();

	/// <summary>Creates a new instance of WorkflowNotAvailableException with the default message.</summary>
	public WorkflowNotAvailableException(Exception innerException) : this(innerException, unchecked((int)0xE102007F), ExceptionStrings.WorkflowNotAvailableException)
		=> WriteEvent();

	private void WriteEvent()
	{
		var arguments = new string[0];

		Server.WriteEvent(Server.EventLogName, Server.EventSourceName, Server.EventCategoryId, EventLogEntryType.Error, 0xC102007F, arguments, this);
	}

	/// <summary>Throws WorkflowNotAvailableException if the condition is false.</summary>
	public static void Assert(bool condition)
	{
		if (!condition) throw new WorkflowNotAvailableException();
	}
}
