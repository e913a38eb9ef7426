/*
 * Defines ten exception types, each deriving from BelnoRenException, that carry a fixed HResult
 * from 0xE1010010 to 0xE101001A and a message taken from Shared.ExceptionStrings. Each type sets
 * its message, HResult and help link in one private constructor. Its public constructors pick the
 * code and message template, then write an Error entry through Shared.WriteEvent under their own
 * event id. Assert throws the type when a condition is false. Create builds an instance from a
 * caller-supplied code and message without logging. The serialization constructor rebuilds a
 * thrown instance from SerializationInfo and also writes no event.
 */
using System;
using System.Diagnostics;

namespace BelnoRen.Shared
{
	#region BackupFilesAreInUseException
	/// <summary>
	/// Raised with no message arguments, so every instance built through a public constructor has
	/// the same text from ExceptionStrings.BackupFilesAreInUseException. The DebuggerStepThrough
	/// and DebuggerNonUserCode attributes make the debugger step over these members instead of
	/// stopping inside them.
	/// </summary>
	[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
	[global::System.Diagnostics.DebuggerStepThroughAttribute()]
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("CSharpTest.Net.Generators", "2.0")]
	[global::System.Serializable()]
	public sealed class BackupFilesAreInUseException : global::BelnoRen.BelnoRenException
	{
		/// <summary>
		/// Used when the exception is deserialized; it only restores base state and does not call
		/// WriteEvent, so rebuilding a copy adds no second event log entry.
		/// </summary>
		internal BackupFilesAreInUseException(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context)
			: base(info, context) { }

		/// <summary>
		/// Builds an instance from an HResult and message chosen by the caller, with no inner
		/// exception and no event log write, and returns it typed as System.Exception.
		/// </summary>
		internal static global::System.Exception Create(int hResult, string message)
		{
			return new BackupFilesAreInUseException(null, hResult, message);
		}
		/// <summary>
		/// Every other constructor except the serialization one funnels through here, so the
		/// message, inner exception, HResult and HelpLink are set in one place.
		/// </summary>
		BackupFilesAreInUseException(global::System.Exception innerException, int hResult, string message)
			: base(message, innerException)
		{
			HResult = hResult;
			// HelpLinkFormat reads HResult after the assignment above, so the link reflects the
			// code just stored together with the full type name.
			HelpLink = global::BelnoRen.Shared.Shared.ExceptionStrings.HelpLinkFormat(HResult, GetType().FullName);
		}
		
		/// <summary>
		/// Uses the fixed HResult 0xE1010010 and passes a null inner exception.
		/// </summary>
		public BackupFilesAreInUseException()
			: this(null, unchecked((int)0xE1010010), global::BelnoRen.Shared.Shared.ExceptionStrings.BackupFilesAreInUseException)
		{
			// The event is written while the object is built, not when it is thrown, so an
			// instance created and never thrown is still logged.
			WriteEvent();
		}
		public BackupFilesAreInUseException(global::System.Exception innerException)
			: this(innerException, unchecked((int)0xE1010010), global::BelnoRen.Shared.Shared.ExceptionStrings.BackupFilesAreInUseException)
		{
			WriteEvent();
		}
		private void WriteEvent()
		{
			// This message has no placeholders, so the insertion-string array passed to the log is
			// empty.
			String[] args =  new string[] {  };
			// The event id 3238068240 is 0xC1010010 in hex, which has the same low 24 bits as the
			// HResult 0xE1010010 and differs only in the top byte.
			Shared.WriteEvent( Shared.EventLogName, Shared.EventSourceName, Shared.EventCategoryId, EventLogEntryType.Error, (long)3238068240, args, this);
		}

		/// <summary>
		/// Does nothing when condition is true; when it is false it throws a newly built instance,
		/// which has already written its event by that point.
		/// </summary>
		public static void Assert(bool condition)
		{
			if (!condition)
				throw new BackupFilesAreInUseException();
		}

	}
	#endregion //BackupFilesAreInUseException

