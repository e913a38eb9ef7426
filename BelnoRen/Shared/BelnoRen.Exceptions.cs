/*
 * Defines eight exception types, deriving from BelnoRenException, with HResults 0xE1010008 through
 * 0xE101000F. They follow the same construction path as the other exception types in this
 * namespace. A private constructor stores the message, inner exception, HResult and a HelpLink
 * built from that HResult and the type name. The public constructors choose the code and an
 * ExceptionStrings message, or format a template with one argument, and then log an Error event
 * under an id whose low 24 bits match the HResult. Assert throws on a false condition, while
 * Create and deserialization build instances without logging.
 */
using System;
using System.Diagnostics;

namespace BelnoRen.Shared
{
	#region FileIndexExceededException
	/// <summary>
	/// Parameterless message type with HResult 0xE1010008 and event id 3238068232 (0xC1010008).
	/// </summary>
	[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
	[global::System.Diagnostics.DebuggerStepThroughAttribute()]
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("CSharpTest.Net.Generators", "2.0")]
	[global::System.Serializable()]
	public sealed class FileIndexExceededException : global::BelnoRen.BelnoRenException
	{
		/// <summary>
		/// Rebuilds a serialized instance without writing to the event log.
		/// </summary>
		internal FileIndexExceededException(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context)
			: base(info, context) { }

		/// <summary>
		/// Takes the HResult and message from the caller instead of the fixed 0xE1010008 and
		/// template, and skips logging.
		/// </summary>
		internal static global::System.Exception Create(int hResult, string message)
		{
			return new FileIndexExceededException(null, hResult, message);
		}
		FileIndexExceededException(global::System.Exception innerException, int hResult, string message)
			: base(message, innerException)
		{
			HResult = hResult;
			// HelpLinkFormat uses the HResult just assigned, so a code passed through Create
			// appears in the link.
			HelpLink = global::BelnoRen.Shared.Shared.ExceptionStrings.HelpLinkFormat(HResult, GetType().FullName);
		}
		
		public FileIndexExceededException()
			: this(null, unchecked((int)0xE1010008), global::BelnoRen.Shared.Shared.ExceptionStrings.FileIndexExceededException)
		{
			// Logs during construction, so every public construction writes one Error entry
			// whether or not the instance is thrown.
			WriteEvent();
		}
		public FileIndexExceededException(global::System.Exception innerException)
			: this(innerException, unchecked((int)0xE1010008), global::BelnoRen.Shared.Shared.ExceptionStrings.FileIndexExceededException)
		{
			WriteEvent();
		}
		private void WriteEvent()
		{
			String[] args =  new string[] {  };
			Shared.WriteEvent( Shared.EventLogName, Shared.EventSourceName, Shared.EventCategoryId, EventLogEntryType.Error, (long)3238068232, args, this);
		}

		public static void Assert(bool condition)
		{
			if (!condition)
				throw new FileIndexExceededException();
		}

	}
	#endregion //FileIndexExceededException

	#region IndexFilesNotFoundException
	/// <summary>
	/// Parameterless message type with HResult 0xE1010009 and event id 3238068233.
	/// </summary>
	[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
	[global::System.Diagnostics.DebuggerStepThroughAttribute()]
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("CSharpTest.Net.Generators", "2.0")]
	[global::System.Serializable()]
	public sealed class IndexFilesNotFoundException : global::BelnoRen.BelnoRenException
	{
		internal IndexFilesNotFoundException(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context)
			: base(info, context) { }

		internal static global::System.Exception Create(int hResult, string message)
		{
			return new IndexFilesNotFoundException(null, hResult, message);
		}
		IndexFilesNotFoundException(global::System.Exception innerException, int hResult, string message)
			: base(message, innerException)
		{
			HResult = hResult;
			HelpLink = global::BelnoRen.Shared.Shared.ExceptionStrings.HelpLinkFormat(HResult, GetType().FullName);
		}
		
