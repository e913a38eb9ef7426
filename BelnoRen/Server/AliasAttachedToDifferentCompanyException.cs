using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Runtime.Serialization;
using static BelnoRen.Server.Server;

namespace BelnoRen.Server;

/// <summary>A BelnoRen alias attached to different company.</summary>
[Serializable]
[GeneratedCode("CSharpTest.Net.Generators", "2.0")]
[DebuggerNonUserCode, DebuggerStepThrough]
public sealed class AliasAttachedToDifferentCompanyException : BelnoRenException
{
	internal AliasAttachedToDifferentCompanyException(SerializationInfo info, StreamingContext context) : base(info, context) { }
	internal static Exception Create(int hResult, string message) => new AliasAttachedToDifferentCompanyException(null, hResult, message);

	private AliasAttachedToDifferentCompanyException(Exception innerException, int hResult, string message) : base(message, innerException)
	{
		this.HResult = hResult;
		this.HelpLink = ExceptionStrings.HelpLinkFormat(this.HResult, this.GetType().FullName!);
	}

	/// <summary>Creates a new instance of AliasAttachedToDifferentCompanyException with the default message.</summary>
	public AliasAttachedToDifferentCompanyException() : this(null, unchecked((int)0xE1020090), ExceptionStrings.AliasAttachedToDifferentCompanyException)
		=> WriteEvent();

	/// <summary>Creates a new instance of AliasAttachedToDifferentCompanyException with the default message.</summary>
	public AliasAttachedToDifferentCompanyException(Exception innerException) : this(innerException, unchecked((int)0xE1020090), ExceptionStrings.AliasAttachedToDifferentCompanyException)
		=> WriteEvent();

	private void WriteEvent()
	{
		var arguments = new string[0];

		Server.WriteEvent(Server.EventLogName, Server.EventSourceName, Server.EventCategoryId, EventLogEntryType.Error, 0xC1020090, arguments, this);
	}

	/// <summary>Throws AliasAttachedToDifferentCompanyException if the condition is false.</summary>
	public static void Assert(bool condition)
	{
		if (!condition) throw new AliasAttachedToDifferentCompanyException();
	}
}
