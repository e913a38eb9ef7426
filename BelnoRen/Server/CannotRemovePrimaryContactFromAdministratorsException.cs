using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Runtime.Serialization;
using static BelnoRen.Server.Server;

namespace BelnoRen.Server;

/// <summary>A BelnoRen cannot remove primary contact from administrators.</summary>
[Serializable]
[GeneratedCode("CSharpTest.Net.Generators", "2.0")]
[DebuggerNonUserCode, DebuggerStepThrough]
public sealed class CannotRemovePrimaryContactFromAdministratorsException : BelnoRenException
{
	internal CannotRemovePrimaryContactFromAdministratorsException(SerializationInfo info, StreamingContext context) : base(info, context) { }
	internal static Exception Create(int hResult, string message) => new CannotRemovePrimaryContactFromAdministratorsException(null, hResult, message);

	private CannotRemovePrimaryContactFromAdministratorsException(Exception innerException, int hResult, string message) : base(message, innerException)
	{
		this.HResult = hResult;
		this.HelpLink = ExceptionStrings.HelpLinkFormat(this.HResult, this.GetType().FullName!);
	}

	/// <summary>Creates a new instance of CannotRemovePrimaryContactFromAdministratorsException with the default message.</summary>
	public CannotRemovePrimaryContactFromAdministratorsException() : this(null, unchecked((int)0xE1020087), ExceptionStrings.CannotRemovePrimaryContactFromAdministratorsException)
		=> WriteEvent();

	/// <summary>Creates a new instance of CannotRemovePrimaryContactFromAdministratorsException with the default message.</summary>
	public CannotRemovePrimaryContactFromAdministratorsException(Exception innerException) : this(innerException, unchecked((int)0xE1020087), ExceptionStrings.CannotRemovePrimaryContactFromAdministratorsException)
		=> WriteEvent();

	private void WriteEvent()
	{
		var arguments = new string[0];

		Server.WriteEvent(Server.EventLogName, Server.EventSourceName, Server.EventCategoryId, EventLogEntryType.Error, 0xC1020087, arguments, this);
	}

	/// <summary>Throws CannotRemovePrimaryContactFromAdministratorsException if the condition is false.</summary>
	public static void Assert(bool condition)
	{
		if (!condition) throw new CannotRemovePrimaryContactFromAdministratorsException();
	}
}
