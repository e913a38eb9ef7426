using System;
using System.Runtime.CompilerServices;
using System.Diagnostics;
using System.Runtime.Serialization;
using System.CodeDom.Compiler;

namespace BelnoRen.Client
{
	/// <summary>
	/// Exception of type 'InvalidSerializationPathException'
	/// </summary>
	/// <remarks>
	/// This code contract does provide a convenient method for throwing:
	///  excep: when (condition == false) ...
	/// </remarks>
	[Serializable, GeneratedCode("CSharpTest.Net.Generators", "2.0"), DebuggerStepThrough, DebuggerNonUserCode]
	public sealed class InvalidSerializationPathException : BelnoRenException
	{
		/// <summary>
		/// Deserialization constructor. It never calls WriteEvent, so an exception rebuilt from
		/// serialized data is not logged a second time.
		/// </summary>
		internal InvalidSerializationPathException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{}
		/// <summary>
		/// Creates the exception without calling WriteEvent, so nothing reaches the event log. The
		/// caller supplies both the HResult and the message, so neither has to match the codes used
		/// by the public constructors.
		/// </summary>
		internal static System.Exception Create(int hResult, string message)
		{
			// The inner exception is always null for exceptions built through Create.
			return new InvalidSerializationPathException(null, hResult, message);
		}

		/// <summary>
		/// All public constructors go through here. Unlike the public ones, this constructor does
		/// not log, so a caller that chains to it directly must call WriteEvent itself.
		/// </summary>
		InvalidSerializationPathException(Exception innerException, int hResult, string message)
			: base(message, innerException)
		{
			// HResult must be set before HelpLink, because HelpLinkFormat reads the HResult
			// already stored on this instance.
			HResult = hResult;
			// The help link is built from the HResult and the full type name, so renaming the
			// class or changing its code changes the link.
			HelpLink = Client.ExceptionStrings.HelpLinkFormat(HResult, GetType().FullName);
		}

		/// <summary>
		/// Constructs exception of type 'InvalidSerializationPathException'
		/// </summary>
		public InvalidSerializationPathException()
			: this(null, -519897069, Client.ExceptionStrings.InvalidSerializationPathException)
		{ WriteEvent(); }

		/// <summary>
		/// Constructs exception of type 'InvalidSerializationPathException'
		/// </summary>
		public InvalidSerializationPathException(Exception innerException)
			: this(innerException, -519897069, Client.ExceptionStrings.InvalidSerializationPathException)
		{ WriteEvent(); }

		void WriteEvent()
		{
			string[] args = new string[0];
			// Every public constructor logs one Error entry with an empty argument list. The event
			// id 3238199315 is unsigned and sits above int.MaxValue, so it is kept apart from the
			// negative HResult -519897069.
			Client.WriteEvent(Client.EventLogName, Client.EventSourceName, Client.EventCategoryId, EventLogEntryType.Error, 3238199315, args, this);
		}

		/// <summary>
		/// Throws an exception of type 'InvalidSerializationPathException' when the supplied condition is false.
		/// </summary>
		public static void Assert(bool condition)
		{
			// Only a false condition throws. When the condition is true, nothing is constructed
			// and nothing is logged.
			if (!condition)
				throw new InvalidSerializationPathException();
		}
	}

	/// <summary>
	/// Exception of type 'FatalStartupException'
	/// </summary>
	/// <remarks>
	/// This code contract does provide a convenient method for throwing:
	///  excep: when (condition == false) ...
	/// </remarks>
	[Serializable, GeneratedCode("CSharpTest.Net.Generators", "2.0"), DebuggerStepThrough, DebuggerNonUserCode]
	public sealed class FatalStartupException : BelnoRenException
	{
		internal FatalStartupException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{}
		internal static System.Exception Create(int hResult, string message)
		{
			return new FatalStartupException(null, hResult, message);
		}

		FatalStartupException(Exception innerException, int hResult, string message)
			: base(message, innerException)
		{
			HResult = hResult;
			// The link depends on the HResult assigned on the line above, so the two assignments
			// must stay in this order.
			HelpLink = Client.ExceptionStrings.HelpLinkFormat(HResult, GetType().FullName);
		}

		/// <summary>
		/// Constructs exception of type 'FatalStartupException'
		/// </summary>
		public FatalStartupException()
			: this(null, -519897068, Client.ExceptionStrings.FatalStartupException)
		{ WriteEvent(); }

		/// <summary>
		/// Constructs exception of type 'FatalStartupException'
		/// </summary>
		public FatalStartupException(Exception innerException)
			: this(innerException, -519897068, Client.ExceptionStrings.FatalStartupException)
		{ WriteEvent(); }

		void WriteEvent()
		{
			string[] args = new string[0];
			// This entry is for the constructors without a service name. It uses event id
			// 3238199316 and passes no arguments.
			Client.WriteEvent(Client.EventLogName, Client.EventSourceName, Client.EventCategoryId, EventLogEntryType.Error, 3238199316, args, this);
		}