		public IndexFilesNotFoundException()
			: this(null, unchecked((int)0xE1010009), global::BelnoRen.Shared.Shared.ExceptionStrings.IndexFilesNotFoundException)
		{
			WriteEvent();
		}
		/// <summary>
		/// Wraps a cause as InnerException but keeps the fixed IndexFilesNotFoundException message.
		/// </summary>
		public IndexFilesNotFoundException(global::System.Exception innerException)
			: this(innerException, unchecked((int)0xE1010009), global::BelnoRen.Shared.Shared.ExceptionStrings.IndexFilesNotFoundException)
		{
			WriteEvent();
		}
		private void WriteEvent()
		{
			String[] args =  new string[] {  };
			// The insertion-string array is empty because the message takes no arguments.
			Shared.WriteEvent( Shared.EventLogName, Shared.EventSourceName, Shared.EventCategoryId, EventLogEntryType.Error, (long)3238068233, args, this);
		}

		public static void Assert(bool condition)
		{
			if (!condition)
				throw new IndexFilesNotFoundException();
		}

	}
	#endregion //IndexFilesNotFoundException

	#region InvalidFileFormatException
	/// <summary>
	/// Parameterless message type with HResult 0xE101000A and event id 3238068234 (0xC101000A).
	/// </summary>
	[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
	[global::System.Diagnostics.DebuggerStepThroughAttribute()]
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("CSharpTest.Net.Generators", "2.0")]
	[global::System.Serializable()]
	public sealed class InvalidFileFormatException : global::BelnoRen.BelnoRenException
	{
		internal InvalidFileFormatException(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context)
			: base(info, context) { }

		internal static global::System.Exception Create(int hResult, string message)
		{
			return new InvalidFileFormatException(null, hResult, message);
		}
		InvalidFileFormatException(global::System.Exception innerException, int hResult, string message)
			: base(message, innerException)
		{
			HResult = hResult;
			HelpLink = global::BelnoRen.Shared.Shared.ExceptionStrings.HelpLinkFormat(HResult, GetType().FullName);
		}
		
		public InvalidFileFormatException()
			: this(null, unchecked((int)0xE101000A), global::BelnoRen.Shared.Shared.ExceptionStrings.InvalidFileFormatException)
		{
			WriteEvent();
		}
		public InvalidFileFormatException(global::System.Exception innerException)
			: this(innerException, unchecked((int)0xE101000A), global::BelnoRen.Shared.Shared.ExceptionStrings.InvalidFileFormatException)
		{
			WriteEvent();
		}
		private void WriteEvent()
		{
			String[] args =  new string[] {  };
			Shared.WriteEvent( Shared.EventLogName, Shared.EventSourceName, Shared.EventCategoryId, EventLogEntryType.Error, (long)3238068234, args, this);
		}

		/// <summary>
		/// Throws InvalidFileFormatException when condition is false.
		/// </summary>
		public static void Assert(bool condition)
		{
			if (!condition)
				throw new InvalidFileFormatException();
		}

	}
	#endregion //InvalidFileFormatException

	#region MissmatchedBeginEndException
	/// <summary>
	/// Parameterless message type with HResult 0xE101000B and event id 3238068235; the type name is
	/// spelled Missmatched.
	/// </summary>
	[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
	[global::System.Diagnostics.DebuggerStepThroughAttribute()]
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("CSharpTest.Net.Generators", "2.0")]
	[global::System.Serializable()]
	public sealed class MissmatchedBeginEndException : global::BelnoRen.BelnoRenException
	{
		internal MissmatchedBeginEndException(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context)
			: base(info, context) { }

		internal static global::System.Exception Create(int hResult, string message)
		{
			return new MissmatchedBeginEndException(null, hResult, message);
		}
		MissmatchedBeginEndException(global::System.Exception innerException, int hResult, string message)
			: base(message, innerException)
		{
			HResult = hResult;
			HelpLink = global::BelnoRen.Shared.Shared.ExceptionStrings.HelpLinkFormat(HResult, GetType().FullName);
		}
		
		/// <summary>
		/// Fixed code 0xE101000B and a null inner exception, followed by a log write.
		/// </summary>
		public MissmatchedBeginEndException()
			: this(null, unchecked((int)0xE101000B), global::BelnoRen.Shared.Shared.ExceptionStrings.MissmatchedBeginEndException)
		{
			WriteEvent();
		}
		public MissmatchedBeginEndException(global::System.Exception innerException)
			: this(innerException, unchecked((int)0xE101000B), global::BelnoRen.Shared.Shared.ExceptionStrings.MissmatchedBeginEndException)
		{
			WriteEvent();
		}
		private void WriteEvent()
		{
			String[] args =  new string[] {  };
			Shared.WriteEvent( Shared.EventLogName, Shared.EventSourceName, Shared.EventCategoryId, EventLogEntryType.Error, (long)3238068235, args, this);
		}