	#region BackupFilesNotFoundException
	/// <summary>
	/// Same shape as the type above, but with HResult 0xE1010011 and event id 3238068241
	/// (0xC1010011).
	/// </summary>
	[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
	[global::System.Diagnostics.DebuggerStepThroughAttribute()]
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("CSharpTest.Net.Generators", "2.0")]
	[global::System.Serializable()]
	public sealed class BackupFilesNotFoundException : global::BelnoRen.BelnoRenException
	{
		internal BackupFilesNotFoundException(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context)
			: base(info, context) { }

		/// <summary>
		/// Skips WriteEvent because the private constructor it calls never logs.
		/// </summary>
		internal static global::System.Exception Create(int hResult, string message)
		{
			return new BackupFilesNotFoundException(null, hResult, message);
		}
		BackupFilesNotFoundException(global::System.Exception innerException, int hResult, string message)
			: base(message, innerException)
		{
			HResult = hResult;
			HelpLink = global::BelnoRen.Shared.Shared.ExceptionStrings.HelpLinkFormat(HResult, GetType().FullName);
		}
		
		public BackupFilesNotFoundException()
			: this(null, unchecked((int)0xE1010011), global::BelnoRen.Shared.Shared.ExceptionStrings.BackupFilesNotFoundException)
		{
			// Runs after the chained constructor, so HResult and HelpLink are already set on the
			// instance passed to the log as this.
			WriteEvent();
		}
		public BackupFilesNotFoundException(global::System.Exception innerException)
			: this(innerException, unchecked((int)0xE1010011), global::BelnoRen.Shared.Shared.ExceptionStrings.BackupFilesNotFoundException)
		{
			WriteEvent();
		}
		private void WriteEvent()
		{
			String[] args =  new string[] {  };
			// Each type passes its own event id, so a log entry can be matched to an exception
			// type without reading the message.
			Shared.WriteEvent( Shared.EventLogName, Shared.EventSourceName, Shared.EventCategoryId, EventLogEntryType.Error, (long)3238068241, args, this);
		}

		public static void Assert(bool condition)
		{
			if (!condition)
				throw new BackupFilesNotFoundException();
		}

	}
	#endregion //BackupFilesNotFoundException

	#region ControlInvokeException
	[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
	[global::System.Diagnostics.DebuggerStepThroughAttribute()]
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("CSharpTest.Net.Generators", "2.0")]
	[global::System.Serializable()]
	public sealed partial class ControlInvokeException : global::BelnoRen.BelnoRenException
	{
		/// <summary>
		/// Restores a serialized instance; the two format arguments are not kept as fields, so only
		/// the formatted message survives.
		/// </summary>
		internal ControlInvokeException(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context)
			: base(info, context) { }

		internal static global::System.Exception Create(int hResult, string message)
		{
			return new ControlInvokeException(null, hResult, message);
		}
		ControlInvokeException(global::System.Exception innerException, int hResult, string message)
			: base(message, innerException)
		{
			HResult = hResult;
			HelpLink = global::BelnoRen.Shared.Shared.ExceptionStrings.HelpLinkFormat(HResult, GetType().FullName);
		}
		
		/// <summary>
		/// Chains to the three-argument form with a null inner exception, so both paths format the
		/// message and log in the same way.
		/// </summary>
		public ControlInvokeException(object _0, object _1) : this(_0, _1, null) { }
		/// <summary>
		/// The message comes from SafeFormat applied to the ControlInvokeException template with _0
		/// as {0} and _1 as {1}; the HResult is 0xE1010012.
		/// </summary>
		public ControlInvokeException(object _0, object _1, global::System.Exception innerException)
			: this(innerException, unchecked((int)0xE1010012), global::BelnoRen.Shared.Shared.ExceptionStrings.SafeFormat(global::BelnoRen.Shared.Shared.ExceptionStrings.ControlInvokeException, _0, _1))
		{
			WriteEvent(_0, _1);
		}
		private void WriteEvent(object _0, object _1)
		{
			// Each argument is formatted on its own with "{0}", so the log receives two separate
			// insertion strings rather than the combined message.
			String[] args =  new string[] {  Shared.ExceptionStrings.SafeFormat("{0}", _0),  Shared.ExceptionStrings.SafeFormat("{0}", _1) };
			Shared.WriteEvent( Shared.EventLogName, Shared.EventSourceName, Shared.EventCategoryId, EventLogEntryType.Error, (long)3238068242, args, this);
		}