		/// <summary>
		/// Throws an exception of type 'FatalStartupException' when the supplied condition is false.
		/// </summary>
		public static void Assert(bool condition)
		{
			if (!condition)
				throw new FatalStartupException();
		}

		public FatalStartupException(string svcName) : this(svcName, null) { }
		/// <summary>
		/// Constructs exception of type 'FatalStartupException'
		/// </summary>
		public FatalStartupException(string svcName, Exception innerException)
			: this(innerException, -519897068, Client.ExceptionStrings.SafeFormat(Client.ExceptionStrings.FatalStartupException_string_svcName_, svcName))
		{ WriteEvent(svcName); }

		/// <summary>
		/// This overload is picked by its argument list, so it cannot clash with the parameterless
		/// WriteEvent.
		/// </summary>
		void WriteEvent(string svcName)
		{
			// The service name is logged through SafeFormat with "{0}", so the event argument is a
			// formatted string and never the raw object.
			string[] args = new string[1] { Client.ExceptionStrings.SafeFormat("{0}", svcName) };
			// The svcName overload logs under its own id, 3238199317, so an event viewer can tell
			// it apart from the plain startup failure. Both overloads share HResult -519897068.
			Client.WriteEvent(Client.EventLogName, Client.EventSourceName, Client.EventCategoryId, EventLogEntryType.Error, 3238199317, args, this);
		}

		/// <summary>
		/// Throws an exception of type 'FatalStartupException' when the supplied condition is false.
		/// </summary>
		public static void Assert(bool condition, string svcName)
		{
			// This overload passes a null inner exception. The message includes the service name,
			// and the event carries it as well.
			if (!condition)
				throw new FatalStartupException(svcName, null);
		}
	}

	/// <summary>
	/// Exception of type 'InstallUtilException'
	/// </summary>
	/// <remarks>
	/// This code contract does provide a convenient method for throwing:
	///  excep: when (condition == false) ...
	/// </remarks>
	[Serializable, GeneratedCode("CSharpTest.Net.Generators", "2.0"), DebuggerStepThrough, DebuggerNonUserCode]
	public sealed class InstallUtilException : BelnoRenException
	{
		internal InstallUtilException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{}
		internal static System.Exception Create(int hResult, string message)
		{
			// Create has no errorCode or logDir, so the message passed in is used as it is, with
			// nothing filled in from the template.
			return new InstallUtilException(null, hResult, message);
		}

		InstallUtilException(Exception innerException, int hResult, string message)
			: base(message, innerException)
		{
			// HResult is set first, because HelpLinkFormat on the next line reads it.
			HResult = hResult;
			HelpLink = Client.ExceptionStrings.HelpLinkFormat(HResult, GetType().FullName);
		}

		public InstallUtilException(int errorCode, string logDir) : this(errorCode, logDir, null) { }
		/// <summary>
		/// Constructs exception of type 'InstallUtilException'
		/// </summary>
		public InstallUtilException(int errorCode, string logDir, Exception innerException)
			: this(innerException, -519897066, Client.ExceptionStrings.SafeFormat(Client.ExceptionStrings.InstallUtilException_int_errorCode__string_logDir_, errorCode, logDir))
		{ WriteEvent(errorCode, logDir); }

		void WriteEvent(int errorCode, string logDir)
		{
			// The error code is written in lower-case hex with no prefix, while the message
			// template gets the int unchanged. For example, errorCode 1603 is logged as "643".
			string[] args = new string[2] { Client.ExceptionStrings.SafeFormat("{0:x}", errorCode), Client.ExceptionStrings.SafeFormat("{0}", logDir) };
			// This is the only constructor, so every InstallUtilException built through a public
			// path logs event 3238199318 with two arguments in the order code, then directory.
			Client.WriteEvent(Client.EventLogName, Client.EventSourceName, Client.EventCategoryId, EventLogEntryType.Error, 3238199318, args, this);
		}

		/// <summary>
		/// Throws an exception of type 'InstallUtilException' when the supplied condition is false.
		/// </summary>
		public static void Assert(bool condition, int errorCode, string logDir)
		{
			// A false condition always throws with a null inner exception. The caller must supply
			// errorCode and logDir even when the check passes.
			if (!condition)
				throw new InstallUtilException(errorCode, logDir, null);
		}
	}

	/// <summary>
	/// Exception of type 'FileTransferException'
	/// </summary>
	/// <remarks>
	/// This code contract does provide a convenient method for throwing:
	///  excep: when (condition == false) ...
	/// </remarks>
	[Serializable, GeneratedCode("CSharpTest.Net.Generators", "2.0"), DebuggerStepThrough, DebuggerNonUserCode]
	public sealed class FileTransferException : BelnoRenException
	{
		internal FileTransferException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{}
		internal static System.Exception Create(int hResult, string message)
		{
			// This bypasses the FileTransferException format template and the event log entry.
			return new FileTransferException(null, hResult, message);
		}

		FileTransferException(Exception innerException, int hResult, string message)
			: base(message, innerException)
		{
			HResult = hResult;
			HelpLink = Client.ExceptionStrings.HelpLinkFormat(HResult, GetType().FullName);
		}

