using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Runtime.Serialization;
using static BelnoRen.Server.Server;

namespace BelnoRen.Server;

/// <summary>A BelnoRen http client disconnected.</summary>
[Serializable]
[GeneratedCode("CSharpTest.Net.Generators", "2.0")]
[DebuggerNonUserCode, DebuggerStepThrough]
public sealed class HttpClientDisconnectedException : BelnoRenException
{
	internal HttpClientDisconnectedException(SerializationInfo info, StreamingContext context) : base(info, context) { }
	internal static Exception Create(int hResult, string message) => new HttpClientDisconnectedException(null, hResult, message);

	private HttpClientDisconnectedException(Exception innerException, int hResult, string message) : base(message, innerException)
	{
		this.HResult = hResult;
		this.HelpLink = ExceptionStrings.HelpLinkFormat(this.HResult, this.GetType().FullName!);
	}

	/// <summary>Creates a new instance of HttpClientDisconnectedException with the default message.</summary>
	public HttpClientDisconnectedException() : this(null, unchecked((int)0xE1020089), ExceptionStrings.HttpClientDisconnectedException)
		=> WriteEvent();

	/// <summary>Creates a new instance of HttpClientDisconnectedException with the default message.</summary>
	public HttpClientDisconnectedException(Exception innerException) : this(innerException, unchecked((int)0xE1020089), ExceptionStrings.HttpClientDisconnectedException)
		=> WriteEvent();

	private void WriteEvent()
	{
		var arguments = new string[0];

		Server.WriteEvent(Server.EventLogName, Server.EventSourceName, Server.EventCategoryId, EventLogEntryType.Error, 0xC1020089, arguments, this);
	}

	/// <summary>Throws HttpClientDisconnectedException if the condition is false.</summary>
	public static void Assert(bool condition)
	{
		if (!condition) throw new HttpClientDisconnectedException();
	}
}