		/// <summary>
		/// The caller evaluates both arguments on every call, but formatting and event logging
		/// happen only when condition is false.
		/// </summary>
		public static void Assert(bool condition, object _0, object _1)
		{
			if (!condition)
				throw new ControlInvokeException(_0, _1);
		}

	}
	#endregion //ControlInvokeException

	#region CouldNotOpenZipException
	[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
	[global::System.Diagnostics.DebuggerStepThroughAttribute()]
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("CSharpTest.Net.Generators", "2.0")]
	[global::System.Serializable()]
	public sealed partial class CouldNotOpenZipException : global::BelnoRen.BelnoRenException
	{
		/// <summary>
		/// Deserialization path for CouldNotOpenZipException; it writes no event.
		/// </summary>
		internal CouldNotOpenZipException(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context)
			: base(info, context) { }

		internal static global::System.Exception Create(int hResult, string message)
		{
			return new CouldNotOpenZipException(null, hResult, message);
		}
		CouldNotOpenZipException(global::System.Exception innerException, int hResult, string message)
			: base(message, innerException)
		{
			HResult = hResult;
			HelpLink = global::BelnoRen.Shared.Shared.ExceptionStrings.HelpLinkFormat(HResult, GetType().FullName);
		}
		
		/// <summary>
		/// Two message arguments with no inner exception; forwards to the overload below.
		/// </summary>
		public CouldNotOpenZipException(object _0, object _1) : this(_0, _1, null) { }
		/// <summary>
		/// HResult 0xE1010013; the two arguments fill the CouldNotOpenZipException template through
		/// SafeFormat.
		/// </summary>
		public CouldNotOpenZipException(object _0, object _1, global::System.Exception innerException)
			: this(innerException, unchecked((int)0xE1010013), global::BelnoRen.Shared.Shared.ExceptionStrings.SafeFormat(global::BelnoRen.Shared.Shared.ExceptionStrings.CouldNotOpenZipException, _0, _1))
		{
			WriteEvent(_0, _1);
		}
		private void WriteEvent(object _0, object _1)
		{
			// Builds two insertion strings, one per argument, for event id 3238068243
			// (0xC1010013).
			String[] args =  new string[] {  Shared.ExceptionStrings.SafeFormat("{0}", _0),  Shared.ExceptionStrings.SafeFormat("{0}", _1) };
			Shared.WriteEvent( Shared.EventLogName, Shared.EventSourceName, Shared.EventCategoryId, EventLogEntryType.Error, (long)3238068243, args, this);
		}

		/// <summary>
		/// Throws only on a false condition, passing the same two arguments into the message.
		/// </summary>
		public static void Assert(bool condition, object _0, object _1)
		{
			if (!condition)
				throw new CouldNotOpenZipException(_0, _1);
		}

	}
	#endregion //CouldNotOpenZipException

	#region CouldNotUnzipException
	[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
	[global::System.Diagnostics.DebuggerStepThroughAttribute()]
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("CSharpTest.Net.Generators", "2.0")]
	[global::System.Serializable()]
	public sealed partial class CouldNotUnzipException : global::BelnoRen.BelnoRenException
	{
		/// <summary>
		/// Deserialization path for CouldNotUnzipException; it writes no event.
		/// </summary>
		internal CouldNotUnzipException(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context)
			: base(info, context) { }