		public static void Assert(bool condition)
		{
			if (!condition)
				throw new MissmatchedBeginEndException();
		}

	}
	#endregion //MissmatchedBeginEndException

	#region NoFileNameProvidedException
	/// <summary>
	/// Parameterless message type with HResult 0xE101000C and event id 3238068236.
	/// </summary>
	[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
	[global::System.Diagnostics.DebuggerStepThroughAttribute()]
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("CSharpTest.Net.Generators", "2.0")]
	[global::System.Serializable()]
	public sealed class NoFileNameProvidedException : global::BelnoRen.BelnoRenException
	{
		internal NoFileNameProvidedException(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context)
			: base(info, context) { }

		internal static global::System.Exception Create(int hResult, string message)
		{
			return new NoFileNameProvidedException(null, hResult, message);
		}
		NoFileNameProvidedException(global::System.Exception innerException, int hResult, string message)
			: base(message, innerException)
		{
			HResult = hResult;
			HelpLink = global::BelnoRen.Shared.Shared.ExceptionStrings.HelpLinkFormat(HResult, GetType().FullName);
		}
		
		public NoFileNameProvidedException()
			: this(null, unchecked((int)0xE101000C), global::BelnoRen.Shared.Shared.ExceptionStrings.NoFileNameProvidedException)
		{
			WriteEvent();
		}
		public NoFileNameProvidedException(global::System.Exception innerException)
			: this(innerException, unchecked((int)0xE101000C), global::BelnoRen.Shared.Shared.ExceptionStrings.NoFileNameProvidedException)
		{
			WriteEvent();
		}
		private void WriteEvent()
		{
			String[] args =  new string[] {  };
			// Logged as EventLogEntryType.Error under the shared log name, source and category
			// from Shared.
			Shared.WriteEvent( Shared.EventLogName, Shared.EventSourceName, Shared.EventCategoryId, EventLogEntryType.Error, (long)3238068236, args, this);
		}

		public static void Assert(bool condition)
		{
			if (!condition)
				throw new NoFileNameProvidedException();
		}

	}
	#endregion //NoFileNameProvidedException

	#region SearchIndexCorruptedException
	/// <summary>
	/// Parameterless message type with HResult 0xE101000D and event id 3238068237 (0xC101000D).
	/// </summary>
	[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
	[global::System.Diagnostics.DebuggerStepThroughAttribute()]
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("CSharpTest.Net.Generators", "2.0")]
	[global::System.Serializable()]
	public sealed class SearchIndexCorruptedException : global::BelnoRen.BelnoRenException
	{
		internal SearchIndexCorruptedException(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context)
			: base(info, context) { }

		internal static global::System.Exception Create(int hResult, string message)
		{
			return new SearchIndexCorruptedException(null, hResult, message);
		}
		SearchIndexCorruptedException(global::System.Exception innerException, int hResult, string message)
			: base(message, innerException)
		{
			HResult = hResult;
			HelpLink = global::BelnoRen.Shared.Shared.ExceptionStrings.HelpLinkFormat(HResult, GetType().FullName);
		}
		
		public SearchIndexCorruptedException()
			: this(null, unchecked((int)0xE101000D), global::BelnoRen.Shared.Shared.ExceptionStrings.SearchIndexCorruptedException)
		{
			WriteEvent();
		}
		public SearchIndexCorruptedException(global::System.Exception innerException)
			: this(innerException, unchecked((int)0xE101000D), global::BelnoRen.Shared.Shared.ExceptionStrings.SearchIndexCorruptedException)
		{
			WriteEvent();
		}
		private void WriteEvent()
		{
			String[] args =  new string[] {  };
			Shared.WriteEvent( Shared.EventLogName, Shared.EventSourceName, Shared.EventCategoryId, EventLogEntryType.Error, (long)3238068237, args, this);
		}

		/// <summary>
		/// No arguments are needed, so a false condition throws the fixed-message exception
		/// directly.
		/// </summary>
		public static void Assert(bool condition)
		{
			if (!condition)
				throw new SearchIndexCorruptedException();
		}

	}
	#endregion //SearchIndexCorruptedException

