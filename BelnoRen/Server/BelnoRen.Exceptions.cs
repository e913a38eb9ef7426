using System;
using System.Diagnostics;
namespace BelnoRen.Server
{
	/// <summary>
	/// The exception that is thrown when the current task or account does not qualify for a system license.
	/// 
	/// Applies to severity levels [Error].
	/// </summary>
	[global::System.CodeDom.Compiler.GeneratedCode("CSharpTest.Net.Generators", "2.0")]
	[global::System.Serializable, global::System.Diagnostics.DebuggerNonUserCode, global::System.Diagnostics.DebuggerStepThrough]
	public sealed class LicenseException : BelnoRenException
	{
		/// <summary>
		/// Rebuilds the exception from serialized data. It does not call WriteEvent, so
		/// deserializing never adds a second event log entry.
		/// </summary>
		internal LicenseException(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
		/// <summary>
		/// Rebuilds the exception from a code and message already known, for example one read back
		/// from the code. It skips WriteEvent, so no new event log entry is written, and the
		/// message is used as given instead of being looked up again.
		/// </summary>
		internal static global::System.Exception Create(int hResult, string message) { return new LicenseException(null, hResult, message); }
		private LicenseException(global::System.Exception innerException, int hResult, string message)
			: base(message, innerException)
		{
			// HResult must be set before HelpLink, because the link is built from HResult.
			HResult = hResult;
			// The link carries the code as eight hex digits. For example, -519962474 is formatted
			// as e1020096. The type name is passed but the format only has a {0} slot, so the name
			// is ignored.
			base.HelpLink = Server.ExceptionStrings.HelpLinkFormat(HResult, GetType().FullName);
		}

		/// <summary>
		/// The exception that is thrown when the current task or account does not qualify for a system license.
		/// 
		/// Applies to severity levels [Error].
		/// </summary>
		public LicenseException() : this(null, -519962474, Server.ExceptionStrings.LicenseException) { WriteEvent(); }
		/// <summary>
		/// The exception that is thrown when the current task or account does not qualify for a system license.
		/// 
		/// Applies to severity levels [Error].
		/// </summary>
		public LicenseException(global::System.Exception innerException) : this(innerException, -519962474, Server.ExceptionStrings.LicenseException) { WriteEvent(); }

		/// <summary>
		/// Runs from the public constructors only after the private constructor has set HResult and
		/// HelpLink, so the logged exception already carries both.
		/// </summary>
		private void WriteEvent()
		{
			string[] args = new string[] { };
			// Server.WriteEvent swallows every failure, so a logging problem never replaces the
			// exception being raised.
			Server.WriteEvent(Server.EventLogName, Server.EventSourceName, Server.EventCategoryId, EventLogEntryType.Error, 0xc1020096L, args, this);
		}

		/// <summary>
		/// Checks that the condition is true or throws this exception.
		/// </summary>
		/// <param name="condition"></param>
		public static void Assert(bool condition)
		{
			// The exception is only constructed, and so only logged, when the condition is false.
			if (!condition)
				throw new LicenseException();
		}
	}

	/// <summary>
	/// The exception that is thrown when an update would violate referential integrity.
	/// 
	/// Applies to severity levels [Error].
	/// </summary>
	[global::System.CodeDom.Compiler.GeneratedCode("CSharpTest.Net.Generators", "2.0")]
	[global::System.Serializable, global::System.Diagnostics.DebuggerNonUserCode, global::System.Diagnostics.DebuggerStepThrough]
	public sealed partial class UpdateConstraintViolationException : BelnoRenException
	{
		/// <summary>
		/// Deserialization path. It writes no event log entry.
		/// </summary>
		internal UpdateConstraintViolationException(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
		/// <summary>
		/// Used to rebuild from a code. It writes no event log entry and keeps the message
		/// unchanged.
		/// </summary>
		internal static global::System.Exception Create(int hResult, string message) { return new UpdateConstraintViolationException(null, hResult, message); }
		private UpdateConstraintViolationException(global::System.Exception innerException, int hResult, string message)
			: base(message, innerException)
		{
			// Set before HelpLink, which reads it.
			HResult = hResult;
			base.HelpLink = Server.ExceptionStrings.HelpLinkFormat(HResult, GetType().FullName);
		}

		public UpdateConstraintViolationException(object _0) : this(_0, null) { }
		/// <summary>
		/// The exception that is thrown when an update would violate referential integrity.
		/// 
		/// Applies to severity levels [Error].
		/// </summary>
		public UpdateConstraintViolationException(object _0, global::System.Exception innerException) : this(innerException, -519962473, Server.ExceptionStrings.SafeFormat(Server.ExceptionStrings.UpdateConstraintViolationException, _0)) { WriteEvent(_0); }

		private void WriteEvent(object _0)
		{
			// SafeFormat turns a null _0 into an empty string, so the event argument is never
			// null.
			string[] args = new string[] { Server.ExceptionStrings.SafeFormat("{0}", _0) };
			Server.WriteEvent(Server.EventLogName, Server.EventSourceName, Server.EventCategoryId, EventLogEntryType.Error, 0xc1020097L, args, this);
		}

		/// <summary>
		/// Checks that the condition is true or throws this exception.
		/// </summary>
		/// <param name="condition"></param>
		/// <param name="_0">Clarification of the error.</param>
		public static void Assert(bool condition, object _0)
		{
			// Only constructs, and so only logs, on a false condition.
			if (!condition)
				throw new UpdateConstraintViolationException(_0);
		}
	}