		internal static global::System.Exception Create(int hResult, string message)
		{
			return new CouldNotUnzipException(null, hResult, message);
		}
		CouldNotUnzipException(global::System.Exception innerException, int hResult, string message)
			: base(message, innerException)
		{
			HResult = hResult;
			HelpLink = global::BelnoRen.Shared.Shared.ExceptionStrings.HelpLinkFormat(HResult, GetType().FullName);
		}
		
		public CouldNotUnzipException(object _0, object _1) : this(_0, _1, null) { }
		/// <summary>
		/// HResult 0xE1010014, with the message built from the CouldNotUnzipException template and
		/// the two arguments.
		/// </summary>
		public CouldNotUnzipException(object _0, object _1, global::System.Exception innerException)
			: this(innerException, unchecked((int)0xE1010014), global::BelnoRen.Shared.Shared.ExceptionStrings.SafeFormat(global::BelnoRen.Shared.Shared.ExceptionStrings.CouldNotUnzipException, _0, _1))
		{
			WriteEvent(_0, _1);
		}
		private void WriteEvent(object _0, object _1)
		{
			// Event id 3238068244 (0xC1010014) is logged with one insertion string per argument.
			String[] args =  new string[] {  Shared.ExceptionStrings.SafeFormat("{0}", _0),  Shared.ExceptionStrings.SafeFormat("{0}", _1) };
			Shared.WriteEvent( Shared.EventLogName, Shared.EventSourceName, Shared.EventCategoryId, EventLogEntryType.Error, (long)3238068244, args, this);
		}

		public static void Assert(bool condition, object _0, object _1)
		{
			if (!condition)
				throw new CouldNotUnzipException(_0, _1);
		}

	}
	#endregion //CouldNotUnzipException

	#region FileCorruptException
	/// <summary>
	/// Parameterless message type with HResult 0xE1010015 and event id 3238068245.
	/// </summary>
	[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
	[global::System.Diagnostics.DebuggerStepThroughAttribute()]
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("CSharpTest.Net.Generators", "2.0")]
	[global::System.Serializable()]
	public sealed class FileCorruptException : global::BelnoRen.BelnoRenException
	{
		internal FileCorruptException(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context)
			: base(info, context) { }

		internal static global::System.Exception Create(int hResult, string message)
		{
			return new FileCorruptException(null, hResult, message);
		}
		FileCorruptException(global::System.Exception innerException, int hResult, string message)
			: base(message, innerException)
		{
			HResult = hResult;
			HelpLink = global::BelnoRen.Shared.Shared.ExceptionStrings.HelpLinkFormat(HResult, GetType().FullName);
		}
		
		public FileCorruptException()
			: this(null, unchecked((int)0xE1010015), global::BelnoRen.Shared.Shared.ExceptionStrings.FileCorruptException)
		{
			WriteEvent();
		}
		/// <summary>
		/// Keeps the inner exception as InnerException while the message stays the fixed
		/// FileCorruptException text.
		/// </summary>
		public FileCorruptException(global::System.Exception innerException)
			: this(innerException, unchecked((int)0xE1010015), global::BelnoRen.Shared.Shared.ExceptionStrings.FileCorruptException)
		{
			WriteEvent();
		}
		private void WriteEvent()
		{
			String[] args =  new string[] {  };
			Shared.WriteEvent( Shared.EventLogName, Shared.EventSourceName, Shared.EventCategoryId, EventLogEntryType.Error, (long)3238068245, args, this);
		}

		public static void Assert(bool condition)
		{
			if (!condition)
				throw new FileCorruptException();
		}

	}
	#endregion //FileCorruptException

	#region FileIsEmtpyException
	/// <summary>
	/// Parameterless message type with HResult 0xE1010016 and event id 3238068246; the type name is
	/// spelled FileIsEmtpy.
	/// </summary>
	[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
	[global::System.Diagnostics.DebuggerStepThroughAttribute()]
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("CSharpTest.Net.Generators", "2.0")]
	[global::System.Serializable()]
	public sealed class FileIsEmtpyException : global::BelnoRen.BelnoRenException
	{
		internal FileIsEmtpyException(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context)
			: base(info, context) { }