		public FileTransferException(object _0) : this(_0, null) { }
		/// <summary>
		/// Constructs exception of type 'FileTransferException'
		/// </summary>
		public FileTransferException(object _0, Exception innerException)
			: this(innerException, -519897065, Client.ExceptionStrings.SafeFormat(Client.ExceptionStrings.FileTransferException, _0))
		{ WriteEvent(_0); }

		void WriteEvent(object _0)
		{
			// The unnamed argument is fed both to the message template and, on its own, to the
			// event arguments. Each goes through SafeFormat separately.
			string[] args = new string[1] { Client.ExceptionStrings.SafeFormat("{0}", _0) };
			Client.WriteEvent(Client.EventLogName, Client.EventSourceName, Client.EventCategoryId, EventLogEntryType.Error, 3238199319, args, this);
		}

		/// <summary>
		/// Throws an exception of type 'FileTransferException' when the supplied condition is false.
		/// </summary>
		public static void Assert(bool condition, object _0)
		{
			// Only a false condition throws. _0 is forwarded without a null check, and it is left
			// to SafeFormat to handle a null value.
			if (!condition)
				throw new FileTransferException(_0, null);
		}
	}

	/// <summary>
	/// Exception of type 'InvalidVersionStringException'
	/// </summary>
	/// <remarks>
	/// This code contract does provide a convenient method for throwing:
	///  excep: when (condition == false) ...
	/// </remarks>
	[Serializable, GeneratedCode("CSharpTest.Net.Generators", "2.0"), DebuggerStepThrough, DebuggerNonUserCode]
	public sealed class InvalidVersionStringException : BelnoRenException
	{
		internal InvalidVersionStringException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{}
		internal static System.Exception Create(int hResult, string message)
		{
			// Create skips both formatting and logging.
			return new InvalidVersionStringException(null, hResult, message);
		}

		InvalidVersionStringException(Exception innerException, int hResult, string message)
			: base(message, innerException)
		{
			HResult = hResult;
			HelpLink = Client.ExceptionStrings.HelpLinkFormat(HResult, GetType().FullName);
		}

		public InvalidVersionStringException(object _0) : this(_0, null) { }
		/// <summary>
		/// Constructs exception of type 'InvalidVersionStringException'
		/// </summary>
		public InvalidVersionStringException(object _0, Exception innerException)
			: this(innerException, -519897064, Client.ExceptionStrings.SafeFormat(Client.ExceptionStrings.InvalidVersionStringException, _0))
		{ WriteEvent(_0); }

		void WriteEvent(object _0)
		{
			// The offending value appears in the event as a single "{0}" argument under event id
			// 3238199320.
			string[] args = new string[1] { Client.ExceptionStrings.SafeFormat("{0}", _0) };
			Client.WriteEvent(Client.EventLogName, Client.EventSourceName, Client.EventCategoryId, EventLogEntryType.Error, 3238199320, args, this);
		}

		/// <summary>
		/// Throws an exception of type 'InvalidVersionStringException' when the supplied condition is false.
		/// </summary>
		public static void Assert(bool condition, object _0)
		{
			// _0 is evaluated by the caller even when the condition is true, so any cost of
			// building it is paid on every call.
			if (!condition)
				throw new InvalidVersionStringException(_0, null);
		}
	}

	/// <summary>
	/// Exception of type 'CannotQueryDetailsException'
	/// </summary>
	/// <remarks>
	/// This code contract does provide a convenient method for throwing:
	///  excep: when (condition == false) ...
	/// </remarks>
	[Serializable, GeneratedCode("CSharpTest.Net.Generators", "2.0"), DebuggerStepThrough, DebuggerNonUserCode]
	public sealed class CannotQueryDetailsException : BelnoRenException
	{
		internal CannotQueryDetailsException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{}
		internal static System.Exception Create(int hResult, string message)
		{
			// Create skips logging. Only the two public constructors write event 3238199321.
			return new CannotQueryDetailsException(null, hResult, message);
		}

		CannotQueryDetailsException(Exception innerException, int hResult, string message)
			: base(message, innerException)
		{
			HResult = hResult;
			HelpLink = Client.ExceptionStrings.HelpLinkFormat(HResult, GetType().FullName);
		}

		/// <summary>
		/// Constructs exception of type 'CannotQueryDetailsException'
		/// </summary>
		public CannotQueryDetailsException()
			: this(null, -519897063, Client.ExceptionStrings.CannotQueryDetailsException)
		{ WriteEvent(); }

		/// <summary>
		/// Constructs exception of type 'CannotQueryDetailsException'
		/// </summary>
		public CannotQueryDetailsException(Exception innerException)
			: this(innerException, -519897063, Client.ExceptionStrings.CannotQueryDetailsException)
		{ WriteEvent(); }