	#region UnknownPropertyException
	[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
	[global::System.Diagnostics.DebuggerStepThroughAttribute()]
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("CSharpTest.Net.Generators", "2.0")]
	[global::System.Serializable()]
	public sealed partial class UnknownPropertyException : global::BelnoRen.BelnoRenException
	{
		/// <summary>
		/// Deserialization path for UnknownPropertyException; only base state is restored, without
		/// the _0 argument or a log write.
		/// </summary>
		internal UnknownPropertyException(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context)
			: base(info, context) { }

		internal static global::System.Exception Create(int hResult, string message)
		{
			return new UnknownPropertyException(null, hResult, message);
		}
		UnknownPropertyException(global::System.Exception innerException, int hResult, string message)
			: base(message, innerException)
		{
			HResult = hResult;
			HelpLink = global::BelnoRen.Shared.Shared.ExceptionStrings.HelpLinkFormat(HResult, GetType().FullName);
		}
		
		/// <summary>
		/// Forwards with a null inner exception so that formatting and logging stay in the overload
		/// below.
		/// </summary>
		public UnknownPropertyException(object _0) : this(_0, null) { }
		/// <summary>
		/// HResult 0xE101000E; SafeFormat places _0 into the UnknownPropertyException template.
		/// </summary>
		public UnknownPropertyException(object _0, global::System.Exception innerException)
			: this(innerException, unchecked((int)0xE101000E), global::BelnoRen.Shared.Shared.ExceptionStrings.SafeFormat(global::BelnoRen.Shared.Shared.ExceptionStrings.UnknownPropertyException, _0))
		{
			WriteEvent(_0);
		}
		private void WriteEvent(object _0)
		{
			// The single insertion string is _0 formatted with "{0}", sent under event id
			// 3238068238.
			String[] args =  new string[] {  Shared.ExceptionStrings.SafeFormat("{0}", _0) };
			Shared.WriteEvent( Shared.EventLogName, Shared.EventSourceName, Shared.EventCategoryId, EventLogEntryType.Error, (long)3238068238, args, this);
		}

		/// <summary>
		/// The caller evaluates _0 on every call, but the exception is built and logged only on
		/// failure.
		/// </summary>
		public static void Assert(bool condition, object _0)
		{
			if (!condition)
				throw new UnknownPropertyException(_0);
		}

	}
	#endregion //UnknownPropertyException

	#region ZipCompressionException
	[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
	[global::System.Diagnostics.DebuggerStepThroughAttribute()]
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("CSharpTest.Net.Generators", "2.0")]
	[global::System.Serializable()]
	public sealed partial class ZipCompressionException : global::BelnoRen.BelnoRenException
	{
		/// <summary>
		/// Deserialization path for ZipCompressionException; it writes no event.
		/// </summary>
		internal ZipCompressionException(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context)
			: base(info, context) { }

		internal static global::System.Exception Create(int hResult, string message)
		{
			return new ZipCompressionException(null, hResult, message);
		}
		ZipCompressionException(global::System.Exception innerException, int hResult, string message)
			: base(message, innerException)
		{
			HResult = hResult;
			HelpLink = global::BelnoRen.Shared.Shared.ExceptionStrings.HelpLinkFormat(HResult, GetType().FullName);
		}
		
		public ZipCompressionException(object _0) : this(_0, null) { }
		/// <summary>
		/// HResult 0xE101000F; the single argument fills the ZipCompressionException template.
		/// </summary>
		public ZipCompressionException(object _0, global::System.Exception innerException)
			: this(innerException, unchecked((int)0xE101000F), global::BelnoRen.Shared.Shared.ExceptionStrings.SafeFormat(global::BelnoRen.Shared.Shared.ExceptionStrings.ZipCompressionException, _0))
		{
			WriteEvent(_0);
		}
		private void WriteEvent(object _0)
		{
			// Event id 3238068239 is 0xC101000F, logged with one insertion string for _0.
			String[] args =  new string[] {  Shared.ExceptionStrings.SafeFormat("{0}", _0) };
			Shared.WriteEvent( Shared.EventLogName, Shared.EventSourceName, Shared.EventCategoryId, EventLogEntryType.Error, (long)3238068239, args, this);
		}

		/// <summary>
		/// Throws ZipCompressionException carrying _0 when condition is false.
		/// </summary>
		public static void Assert(bool condition, object _0)
		{
			if (!condition)
				throw new ZipCompressionException(_0);
		}

	}
	#endregion //ZipCompressionException
}
