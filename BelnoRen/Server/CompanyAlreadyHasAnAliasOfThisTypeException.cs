using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Runtime.Serialization;
using static BelnoRen.Server.Server;

namespace BelnoRen.Server;

/// <summary>A BelnoRen company already has an alias of this type.</summary>
[Serializable]
[GeneratedCode("CSharpTest.Net.Generators", "2.0")]
[DebuggerNonUserCode, DebuggerStepThrough]
public sealed class CompanyAlreadyHasAnAliasOfThisTypeException : BelnoRenException
{
	internal CompanyAlreadyHasAnAliasOfThisTypeException(SerializationInfo info, StreamingContext context) : base(info, context) { }
	internal static Exception Create(int hResult, string message) => new CompanyAlreadyHasAnAliasOfThisTypeException(null, hResult, message);

	private CompanyAlreadyHasAnAliasOfThisTypeException(Exception innerException, int hResult, string message) : base(message, innerException)
	{
		this.HResult = hResult;
		this.HelpLink = ExceptionStrings.HelpLinkFormat(this.HResult, this.GetType().FullName!);
	}

	/// <summary>Creates a new instance of CompanyAlreadyHasAnAliasOfThisTypeException with the default message.</summary>
	public CompanyAlreadyHasAnAliasOfThisTypeException() : this(null, unchecked((int)0xE102008F), ExceptionStrings.CompanyAlreadyHasAnAliasOfThisTypeException)
		=> WriteEvent();

	/// <summary>Creates a new instance of CompanyAlreadyHasAnAliasOfThisTypeException with the default message.</summary>
	public CompanyAlreadyHasAnAliasOfThisTypeException(Exception innerException) : this(innerException, unchecked((int)0xE102008F), ExceptionStrings.CompanyAlreadyHasAnAliasOfThisTypeException)
		=> WriteEvent();

	private void WriteEvent()
	{
		var arguments = new string[0];

		Server.WriteEvent(Server.EventLogName, Server.EventSourceName, Server.EventCategoryId, EventLogEntryType.Error, 0xC102008F, arguments, this);
	}

	/// <summary>Throws CompanyAlreadyHasAnAliasOfThisTypeException if the condition is false.</summary>
	public static void Assert(bool condition)
	{
		if (!condition) throw new CompanyAlreadyHasAnAliasOfThisTypeException();
	}
}