		void WriteEvent()
		{
			string[] args = new string[0];
			// The no-argument event for both public constructors means that the presence or
			// absence of an inner exception is not told apart by id.
			Client.WriteEvent(Client.EventLogName, Client.EventSourceName, Client.EventCategoryId, EventLogEntryType.Error, 3238199321, args, this);
		}

		/// <summary>
		/// Throws an exception of type 'CannotQueryDetailsException' when the supplied condition is false.
		/// </summary>
		public static void Assert(bool condition)
		{
			if (!condition)
				throw new CannotQueryDetailsException();
		}
	}

	/// <summary>
	/// Exception of type 'CouldNotCreateMsgSetException'
	/// </summary>
	/// <remarks>
	/// This code contract does provide a convenient method for throwing:
	///  excep: when (condition == false) ...
	/// </remarks>
	[Serializable, GeneratedCode("CSharpTest.Net.Generators", "2.0"), DebuggerStepThrough, DebuggerNonUserCode]
	public sealed class CouldNotCreateMsgSetException : BelnoRenException
	{
		internal CouldNotCreateMsgSetException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{}
		internal static System.Exception Create(int hResult, string message)
		{
			// Create builds the exception without logging it.
			return new CouldNotCreateMsgSetException(null, hResult, message);
		}

		CouldNotCreateMsgSetException(Exception innerException, int hResult, string message)
			: base(message, innerException)
		{
			HResult = hResult;
			HelpLink = Client.ExceptionStrings.HelpLinkFormat(HResult, GetType().FullName);
		}

		/// <summary>
		/// Constructs exception of type 'CouldNotCreateMsgSetException'
		/// </summary>
		public CouldNotCreateMsgSetException()
			: this(null, -519897062, Client.ExceptionStrings.CouldNotCreateMsgSetException)
		{ WriteEvent(); }

		/// <summary>
		/// Constructs exception of type 'CouldNotCreateMsgSetException'
		/// </summary>
		public CouldNotCreateMsgSetException(Exception innerException)
			: this(innerException, -519897062, Client.ExceptionStrings.CouldNotCreateMsgSetException)
		{ WriteEvent(); }

		void WriteEvent()
		{
			string[] args = new string[0];
			// Event id 3238199322 is shared by both public constructors of this type.
			Client.WriteEvent(Client.EventLogName, Client.EventSourceName, Client.EventCategoryId, EventLogEntryType.Error, 3238199322, args, this);
		}

		/// <summary>
		/// Throws an exception of type 'CouldNotCreateMsgSetException' when the supplied condition is false.
		/// </summary>
		public static void Assert(bool condition)
		{
			if (!condition)
				throw new CouldNotCreateMsgSetException();
		}
	}

	/// <summary>
	/// Exception of type 'InvalidResponseException'
	/// </summary>
	/// <remarks>
	/// This code contract does provide a convenient method for throwing:
	///  excep: when (condition == false) ...
	/// </remarks>
	[Serializable, GeneratedCode("CSharpTest.Net.Generators", "2.0"), DebuggerStepThrough, DebuggerNonUserCode]
	public sealed class InvalidResponseException : BelnoRenException
	{
		internal InvalidResponseException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{}
		internal static System.Exception Create(int hResult, string message)
		{
			// Create builds the exception without logging it.
			return new InvalidResponseException(null, hResult, message);
		}

		InvalidResponseException(Exception innerException, int hResult, string message)
			: base(message, innerException)
		{
			HResult = hResult;
			HelpLink = Client.ExceptionStrings.HelpLinkFormat(HResult, GetType().FullName);
		}

		/// <summary>
		/// Constructs exception of type 'InvalidResponseException'
		/// </summary>
		public InvalidResponseException()
			: this(null, -519897060, Client.ExceptionStrings.InvalidResponseException)
		{ WriteEvent(); }

		/// <summary>
		/// Constructs exception of type 'InvalidResponseException'
		/// </summary>
		public InvalidResponseException(Exception innerException)
			: this(innerException, -519897060, Client.ExceptionStrings.InvalidResponseException)
		{ WriteEvent(); }

		void WriteEvent()
		{
			string[] args = new string[0];
			// HResult -519897060 and event id 3238199324 both skip one value compared with the
			// previous type. The numbering is not contiguous, so ids must not be computed from one
			// another.
			Client.WriteEvent(Client.EventLogName, Client.EventSourceName, Client.EventCategoryId, EventLogEntryType.Error, 3238199324, args, this);
		}

		/// <summary>
		/// Throws an exception of type 'InvalidResponseException' when the supplied condition is false.
		/// </summary>
		public static void Assert(bool condition)
		{
			if (!condition)
				throw new InvalidResponseException();
		}
	}

	/// <summary>
	/// Exception of type 'ResponseErrorException'
	/// </summary>
	/// <remarks>
	/// This code contract does provide a convenient method for throwing:
	///  excep: when (condition == false) ...
	/// </remarks>
	[Serializable, GeneratedCode("CSharpTest.Net.Generators", "2.0"), DebuggerStepThrough, DebuggerNonUserCode]
	public sealed class ResponseErrorException : BelnoRenException
	{
		internal ResponseErrorException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{}
		internal static System.Exception Create(int hResult, string message)
		{
			// Create builds the exception without logging it.
			return new ResponseErrorException(null, hResult, message);
		}