		internal static global::System.Exception Create(int hResult, string message)
		{
			return new FileIsEmtpyException(null, hResult, message);
		}
		FileIsEmtpyException(global::System.Exception innerException, int hResult, string message)
			: base(message, innerException)
		{
			HResult = hResult;
			HelpLink = global::BelnoRen.Shared.Shared.ExceptionStrings.HelpLinkFormat(HResult, GetType().FullName);
		}
		
		public FileIsEmtpyException()
			: this(null, unchecked((int)0xE1010016), global::BelnoRen.Shared.Shared.ExceptionStrings.FileIsEmtpyException)
		{
			WriteEvent();
		}
		public FileIsEmtpyException(global::System.Exception innerException)
			: this(innerException, unchecked((int)0xE1010016), global::BelnoRen.Shared.Shared.ExceptionStrings.FileIsEmtpyException)
		{
			WriteEvent();
		}
		private void WriteEvent()
		{
			String[] args =  new string[] {  };
			Shared.WriteEvent( Shared.EventLogName, Shared.EventSourceName, Shared.EventCategoryId, EventLogEntryType.Error, (long)3238068246, args, this);
		}

		/// <summary>
		/// Throws FileIsEmtpyException when condition is false, with no message arguments.
		/// </summary>
		public static void Assert(bool condition)
		{
			if (!condition)
				throw new FileIsEmtpyException();
		}

	}
	#endregion //FileIsEmtpyException

	#region InvalidPathException
	[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
	[global::System.Diagnostics.DebuggerStepThroughAttribute()]
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("CSharpTest.Net.Generators", "2.0")]
	[global::System.Serializable()]
	public sealed partial class InvalidPathException : global::BelnoRen.BelnoRenException
	{
		/// <summary>
		/// Deserialization path for InvalidPathException; it writes no event.
		/// </summary>
		internal InvalidPathException(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context)
			: base(info, context) { }

		internal static global::System.Exception Create(int hResult, string message)
		{
			return new InvalidPathException(null, hResult, message);
		}
		InvalidPathException(global::System.Exception innerException, int hResult, string message)
			: base(message, innerException)
		{
			HResult = hResult;
			HelpLink = global::BelnoRen.Shared.Shared.ExceptionStrings.HelpLinkFormat(HResult, GetType().FullName);
		}
		
		/// <summary>
		/// Single-argument form; forwards with a null inner exception.
		/// </summary>
		public InvalidPathException(object _0) : this(_0, null) { }
		/// <summary>
		/// HResult 0xE1010018; SafeFormat places _0 into the InvalidPathException template.
		/// </summary>
		public InvalidPathException(object _0, global::System.Exception innerException)
			: this(innerException, unchecked((int)0xE1010018), global::BelnoRen.Shared.Shared.ExceptionStrings.SafeFormat(global::BelnoRen.Shared.Shared.ExceptionStrings.InvalidPathException, _0))
		{
			WriteEvent(_0);
		}
		private void WriteEvent(object _0)
		{
			// One insertion string, holding _0 formatted with "{0}", goes to event id 3238068248
			// (0xC1010018).
			String[] args =  new string[] {  Shared.ExceptionStrings.SafeFormat("{0}", _0) };
			Shared.WriteEvent( Shared.EventLogName, Shared.EventSourceName, Shared.EventCategoryId, EventLogEntryType.Error, (long)3238068248, args, this);
		}

		/// <summary>
		/// Formats and logs _0 only when condition is false.
		/// </summary>
		public static void Assert(bool condition, object _0)
		{
			if (!condition)
				throw new InvalidPathException(_0);
		}

	}
	#endregion //InvalidPathException

	#region InvalidResumableFileException
	[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
	[global::System.Diagnostics.DebuggerStepThroughAttribute()]
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("CSharpTest.Net.Generators", "2.0")]
	[global::System.Serializable()]
	public sealed partial class InvalidResumableFileException : global::BelnoRen.BelnoRenException
	{
		internal InvalidResumableFileException(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context)
			: base(info, context) { }

