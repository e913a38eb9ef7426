using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Runtime.Serialization;
using static BelnoRen.Server.Server;

namespace BelnoRen.Server;

/// <summary>A BelnoRen workflow execution failed.</summary>
[Serializable]
[GeneratedCode("CSharpTest.Net.Generators", "2.0")]
[DebuggerNonUserCode, DebuggerStepThrough]
public sealed class WorkflowExecutionFailedException : BelnoRenException
{
	internal WorkflowExecutionFailedException(SerializationInfo info, StreamingContext context) : base(info, context) { }
	internal static Exception Create(int hResult, string message) => new WorkflowExecutionFailedException(null, hResult, message);

	private WorkflowExecutionFailedException(Exception innerException, int hResult, string message) : base(message, innerException)
	{
		this.HResult = hResult;
		this.HelpLink = ExceptionStrings.HelpLinkFormat(this.HResult, this.GetType().FullName!);
	}

	/// <summary>Creates a new instance of WorkflowExecutionFailedException with the default message.</summary>
	public WorkflowExecutionFailedException() : this(null, unchecked((int)0xE102007E), ExceptionStrings.WorkflowExecutionFailedException)
		=> WriteEvent();

	/// <summary>Creates a new instance of WorkflowExecutionFailedException with the default message.</summary>
	public WorkflowExecutionFailedException(Exception innerException) : this(innerException, unchecked((int)0xE102007E), ExceptionStrings.WorkflowExecutionFailedException)
		=> WriteEvent();

	private void WriteEvent()
	{
		var arguments = new string[0];

		Server.WriteEvent(Server.EventLogName, Server.EventSourceName, Server.EventCategoryId, EventLogEntryType.Error, 0xC102007E, arguments, this);
	}

	/// <summary>Throws WorkflowExecutionFailedException if the condition is false.</summary>
	public static void Assert(bool condition)
	{
		if (!condition) throw new WorkflowExecutionFailedException();
	}
}