		ResponseErrorException(Exception innerException, int hResult, string message)
			: base(message, innerException)
		{
			HResult = hResult;
			HelpLink = Client.ExceptionStrings.HelpLinkFormat(HResult, GetType().FullName);
		}

		public ResponseErrorException(object _0) : this(_0, null) { }
		/// <summary>
		/// Constructs exception of type 'ResponseErrorException'
		/// </summary>
		public ResponseErrorException(object _0, Exception innerException)
			: this(innerException, -519897059, Client.ExceptionStrings.SafeFormat(Client.ExceptionStrings.ResponseErrorException, _0))
		{ WriteEvent(_0); }

		void WriteEvent(object _0)
		{
			// The response detail goes into the event as one formatted string.
			string[] args = new string[1] { Client.ExceptionStrings.SafeFormat("{0}", _0) };
			Client.WriteEvent(Client.EventLogName, Client.EventSourceName, Client.EventCategoryId, EventLogEntryType.Error, 3238199325, args, this);
		}

		/// <summary>
		/// Throws an exception of type 'ResponseErrorException' when the supplied condition is false.
		/// </summary>
		public static void Assert(bool condition, object _0)
		{
			// A false condition throws with a null inner exception, so the reply detail _0 is the
			// only context recorded.
			if (!condition)
				throw new ResponseErrorException(_0, null);
		}
	}

	/// <summary>
	/// Exception of type 'RetryQBConnectDatabaseException'
	/// </summary>
	/// <remarks>
	/// This code contract does provide a convenient method for throwing:
	///  excep: when (condition == false) ...
	/// </remarks>
	[Serializable, GeneratedCode("CSharpTest.Net.Generators", "2.0"), DebuggerStepThrough, DebuggerNonUserCode]
	public sealed class RetryQBConnectDatabaseException : BelnoRenException
	{
		internal RetryQBConnectDatabaseException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{}
		internal static System.Exception Create(int hResult, string message)
		{
			// Create builds the exception without logging it.
			return new RetryQBConnectDatabaseException(null, hResult, message);
		}

		RetryQBConnectDatabaseException(Exception innerException, int hResult, string message)
			: base(message, innerException)
		{
			HResult = hResult;
			HelpLink = Client.ExceptionStrings.HelpLinkFormat(HResult, GetType().FullName);
		}

		/// <summary>
		/// Constructs exception of type 'RetryQBConnectDatabaseException'
		/// </summary>
		public RetryQBConnectDatabaseException()
			: this(null, -519897058, Client.ExceptionStrings.RetryQBConnectDatabaseException)
		{ WriteEvent(); }

		/// <summary>
		/// Constructs exception of type 'RetryQBConnectDatabaseException'
		/// </summary>
		public RetryQBConnectDatabaseException(Exception innerException)
			: this(innerException, -519897058, Client.ExceptionStrings.RetryQBConnectDatabaseException)
		{ WriteEvent(); }

		void WriteEvent()
		{
			string[] args = new string[0];
			// Event id 3238199326 is written by both public constructors.
			Client.WriteEvent(Client.EventLogName, Client.EventSourceName, Client.EventCategoryId, EventLogEntryType.Error, 3238199326, args, this);
		}

		/// <summary>
		/// Throws an exception of type 'RetryQBConnectDatabaseException' when the supplied condition is false.
		/// </summary>
		public static void Assert(bool condition)
		{
			if (!condition)
				throw new RetryQBConnectDatabaseException();
		}
	}

	/// <summary>
	/// Exception of type 'UnableToRetrieveRolesException'
	/// </summary>
	/// <remarks>
	/// This code contract does provide a convenient method for throwing:
	///  excep: when (condition == false) ...
	/// </remarks>
	[Serializable, GeneratedCode("CSharpTest.Net.Generators", "2.0"), DebuggerStepThrough, DebuggerNonUserCode]
	public sealed class UnableToRetrieveRolesException : BelnoRenException
	{
		internal UnableToRetrieveRolesException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{}
		internal static System.Exception Create(int hResult, string message)
		{
			// Create builds the exception without logging it.
			return new UnableToRetrieveRolesException(null, hResult, message);
		}

		UnableToRetrieveRolesException(Exception innerException, int hResult, string message)
			: base(message, innerException)
		{
			HResult = hResult;
			HelpLink = Client.ExceptionStrings.HelpLinkFormat(HResult, GetType().FullName);
		}

		/// <summary>
		/// Constructs exception of type 'UnableToRetrieveRolesException'
		/// </summary>
		public UnableToRetrieveRolesException()
			: this(null, -519897057, Client.ExceptionStrings.UnableToRetrieveRolesException)
		{ WriteEvent(); }

		/// <summary>
		/// Constructs exception of type 'UnableToRetrieveRolesException'
		/// </summary>
		public UnableToRetrieveRolesException(Exception innerException)
			: this(innerException, -519897057, Client.ExceptionStrings.UnableToRetrieveRolesException)
		{ WriteEvent(); }

