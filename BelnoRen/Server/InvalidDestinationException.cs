using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Runtime.Serialization;
using static BelnoRen.Server.Server;

namespace BelnoRen.Server;

/// <summary>A BelnoRen invalid destination.</summary>
[Serializable]
[GeneratedCode("CSharpTest.Net.Generators", "2.0")]
[DebuggerNonUserCode, DebuggerStepThrough]
public sealed class InvalidDestinationException : BelnoRenException
{
	internal InvalidDestinationException(SerializationInfo info, StreamingContext context) : base(info, context) { }
	internal static Exception Create(int hResult, string message) => new InvalidDestinationException(null, hResult, message);

	private InvalidDestinationException(Exception innerException, int hResult, string message) : base(message, innerException)
	{
		this.HResult = hResult;
		this.HelpLink = ExceptionStrings.HelpLinkFormat(this.HResult, this.GetType().FullName!);
	}

	/// <summary>Creates a new instance of InvalidDestinationException with the default message.</summary>
	public InvalidDestinationException() : this(null, unchecked((int)0xE1020094), ExceptionStrings.InvalidDestinationException)
		=> WriteEvent();

	/// <summary>Creates a new instance of InvalidDestinationException with the default message.</summary>
	public InvalidDestinationException(Exception innerException) : this(innerException, unchecked((int)0xE1020094), ExceptionStrings.InvalidDestinationException)
		=> WriteEvent();

	private void WriteEvent()
	{
		var arguments = new string[0];

		Server.WriteEvent(Server.EventLogName, Server.EventSourceName, Server.EventCategoryId, EventLogEntryType.Error, 0xC1020094, arguments, this);
	}

	/// <summary>Throws InvalidDestinationException if the condition is false.</summary>
	public static void Assert(bool condition)
	{
		if (!condition) throw new InvalidDestinationException();
	}
}