	/// <summary>
	/// The exception that is thrown when a required object property was not populated.
	/// 
	/// Applies to severity levels [Error].
	/// </summary>
	[global::System.CodeDom.Compiler.GeneratedCode("CSharpTest.Net.Generators", "2.0")]
	[global::System.Serializable, global::System.Diagnostics.DebuggerNonUserCode, global::System.Diagnostics.DebuggerStepThrough]
	public sealed partial class MissingIdException : BelnoRenException
	{
		/// <summary>
		/// Deserialization path. It writes no event log entry.
		/// </summary>
		internal MissingIdException(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
		/// <summary>
		/// Used to rebuild from a code. It writes no event log entry and keeps the message
		/// unchanged.
		/// </summary>
		internal static global::System.Exception Create(int hResult, string message) { return new MissingIdException(null, hResult, message); }
		private MissingIdException(global::System.Exception innerException, int hResult, string message)
			: base(message, innerException)
		{
			// Set before HelpLink, which reads it.
			HResult = hResult;
			base.HelpLink = Server.ExceptionStrings.HelpLinkFormat(HResult, GetType().FullName);
		}

		public MissingIdException(object _0) : this(_0, null) { }
		/// <summary>
		/// The exception that is thrown when a required object property was not populated.
		/// 
		/// Applies to severity levels [Error].
		/// </summary>
		public MissingIdException(object _0, global::System.Exception innerException) : this(innerException, -519962472, Server.ExceptionStrings.SafeFormat(Server.ExceptionStrings.MissingIdException, _0)) { WriteEvent(_0); }

		private void WriteEvent(object _0)
		{
			// A null _0 becomes an empty string here.
			string[] args = new string[] { Server.ExceptionStrings.SafeFormat("{0}", _0) };
			Server.WriteEvent(Server.EventLogName, Server.EventSourceName, Server.EventCategoryId, EventLogEntryType.Error, 0xc1020098L, args, this);
		}

		/// <summary>
		/// Checks that the condition is true or throws this exception.
		/// </summary>
		/// <param name="condition"></param>
		/// <param name="_0">Clarification of the error.</param>
		public static void Assert(bool condition, object _0)
		{
			// Only constructs, and so only logs, on a false condition.
			if (!condition)
				throw new MissingIdException(_0);
		}
	}

	/// <summary>
	/// The exception that is thrown when the current request has conflicting entities references.
	/// A single request that references a Account and a Session on different accounts would throw
	/// this exception.
	/// 
	/// Applies to severity levels [Error].
	/// </summary>
	[global::System.CodeDom.Compiler.GeneratedCode("CSharpTest.Net.Generators", "2.0")]
	[global::System.Serializable, global::System.Diagnostics.DebuggerNonUserCode, global::System.Diagnostics.DebuggerStepThrough]
	public sealed class ConflictingEntityReferencesException : BelnoRenException
	{
		/// <summary>
		/// Deserialization path. It writes no event log entry.
		/// </summary>
		internal ConflictingEntityReferencesException(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
		/// <summary>
		/// Used to rebuild from a code. It writes no event log entry and keeps the message
		/// unchanged.
		/// </summary>
		internal static global::System.Exception Create(int hResult, string message) { return new ConflictingEntityReferencesException(null, hResult, message); }
		private ConflictingEntityReferencesException(global::System.Exception innerException, int hResult, string message)
			: base(message, innerException)
		{
			// Set before HelpLink, which reads it.
			HResult = hResult;
			base.HelpLink = Server.ExceptionStrings.HelpLinkFormat(HResult, GetType().FullName);
		}

		/// <summary>
		/// The exception that is thrown when the current request has conflicting entities references.
		/// A single request that references a Account and a Session on different accounts would throw
		/// this exception.
		/// 
		/// Applies to severity levels [Error].
		/// </summary>
		public ConflictingEntityReferencesException() : this(null, -519962471, Server.ExceptionStrings.ConflictingEntityReferencesException) { WriteEvent(); }
		/// <summary>
		/// The exception that is thrown when the current request has conflicting entities references.
		/// A single request that references a Account and a Session on different accounts would throw
		/// this exception.
		/// 
		/// Applies to severity levels [Error].
		/// </summary>
		public ConflictingEntityReferencesException(global::System.Exception innerException) : this(innerException, -519962471, Server.ExceptionStrings.ConflictingEntityReferencesException) { WriteEvent(); }

		private void WriteEvent()
		{
			string[] args = new string[] { };
			// Nothing is logged as an argument. The event carries only its id and this exception.
			Server.WriteEvent(Server.EventLogName, Server.EventSourceName, Server.EventCategoryId, EventLogEntryType.Error, 0xc1020099L, args, this);
		}

		/// <summary>
		/// Checks that the condition is true or throws this exception.
		/// </summary>
		/// <param name="condition"></param>
		public static void Assert(bool condition)
		{
			// Only constructs, and so only logs, on a false condition.
			if (!condition)
				throw new ConflictingEntityReferencesException();
		}
	}
}