		void WriteEvent()
		{
			string[] args = new string[0];
			// Event id 3238199327 carries no arguments.
			Client.WriteEvent(Client.EventLogName, Client.EventSourceName, Client.EventCategoryId, EventLogEntryType.Error, 3238199327, args, this);
		}

		/// <summary>
		/// Throws an exception of type 'UnableToRetrieveRolesException' when the supplied condition is false.
		/// </summary>
		public static void Assert(bool condition)
		{
			if (!condition)
				throw new UnableToRetrieveRolesException();
		}
	}

	/// <summary>
	/// Exception of type 'UnknownSubscriptionTypeException'
	/// </summary>
	/// <remarks>
	/// This code contract does provide a convenient method for throwing:
	///  excep: when (condition == false) ...
	/// </remarks>
	[Serializable, GeneratedCode("CSharpTest.Net.Generators", "2.0"), DebuggerStepThrough, DebuggerNonUserCode]
	public sealed class UnknownSubscriptionTypeException : BelnoRenException
	{
		internal UnknownSubscriptionTypeException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{}
		internal static System.Exception Create(int hResult, string message)
		{
			// Create builds the exception without logging it.
			return new UnknownSubscriptionTypeException(null, hResult, message);
		}

		UnknownSubscriptionTypeException(Exception innerException, int hResult, string message)
			: base(message, innerException)
		{
			HResult = hResult;
			HelpLink = Client.ExceptionStrings.HelpLinkFormat(HResult, GetType().FullName);
		}

		/// <summary>
		/// Constructs exception of type 'UnknownSubscriptionTypeException'
		/// </summary>
		public UnknownSubscriptionTypeException()
			: this(null, -519897056, Client.ExceptionStrings.UnknownSubscriptionTypeException)
		{ WriteEvent(); }

		/// <summary>
		/// Constructs exception of type 'UnknownSubscriptionTypeException'
		/// </summary>
		public UnknownSubscriptionTypeException(Exception innerException)
			: this(innerException, -519897056, Client.ExceptionStrings.UnknownSubscriptionTypeException)
		{ WriteEvent(); }

		void WriteEvent()
		{
			string[] args = new string[0];
			// Event id 3238199328 carries no arguments. The unrecognized subscription value is not
			// recorded.
			Client.WriteEvent(Client.EventLogName, Client.EventSourceName, Client.EventCategoryId, EventLogEntryType.Error, 3238199328, args, this);
		}

		/// <summary>
		/// Throws an exception of type 'UnknownSubscriptionTypeException' when the supplied condition is false.
		/// </summary>
		public static void Assert(bool condition)
		{
			if (!condition)
				throw new UnknownSubscriptionTypeException();
		}
	}

	/// <summary>
	/// Exception of type 'UnknownTransactionException'
	/// </summary>
	/// <remarks>
	/// This code contract does provide a convenient method for throwing:
	///  excep: when (condition == false) ...
	/// </remarks>
	[Serializable, GeneratedCode("CSharpTest.Net.Generators", "2.0"), DebuggerStepThrough, DebuggerNonUserCode]
	public sealed class UnknownTransactionException : BelnoRenException
	{
		internal UnknownTransactionException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{}
		internal static System.Exception Create(int hResult, string message)
		{
			// Create builds the exception without logging it.
			return new UnknownTransactionException(null, hResult, message);
		}

		UnknownTransactionException(Exception innerException, int hResult, string message)
			: base(message, innerException)
		{
			HResult = hResult;
			HelpLink = Client.ExceptionStrings.HelpLinkFormat(HResult, GetType().FullName);
		}

		/// <summary>
		/// Constructs exception of type 'UnknownTransactionException'
		/// </summary>
		public UnknownTransactionException()
			: this(null, -519897055, Client.ExceptionStrings.UnknownTransactionException)
		{ WriteEvent(); }

		/// <summary>
		/// Constructs exception of type 'UnknownTransactionException'
		/// </summary>
		public UnknownTransactionException(Exception innerException)
			: this(innerException, -519897055, Client.ExceptionStrings.UnknownTransactionException)
		{ WriteEvent(); }

		void WriteEvent()
		{
			string[] args = new string[0];
			// Event id 3238199329 carries no arguments.
			Client.WriteEvent(Client.EventLogName, Client.EventSourceName, Client.EventCategoryId, EventLogEntryType.Error, 3238199329, args, this);
		}

		/// <summary>
		/// Throws an exception of type 'UnknownTransactionException' when the supplied condition is false.
		/// </summary>
		public static void Assert(bool condition)
		{
			if (!condition)
				throw new UnknownTransactionException();
		}
	}

