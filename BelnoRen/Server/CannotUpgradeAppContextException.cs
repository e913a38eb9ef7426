using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Runtime.Serialization;
using static BelnoRen.Server.Server;

namespace BelnoRen.Server;

/// <summary>A BelnoRen cannot upgrade app context.</summary>
[Serializable]
[GeneratedCode("CSharpTest.Net.Generators", "2.0")]
[DebuggerNonUserCode, DebuggerStepThrough]
public sealed class CannotUpgradeAppContextException : BelnoRenException
{
	internal CannotUpgradeAppContextException(SerializationInfo info, StreamingContext context) : base(info, context) { }
	internal static Exception Create(int hResult, string message) => new CannotUpgradeAppContextException(null, hResult, message);

	private CannotUpgradeAppContextException(Exception innerException, int hResult, string message) : base(message, innerException)
	{
		this.HResult = hResult;
		this.HelpLink = ExceptionStrings.HelpLinkFormat(this.HResult, this.GetType().FullName!);
	}

	/// <summary>Creates a new instance of CannotUpgradeAppContextException with the default message.</summary>
	public CannotUpgradeAppContextException() : this(null, unchecked((int)0xE1020085), ExceptionStrings.CannotUpgradeAppContextException)
		=> WriteEvent();

	/// <summary>Creates a new instance of CannotUpgradeAppContextException with the default message.</summary>
	public CannotUpgradeAppContextException(Exception innerException) : this(innerException, unchecked((int)0xE1020085), ExceptionStrings.CannotUpgradeAppContextException)
		=> WriteEvent();

	private void WriteEvent()
	{
		var arguments = new string[0];

		Server.WriteEvent(Server.EventLogName, Server.EventSourceName, Server.EventCategoryId, EventLogEntryType.Error, 0xC1020085, arguments, this);
	}

	/// <summary>Throws CannotUpgradeAppContextException if the condition is false.</summary>
	public static void Assert(bool condition)
	{
		if (!condition) throw new CannotUpgradeAppContextException();
	}
}
