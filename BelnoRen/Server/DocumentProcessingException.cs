using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Runtime.Serialization;
using static BelnoRen.Server.Server;

namespace BelnoRen.Server;

/// <summary>A BelnoRen document processing.</summary>
[Serializable]
[GeneratedCode("CSharpTest.Net.Generators", "2.0")]
[DebuggerNonUserCode, DebuggerStepThrough]
public sealed partial class DocumentProcessingException : BelnoRenException
{
	internal DocumentProcessingException(SerializationInfo info, StreamingContext context) : base(info, context) { }
	internal static Exception Create(int hResult, string message) => new DocumentProcessingException(null, hResult, message);

	private DocumentProcessingException(Exception innerException, int hResult, string message) : base(message, innerException)
	{
		this.HResult = hResult;
		this.HelpLink = ExceptionStrings.HelpLinkFormat(this.HResult, this.GetType().FullName!);
	}

	public DocumentProcessingException(object? _0) : this(_0, null) { }
	/// <summary>Creates a new instance of DocumentProcessingException with the default message.</summary>
	public DocumentProcessingException(object? _0, Exception? innerException) : this(innerException, unchecked((int)0xE102008D), ExceptionStrings.SafeFormat(ExceptionStrings.DocumentProcessingException, _0))
		=> WriteEvent(_0);

	private void WriteEvent(object? _0)
	{
		var arguments = new[] { ExceptionStrings.SafeFormat("{0}", _0) };

		Server.WriteEvent(Server.EventLogName, Server.EventSourceName, Server.EventCategoryId, EventLogEntryType.Error, 0xC102008D, arguments, this);
	}

	/// <summary>Throws DocumentProcessingException if the condition is false.</summary>
	public static void Assert(bool condition, object? _0)
	{
		if (!condition) throw new DocumentProcessingException(_0);
	}
}