	/// <summary>
	/// Exception of type 'QuickbooksSDKFailedException'
	/// </summary>
	/// <remarks>
	/// This code contract does provide a convenient method for throwing:
	///  excep: when (condition == false) ...
	/// </remarks>
	[Serializable, GeneratedCode("CSharpTest.Net.Generators", "2.0"), DebuggerStepThrough, DebuggerNonUserCode]
	public sealed class QuickbooksSDKFailedException : BelnoRenException
	{
		internal QuickbooksSDKFailedException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{}
		internal static System.Exception Create(int hResult, string message)
		{
			// Create builds the exception without logging it.
			return new QuickbooksSDKFailedException(null, hResult, message);
		}

		QuickbooksSDKFailedException(Exception innerException, int hResult, string message)
			: base(message, innerException)
		{
			HResult = hResult;
			HelpLink = Client.ExceptionStrings.HelpLinkFormat(HResult, GetType().FullName);
		}

		/// <summary>
		/// Constructs exception of type 'QuickbooksSDKFailedException'
		/// </summary>
		public QuickbooksSDKFailedException()
			: this(null, -519897054, Client.ExceptionStrings.QuickbooksSDKFailedException)
		{ WriteEvent(); }

		/// <summary>
		/// Constructs exception of type 'QuickbooksSDKFailedException'
		/// </summary>
		public QuickbooksSDKFailedException(Exception innerException)
			: this(innerException, -519897054, Client.ExceptionStrings.QuickbooksSDKFailedException)
		{ WriteEvent(); }

		void WriteEvent()
		{
			string[] args = new string[0];
			// Event id 3238199330 is shared by both public constructors. A wrapped SDK error
			// travels only as the inner exception and is not an event argument.
			Client.WriteEvent(Client.EventLogName, Client.EventSourceName, Client.EventCategoryId, EventLogEntryType.Error, 3238199330, args, this);
		}

		/// <summary>
		/// Throws an exception of type 'QuickbooksSDKFailedException' when the supplied condition is false.
		/// </summary>
		public static void Assert(bool condition)
		{
			if (!condition)
				throw new QuickbooksSDKFailedException();
		}
	}

	/// <summary>
	/// Exception of type 'ReadOnlyModeException'
	/// </summary>
	/// <remarks>
	/// This code contract does provide a convenient method for throwing:
	///  excep: when (condition == false) ...
	/// </remarks>
	[Serializable, GeneratedCode("CSharpTest.Net.Generators", "2.0"), DebuggerStepThrough, DebuggerNonUserCode]
	public sealed class ReadOnlyModeException : BelnoRenException
	{
		internal ReadOnlyModeException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{}
		internal static System.Exception Create(int hResult, string message)
		{
			// Create builds the exception without logging it.
			return new ReadOnlyModeException(null, hResult, message);
		}

		ReadOnlyModeException(Exception innerException, int hResult, string message)
			: base(message, innerException)
		{
			HResult = hResult;
			HelpLink = Client.ExceptionStrings.HelpLinkFormat(HResult, GetType().FullName);
		}

		/// <summary>
		/// Constructs exception of type 'ReadOnlyModeException'
		/// </summary>
		public ReadOnlyModeException()
			: this(null, -519897053, Client.ExceptionStrings.ReadOnlyModeException)
		{ WriteEvent(); }

		/// <summary>
		/// Constructs exception of type 'ReadOnlyModeException'
		/// </summary>
		public ReadOnlyModeException(Exception innerException)
			: this(innerException, -519897053, Client.ExceptionStrings.ReadOnlyModeException)
		{ WriteEvent(); }

		void WriteEvent()
		{
			string[] args = new string[0];
			// Event id 3238199331 carries no arguments.
			Client.WriteEvent(Client.EventLogName, Client.EventSourceName, Client.EventCategoryId, EventLogEntryType.Error, 3238199331, args, this);
		}

		/// <summary>
		/// Throws an exception of type 'ReadOnlyModeException' when the supplied condition is false.
		/// </summary>
		public static void Assert(bool condition)
		{
			// Only a false condition throws, and each throw writes one event log entry. Asserting
			// inside a loop can therefore flood the log.
			if (!condition)
				throw new ReadOnlyModeException();
		}
	}

	/// <summary>
	/// Exception of type 'ErrorDownloadingFileException'
	/// </summary>
	/// <remarks>
	/// This code contract does provide a convenient method for throwing:
	///  excep: when (condition == false) ...
	/// </remarks>
	[Serializable, GeneratedCode("CSharpTest.Net.Generators", "2.0"), DebuggerStepThrough, DebuggerNonUserCode]
	public sealed class ErrorDownloadingFileException : BelnoRenException
	{
		internal ErrorDownloadingFileException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{}
		internal static System.Exception Create(int hResult, string message)
		{
			// Create builds the exception without logging it.
			return new ErrorDownloadingFileException(null, hResult, message);
		}

		ErrorDownloadingFileException(Exception innerException, int hResult, string message)
			: base(message, innerException)
		{
			HResult = hResult;
			HelpLink = Client.ExceptionStrings.HelpLinkFormat(HResult, GetType().FullName);
		}

		/// <summary>
		/// Constructs exception of type 'ErrorDownloadingFileException'
		/// </summary>
		public ErrorDownloadingFileException()
			: this(null, -519897052, Client.ExceptionStrings.ErrorDownloadingFileException)
		{ WriteEvent(); }

