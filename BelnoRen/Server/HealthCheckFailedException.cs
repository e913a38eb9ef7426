using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Runtime.Serialization;
using static BelnoRen.Server.Server;

namespace BelnoRen.Server;

/// <summary>A BelnoRen health check failed.</summary>
[Serializable]
[GeneratedCode("CSharpTest.Net.Generators", "2.0")]
[DebuggerNonUserCode, DebuggerStepThrough]
public sealed class HealthCheckFailedException : BelnoRenException
{
	internal HealthCheckFailedException(SerializationInfo info, StreamingContext context) : base(info, context) { }
	internal static Exception Create(int hResult, string message) => new HealthCheckFailedException(null, hResult, message);

	private HealthCheckFailedException(Exception innerException, int hResult, string message) : base(message, innerException)
	{
		this.HResult = hResult;
		this.HelpLink = ExceptionStrings.HelpLinkFormat(this.HResult, this.GetType().FullName!);
	}

	/// <summary>Creates a new instance of HealthCheckFailedException with the default message.</summary>
	public HealthCheckFailedException() : this(null, unchecked((int)0xE1020082), ExceptionStrings.HealthCheckFailedException)
		=> WriteEvent();

	/// <summary>Creates a new instance of HealthCheckFailedException with the default message.</summary>
	public HealthCheckFailedException(Exception innerException) : this(innerException, unchecked((int)0xE1020082), ExceptionStrings.HealthCheckFailedException)
		=> WriteEvent();

	private void WriteEvent()
	{
		var arguments = new string[0];

		Server.WriteEvent(Server.EventLogName, Server.EventSourceName, Server.EventCategoryId, EventLogEntryType.Error, 0xC1020082, arguments, this);
	}

	/// <summary>Throws HealthCheckFailedException if the condition is false.</summary>
	public static void Assert(bool condition)
	{
		if (!condition) throw new HealthCheckFailedException();
	}
}
