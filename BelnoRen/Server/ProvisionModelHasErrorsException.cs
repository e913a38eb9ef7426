using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Runtime.Serialization;
using static BelnoRen.Server.Server;

namespace BelnoRen.Server;

/// <summary>A BelnoRen provision model has errors.</summary>
[Serializable]
[GeneratedCode("CSharpTest.Net.Generators", "2.0")]
[DebuggerNonUserCode, DebuggerStepThrough]
public sealed class ProvisionModelHasErrorsException : BelnoRenException
{
	internal ProvisionModelHasErrorsException(SerializationInfo info, StreamingContext context) : base(info, context) { }
	internal static Exception Create(int hResult, string message) => new ProvisionModelHasErrorsException(null, hResult, message);

	private ProvisionModelHasErrorsException(Exception innerException, int hResult, string message) : base(message, innerException)
	{
		this.HResult = hResult;
		this.HelpLink = ExceptionStrings.HelpLinkFormat(this.HResult, this.GetType().FullName!);
	}

	/// <summary>Creates a new instance of ProvisionModelHasErrorsException with the default message.</summary>
	public ProvisionModelHasErrorsException() : this(null, unchecked((int)0xE1020084), ExceptionStrings.ProvisionModelHasErrorsException)
		=> WriteEvent();

	/// <summary>Creates a new instance of ProvisionModelHasErrorsException with the default message.</summary>
	public ProvisionModelHasErrorsException(Exception innerException) : this(innerException, unchecked((int)0xE1020084), ExceptionStrings.ProvisionModelHasErrorsException)
		=> WriteEvent();

	private void WriteEvent()
	{
		var arguments = new string[0];

		Server.WriteEvent(Server.EventLogName, Server.EventSourceName, Server.EventCategoryId, EventLogEntryType.Error, 0xC1020084, arguments, this);
	}

	/// <summary>Throws ProvisionModelHasErrorsException if the condition is false.</summary>
	public static void Assert(bool condition)
	{
		if (!condition) throw new ProvisionModelHasErrorsException();
	}
}