		/// <summary>
		/// Constructs exception of type 'ErrorDownloadingFileException'
		/// </summary>
		public ErrorDownloadingFileException(Exception innerException)
			: this(innerException, -519897052, Client.ExceptionStrings.ErrorDownloadingFileException)
		{ WriteEvent(); }

		void WriteEvent()
		{
			string[] args = new string[0];
			// Event id 3238199332 carries no arguments. The file name is not recorded.
			Client.WriteEvent(Client.EventLogName, Client.EventSourceName, Client.EventCategoryId, EventLogEntryType.Error, 3238199332, args, this);
		}

		/// <summary>
		/// Throws an exception of type 'ErrorDownloadingFileException' when the supplied condition is false.
		/// </summary>
		public static void Assert(bool condition)
		{
			if (!condition)
				throw new ErrorDownloadingFileException();
		}
	}

	/// <summary>
	/// Exception of type 'ServerCommunicationErrorException'
	/// </summary>
	/// <remarks>
	/// This code contract does provide a convenient method for throwing:
	///  excep: when (condition == false) ...
	/// </remarks>
	[Serializable, GeneratedCode("CSharpTest.Net.Generators", "2.0"), DebuggerStepThrough, DebuggerNonUserCode]
	public sealed class ServerCommunicationErrorException : BelnoRenException
	{
		internal ServerCommunicationErrorException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{}
		internal static System.Exception Create(int hResult, string message)
		{
			// Create builds the exception without logging it.
			return new ServerCommunicationErrorException(null, hResult, message);
		}

		ServerCommunicationErrorException(Exception innerException, int hResult, string message)
			: base(message, innerException)
		{
			HResult = hResult;
			HelpLink = Client.ExceptionStrings.HelpLinkFormat(HResult, GetType().FullName);
		}

		/// <summary>
		/// Constructs exception of type 'ServerCommunicationErrorException'
		/// </summary>
		public ServerCommunicationErrorException()
			: this(null, -519897051, Client.ExceptionStrings.ServerCommunicationErrorException)
		{ WriteEvent(); }

		/// <summary>
		/// Constructs exception of type 'ServerCommunicationErrorException'
		/// </summary>
		public ServerCommunicationErrorException(Exception innerException)
			: this(innerException, -519897051, Client.ExceptionStrings.ServerCommunicationErrorException)
		{ WriteEvent(); }

		void WriteEvent()
		{
			string[] args = new string[0];
			// Event id 3238199333 carries no arguments.
			Client.WriteEvent(Client.EventLogName, Client.EventSourceName, Client.EventCategoryId, EventLogEntryType.Error, 3238199333, args, this);
		}

		/// <summary>
		/// Throws an exception of type 'ServerCommunicationErrorException' when the supplied condition is false.
		/// </summary>
		public static void Assert(bool condition)
		{
			if (!condition)
				throw new ServerCommunicationErrorException();
		}
	}

	/// <summary>
	/// Exception of type 'ServerErrorException'
	/// </summary>
	/// <remarks>
	/// This code contract does provide a convenient method for throwing:
	///  excep: when (condition == false) ...
	/// </remarks>
	[Serializable, GeneratedCode("CSharpTest.Net.Generators", "2.0"), DebuggerStepThrough, DebuggerNonUserCode]
	public sealed class ServerErrorException : BelnoRenException
	{
		internal ServerErrorException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{}
		internal static System.Exception Create(int hResult, string message)
		{
			// Create builds the exception without logging it.
			return new ServerErrorException(null, hResult, message);
		}

		ServerErrorException(Exception innerException, int hResult, string message)
			: base(message, innerException)
		{
			HResult = hResult;
			HelpLink = Client.ExceptionStrings.HelpLinkFormat(HResult, GetType().FullName);
		}

		public ServerErrorException(object _0) : this(_0, null) { }
		/// <summary>
		/// Constructs exception of type 'ServerErrorException'
		/// </summary>
		public ServerErrorException(object _0, Exception innerException)
			: this(innerException, -519897050, Client.ExceptionStrings.SafeFormat(Client.ExceptionStrings.ServerErrorException, _0))
		{ WriteEvent(_0); }

		void WriteEvent(object _0)
		{
			// The server detail is passed through SafeFormat as the single event argument.
			string[] args = new string[1] { Client.ExceptionStrings.SafeFormat("{0}", _0) };
			Client.WriteEvent(Client.EventLogName, Client.EventSourceName, Client.EventCategoryId, EventLogEntryType.Error, 3238199334, args, this);
		}

		/// <summary>
		/// Throws an exception of type 'ServerErrorException' when the supplied condition is false.
		/// </summary>
		public static void Assert(bool condition, object _0)
		{
			// A false condition throws with a null inner exception. The only public constructor
			// requires _0, so a server error is always raised with a detail value.
			if (!condition)
				throw new ServerErrorException(_0, null);
		}
	}
}