		internal static global::System.Exception Create(int hResult, string message)
		{
			return new InvalidResumableFileException(null, hResult, message);
		}
		InvalidResumableFileException(global::System.Exception innerException, int hResult, string message)
			: base(message, innerException)
		{
			HResult = hResult;
			HelpLink = global::BelnoRen.Shared.Shared.ExceptionStrings.HelpLinkFormat(HResult, GetType().FullName);
		}
		
		public InvalidResumableFileException(object _0) : this(_0, null) { }
		/// <summary>
		/// HResult 0xE1010019; the single argument fills the InvalidResumableFileException
		/// template.
		/// </summary>
		public InvalidResumableFileException(object _0, global::System.Exception innerException)
			: this(innerException, unchecked((int)0xE1010019), global::BelnoRen.Shared.Shared.ExceptionStrings.SafeFormat(global::BelnoRen.Shared.Shared.ExceptionStrings.InvalidResumableFileException, _0))
		{
			WriteEvent(_0);
		}
		private void WriteEvent(object _0)
		{
			String[] args =  new string[] {  Shared.ExceptionStrings.SafeFormat("{0}", _0) };
			// Event id 3238068249 is 0xC1010019, which matches the HResult in its low 24 bits.
			Shared.WriteEvent( Shared.EventLogName, Shared.EventSourceName, Shared.EventCategoryId, EventLogEntryType.Error, (long)3238068249, args, this);
		}

		public static void Assert(bool condition, object _0)
		{
			if (!condition)
				throw new InvalidResumableFileException(_0);
		}

	}
	#endregion //InvalidResumableFileException

	#region ManifestDoesNotExistForResumableFileException
	[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
	[global::System.Diagnostics.DebuggerStepThroughAttribute()]
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("CSharpTest.Net.Generators", "2.0")]
	[global::System.Serializable()]
	public sealed partial class ManifestDoesNotExistForResumableFileException : global::BelnoRen.BelnoRenException
	{
		internal ManifestDoesNotExistForResumableFileException(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context)
			: base(info, context) { }

		internal static global::System.Exception Create(int hResult, string message)
		{
			return new ManifestDoesNotExistForResumableFileException(null, hResult, message);
		}
		ManifestDoesNotExistForResumableFileException(global::System.Exception innerException, int hResult, string message)
			: base(message, innerException)
		{
			HResult = hResult;
			HelpLink = global::BelnoRen.Shared.Shared.ExceptionStrings.HelpLinkFormat(HResult, GetType().FullName);
		}
		
		public ManifestDoesNotExistForResumableFileException(object _0) : this(_0, null) { }
		/// <summary>
		/// HResult 0xE101001A; the single argument fills the
		/// ManifestDoesNotExistForResumableFileException template.
		/// </summary>
		public ManifestDoesNotExistForResumableFileException(object _0, global::System.Exception innerException)
			: this(innerException, unchecked((int)0xE101001A), global::BelnoRen.Shared.Shared.ExceptionStrings.SafeFormat(global::BelnoRen.Shared.Shared.ExceptionStrings.ManifestDoesNotExistForResumableFileException, _0))
		{
			WriteEvent(_0);
		}
		private void WriteEvent(object _0)
		{
			String[] args =  new string[] {  Shared.ExceptionStrings.SafeFormat("{0}", _0) };
			// Event id 3238068250 is 0xC101001A, one insertion string.
			Shared.WriteEvent( Shared.EventLogName, Shared.EventSourceName, Shared.EventCategoryId, EventLogEntryType.Error, (long)3238068250, args, this);
		}

		/// <summary>
		/// Throws ManifestDoesNotExistForResumableFileException with _0 when condition is false.
		/// </summary>
		public static void Assert(bool condition, object _0)
		{
			if (!condition)
				throw new ManifestDoesNotExistForResumableFileException(_0);
		}

	}
	#endregion //ManifestDoesNotExistForResumableFileException
}
