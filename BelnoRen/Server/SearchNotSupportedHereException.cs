using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Runtime.Serialization;
using static BelnoRen.Server.Server;

namespace BelnoRen.Server;

/// <summary>A BelnoRen search not supported here.</summary>
[Serializable]
[GeneratedCode("CSharpTest.Net.Generators", "2.0")]
[DebuggerNonUserCode, DebuggerStepThrough]
public sealed class SearchNotSupportedHereException : BelnoRenException
{
	internal SearchNotSupportedHereException(SerializationInfo info, StreamingContext context) : base(info, context) { }
	internal static Exception Create(int hResult, string message) => new SearchNotSupportedHereException(null, hResult, message);

	private SearchNotSupportedHereException(Exception innerException, int hResult, string message) : base(message, innerException)
	{
		this.HResult = hResult;
		this.HelpLink = ExceptionStrings.HelpLinkFormat(this.HResult, this.GetType().FullName!);
	}

	/// <summary>Creates a new instance of SearchNotSupportedHereException with the default message.</summary>
	public SearchNotSupportedHereException() : this(null, unchecked((int)0xE102008B), ExceptionStrings.SearchNotSupportedHereException)
		=> WriteEvent();

	/// <summary>Creates a new instance of SearchNotSupportedHereException with the default message.</summary>
	public SearchNotSupportedHereException(Exception innerException) : this(innerException, unchecked((int)0xE102008B), ExceptionStrings.SearchNotSupportedHereException)
		=> WriteEvent();

	private void WriteEvent()
	{
		var arguments = new string[0];

		Server.WriteEvent(Server.EventLogName, Server.EventSourceName, Server.EventCategoryId, EventLogEntryType.Error, 0xC102008B, arguments, this);
	}

	/// <summary>Throws SearchNotSupportedHereException if the condition is false.</summary>
	public static void Assert(bool condition)
	{
		if (!condition) throw new SearchNotSupportedHereException();
	}
}
