using System;
using System.Diagnostics;
using System.Runtime.Serialization;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;

namespace BelnoRen.Server
{
	#region Server Exceptions
	/// <summary>
	/// Content format is not supported
	/// </summary>
	[Serializable]
	[GeneratedCode("CSharpTest.Net.Generators", "2.0"), DebuggerNonUserCode, DebuggerStepThrough] 
	public sealed class ContentEncodingNotSupportedException : BelnoRenException
	{ 
		internal ContentEncodingNotSupportedException(SerializationInfo info, StreamingContext context) : base(info, context) { }
		internal static Exception Create(int hResult, string message) { return new ContentEncodingNotSupportedException(null, hResult, message); }
		ContentEncodingNotSupportedException(Exception innerException, int hResult, string message) : base(message, innerException) { HResult = hResult; HelpLink = Server.ExceptionStrings.HelpLinkFormat(HResult, GetType().FullName); }
		public ContentEncodingNotSupportedException() : this(null, -519962605, Server.ExceptionStrings.ContentEncodingNotSupportedException) { WriteEvent(); }
		public ContentEncodingNotSupportedException(Exception innerException) : this(innerException, -519962605, Server.ExceptionStrings.ContentEncodingNotSupportedException) { WriteEvent(); }
		void WriteEvent() { string[] data = new string[0]; Server.WriteEvent(Server.EventLogName, Server.EventSourceName, Server.EventCategoryId, EventLogEntryType.Error, 0xC1020013, data, this); }

		public static void Assert(bool condition) { if (!condition) { throw new ContentEncodingNotSupportedException(); } }
	} // end of class ContentEncodingNotSupportedException

	/// <summary>
	/// Document was not found
	/// </summary>
	[Serializable]
	[GeneratedCode("CSharpTest.Net.Generators", "2.0"), DebuggerNonUserCode, DebuggerStepThrough] 
	public sealed class DocumentNotFoundException : BelnoRenException
	{ 
		internal DocumentNotFoundException(SerializationInfo info, StreamingContext context) : base(info, context) { }
		internal static Exception Create(int hResult, string message) { return new DocumentNotFoundException(null, hResult, message); }
		DocumentNotFoundException(Exception innerException, int hResult, string message) : base(message, innerException) { HResult = hResult; HelpLink = Server.ExceptionStrings.HelpLinkFormat(HResult, GetType().FullName); }
		public DocumentNotFoundException() : this(null, -519962604, Server.ExceptionStrings.DocumentNotFoundException) { WriteEvent(); }
		public DocumentNotFoundException(Exception innerException) : this(innerException, -519962604, Server.ExceptionStrings.DocumentNotFoundException) { WriteEvent(); }
		void WriteEvent() { string[] data = new string[0]; Server.WriteEvent(Server.EventLogName, Server.EventSourceName, Server.EventCategoryId, EventLogEntryType.Error, 0xC1020014, data, this); }

		public static void Assert(bool condition) { if (!condition) { throw new DocumentNotFoundException(); } }
	} // end of class DocumentNotFoundException

	/// <summary>
	/// The file you are trying to upload exceeds the max upload size
	/// </summary>
	[Serializable]
	[GeneratedCode("CSharpTest.Net.Generators", "2.0"), DebuggerNonUserCode, DebuggerStepThrough] 
	public sealed class FileExceedsMaxLimitException : BelnoRenException
	{ 
		internal FileExceedsMaxLimitException(SerializationInfo info, StreamingContext context) : base(info, context) { }
		internal static Exception Create(int hResult, string message) { return new FileExceedsMaxLimitException(null, hResult, message); }
		FileExceedsMaxLimitException(Exception innerException, int hResult, string message) : base(message, innerException) { HResult = hResult; HelpLink = Server.ExceptionStrings.HelpLinkFormat(HResult, GetType().FullName); }
		public FileExceedsMaxLimitException() : this(null, -519962603, Server.ExceptionStrings.FileExceedsMaxLimitException) { WriteEvent(); }
		public FileExceedsMaxLimitException(Exception innerException) : this(innerException, -519962603, Server.ExceptionStrings.FileExceedsMaxLimitException) { WriteEvent(); }
		void WriteEvent() { string[] data = new string[0]; Server.WriteEvent(Server.EventLogName, Server.EventSourceName, Server.EventCategoryId, EventLogEntryType.Error, 0xC1020015, data, this); }

		public static void Assert(bool condition) { if (!condition) { throw new FileExceedsMaxLimitException(); } }
	} // end of class FileExceedsMaxLimitException

	/// <summary>
	/// Document cannot be uploaded because of invalid content
	/// </summary>
	[Serializable]
	[GeneratedCode("CSharpTest.Net.Generators", "2.0"), DebuggerNonUserCode, DebuggerStepThrough] 
	public sealed class InvalidContentException : BelnoRenException
	{ 
		internal InvalidContentException(SerializationInfo info, StreamingContext context) : base(info, context) { }
		internal static Exception Create(int hResult, string message) { return new InvalidContentException(null, hResult, message); }
		InvalidContentException(Exception innerException, int hResult, string message) : base(message, innerException) { HResult = hResult; HelpLink = Server.ExceptionStrings.HelpLinkFormat(HResult, GetType().FullName); }
		public InvalidContentException() : this(null, -519962602, Server.ExceptionStrings.InvalidContentException) { WriteEvent(); }
		public InvalidContentException(Exception innerException) : this(innerException, -519962602, Server.ExceptionStrings.InvalidContentException) { WriteEvent(); }
		void WriteEvent() { string[] data = new string[0]; Server.WriteEvent(Server.EventLogName, Server.EventSourceName, Server.EventCategoryId, EventLogEntryType.Error, 0xC1020016, data, this); }

		public static void Assert(bool condition) { if (!condition) { throw new InvalidContentException(); } }
	} // end of class InvalidContentException

	/// <summary>
	/// Document was invalid
	/// </summary>
	[Serializable]
	[GeneratedCode("CSharpTest.Net.Generators", "2.0"), DebuggerNonUserCode, DebuggerStepThrough] 
	public sealed class InvalidDocumentException : BelnoRenException
	{ 
		internal InvalidDocumentException(SerializationInfo info, StreamingContext context) : base(info, context) { }
		internal static Exception Create(int hResult, string message) { return new InvalidDocumentException(null, hResult, message); }
		InvalidDocumentException(Exception innerException, int hResult, string message) : base(message, innerException) { HResult = hResult; HelpLink = Server.ExceptionStrings.HelpLinkFormat(HResult, GetType().FullName); }
		public InvalidDocumentException() : this(null, -519962601, Server.ExceptionStrings.InvalidDocumentException) { WriteEvent(); }
		public InvalidDocumentException(Exception innerException) : this(innerException, -519962601, Server.ExceptionStrings.InvalidDocumentException) { WriteEvent(); }
		void WriteEvent() { string[] data = new string[0]; Server.WriteEvent(Server.EventLogName, Server.EventSourceName, Server.EventCategoryId, EventLogEntryType.Error, 0xC1020017, data, this); }

		public static void Assert(bool condition) { if (!condition) { throw new InvalidDocumentException(); } }
	} // end of class InvalidDocumentException

	/// <summary>
	/// The Upload-Id provided is invalid
	/// </summary>
	[Serializable]
	[GeneratedCode("CSharpTest.Net.Generators", "2.0"), DebuggerNonUserCode, DebuggerStepThrough] 
	public sealed class InvalidUploadIdException : BelnoRenException
	{ 
		internal InvalidUploadIdException(SerializationInfo info, StreamingContext context) : base(info, context) { }
		internal static Exception Create(int hResult, string message) { return new InvalidUploadIdException(null, hResult, message); }
		InvalidUploadIdException(Exception innerException, int hResult, string message) : base(message, innerException) { HResult = hResult; HelpLink = Server.ExceptionStrings.HelpLinkFormat(HResult, GetType().FullName); }
		public InvalidUploadIdException() : this(null, -519962600, Server.ExceptionStrings.InvalidUploadIdException) { WriteEvent(); }
		public InvalidUploadIdException(Exception innerException) : this(innerException, -519962600, Server.ExceptionStrings.InvalidUploadIdException) { WriteEvent(); }
		void WriteEvent() { string[] data = new string[0]; Server.WriteEvent(Server.EventLogName, Server.EventSourceName, Server.EventCategoryId, EventLogEntryType.Error, 0xC1020018, data, this); }

		public static void Assert(bool condition) { if (!condition) { throw new InvalidUploadIdException(); } }
	} // end of class InvalidUploadIdException

	/// <summary>
	/// Server reply indicated an error while attempting to upload file.
	/// </summary>
	[Serializable]
	[GeneratedCode("CSharpTest.Net.Generators", "2.0"), DebuggerNonUserCode, DebuggerStepThrough] 
	public sealed partial class ServerReplyFailureException : BelnoRenException
	{ 
		internal ServerReplyFailureException(SerializationInfo info, StreamingContext context) : base(info, context) { }
		internal static Exception Create(int hResult, string message) { return new ServerReplyFailureException(null, hResult, message); }
		ServerReplyFailureException(Exception innerException, int hResult, string message) : base(message, innerException) { HResult = hResult; HelpLink = Server.ExceptionStrings.HelpLinkFormat(HResult, GetType().FullName); }
		public ServerReplyFailureException(object value) : this(value, null) { }
		public ServerReplyFailureException(object value, Exception innerException) : this(innerException, -519962599, Server.ExceptionStrings.SafeFormat(Server.ExceptionStrings.ServerReplyFailureException, value)) { WriteEvent(value); }
		void WriteEvent(object value) { string[] data = new string[1]; data[0] = Server.ExceptionStrings.SafeFormat("{0}", value); Server.WriteEvent(Server.EventLogName, Server.EventSourceName, Server.EventCategoryId, EventLogEntryType.Error, 0xC1020019, data, this); }

		public static void Assert(bool condition, object value) { if (!condition) { throw new ServerReplyFailureException(value); } }
	} // end of class ServerReplyFailureException

	/// <summary>
	/// Document could not be uploaded to Amazon because Amazon did not return any response
	/// </summary>
	[Serializable]
	[GeneratedCode("CSharpTest.Net.Generators", "2.0"), DebuggerNonUserCode, DebuggerStepThrough] 
	public sealed class UnableToCreateException : BelnoRenException
	{ 
		internal UnableToCreateException(SerializationInfo info, StreamingContext context) : base(info, context) { }
		internal static Exception Create(int hResult, string message) { return new UnableToCreateException(null, hResult, message); }
		UnableToCreateException(Exception innerException, int hResult, string message) : base(message, innerException) { HResult = hResult; HelpLink = Server.ExceptionStrings.HelpLinkFormat(HResult, GetType().FullName); }
		public UnableToCreateException() : this(null, -519962598, Server.ExceptionStrings.UnableToCreateException) { WriteEvent(); }
		public UnableToCreateException(Exception innerException) : this(innerException, -519962598, Server.ExceptionStrings.UnableToCreateException) { WriteEvent(); }
		void WriteEvent() { string[] data = new string[0]; Server.WriteEvent(Server.EventLogName, Server.EventSourceName, Server.EventCategoryId, EventLogEntryType.Error, 0xC102001A, data, this); }

		public static void Assert(bool condition) { if (!condition) { throw new UnableToCreateException(); } }
	} // end of class UnableToCreateException

	/// <summary>
	/// Web Upload Failed
	/// </summary>
	[Serializable]
	[GeneratedCode("CSharpTest.Net.Generators", "2.0"), DebuggerNonUserCode, DebuggerStepThrough] 
	public sealed partial class WebUploadFailedException : BelnoRenException
	{ 
		internal WebUploadFailedException(SerializationInfo info, StreamingContext context) : base(info, context) { }
		internal static Exception Create(int hResult, string message) { return new WebUploadFailedException(null, hResult, message); }
		WebUploadFailedException(Exception innerException, int hResult, string message) : base(message, innerException) { HResult = hResult; HelpLink = Server.ExceptionStrings.HelpLinkFormat(HResult, GetType().FullName); }
		public WebUploadFailedException(object value) : this(value, null) { }
		public WebUploadFailedException(object value, Exception innerException) : this(innerException, -519962597, Server.ExceptionStrings.SafeFormat(Server.ExceptionStrings.WebUploadFailedException, value)) { WriteEvent(value); }
		void WriteEvent(object value) { string[] data = new string[1]; data[0] = Server.ExceptionStrings.SafeFormat("{0}", value); Server.WriteEvent(Server.EventLogName, Server.EventSourceName, Server.EventCategoryId, EventLogEntryType.Error, 0xC102001B, data, this); }

		public static void Assert(bool condition, object value) { if (!condition) { throw new WebUploadFailedException(value); } }
	} // end of class WebUploadFailedException

	/// <summary>
	/// Server Login Failure - Invalid Password
	/// </summary>
	[Serializable]
	[GeneratedCode("CSharpTest.Net.Generators", "2.0"), DebuggerNonUserCode, DebuggerStepThrough] 
	public sealed class InvalidPassword : BelnoRenException
	{ 
		internal InvalidPassword(SerializationInfo info, StreamingContext context) : base(info, context) { }
		internal static Exception Create(int hResult, string message) { return new InvalidPassword(null, hResult, message); }
		InvalidPassword(Exception innerException, int hResult, string message) : base(message, innerException) { HResult = hResult; HelpLink = Server.ExceptionStrings.HelpLinkFormat(HResult, GetType().FullName); }
		public InvalidPassword() : this(null, -519962596, Server.ExceptionStrings.InvalidPassword) { WriteEvent(); }
		public InvalidPassword(Exception innerException) : this(innerException, -519962596, Server.ExceptionStrings.InvalidPassword) { WriteEvent(); }
		void WriteEvent() { string[] data = new string[0]; Server.WriteEvent(Server.EventLogName, Server.EventSourceName, Server.EventCategoryId, EventLogEntryType.Error, 0xC102001C, data, this); }

		public static void Assert(bool condition) { if (!condition) { throw new InvalidPassword(); } }
	} // end of class InvalidPassword

	/// <summary>
	/// Server Permissions Failure
	/// </summary>
	[Serializable]
	[GeneratedCode("CSharpTest.Net.Generators", "2.0"), DebuggerNonUserCode, DebuggerStepThrough] 
	public sealed class InvalidPermissionsException : BelnoRenException
	{ 
		internal InvalidPermissionsException(SerializationInfo info, StreamingContext context) : base(info, context) { }
		internal static Exception Create(int hResult, string message) { return new InvalidPermissionsException(null, hResult, message); }
		InvalidPermissionsException(Exception innerException, int hResult, string message) : base(message, innerException) { HResult = hResult; HelpLink = Server.ExceptionStrings.HelpLinkFormat(HResult, GetType().FullName); }
		public InvalidPermissionsException() : this(null, -519962595, Server.ExceptionStrings.InvalidPermissionsException) { WriteEvent(); }
		public InvalidPermissionsException(Exception innerException) : this(innerException, -519962595, Server.ExceptionStrings.InvalidPermissionsException) { WriteEvent(); }
		void WriteEvent() { string[] data = new string[0]; Server.WriteEvent(Server.EventLogName, Server.EventSourceName, Server.EventCategoryId, EventLogEntryType.Error, 0xC102001D, data, this); }

		public static void Assert(bool condition) { if (!condition) { throw new InvalidPermissionsException(); } }
	} // end of class InvalidPermissionsException

	/// <summary>
	/// Document request can no longer be completed because it has expired
	/// </summary>
	[Serializable]
	[GeneratedCode("CSharpTest.Net.Generators", "2.0"), DebuggerNonUserCode, DebuggerStepThrough] 
	public sealed class ItemIsExpiredException : BelnoRenException
	{ 
		internal ItemIsExpiredException(SerializationInfo info, StreamingContext context) : base(info, context) { }
		internal static Exception Create(int hResult, string message) { return new ItemIsExpiredException(null, hResult, message); }
		ItemIsExpiredException(Exception innerException, int hResult, string message) : base(message, innerException) { HResult = hResult; HelpLink = Server.ExceptionStrings.HelpLinkFormat(HResult, GetType().FullName); }
		public ItemIsExpiredException() : this(null, -519962594, Server.ExceptionStrings.ItemIsExpiredException) { WriteEvent(); }
		public ItemIsExpiredException(Exception innerException) : this(innerException, -519962594, Server.ExceptionStrings.ItemIsExpiredException) { WriteEvent(); }
		void WriteEvent() { string[] data = new string[0]; Server.WriteEvent(Server.EventLogName, Server.EventSourceName, Server.EventCategoryId, EventLogEntryType.Error, 0xC102001E, data, this); }

		public static void Assert(bool condition) { if (!condition) { throw new ItemIsExpiredException(); } }
	} // end of class ItemIsExpiredException

	/// <summary>
	/// User account is not active
	/// </summary>
	[Serializable]
	[GeneratedCode("CSharpTest.Net.Generators", "2.0"), DebuggerNonUserCode, DebuggerStepThrough] 
	public sealed class UserAccountActivated : BelnoRenException
	{ 
		internal UserAccountActivated(SerializationInfo info, StreamingContext context) : base(info, context) { }
		internal static Exception Create(int hResult, string message) { return new UserAccountActivated(null, hResult, message); }
		UserAccountActivated(Exception innerException, int hResult, string message) : base(message, innerException) { HResult = hResult; HelpLink = Server.ExceptionStrings.HelpLinkFormat(HResult, GetType().FullName); }
		public UserAccountActivated() : this(null, -519962593, Server.ExceptionStrings.UserAccountActivated) { WriteEvent(); }
		public UserAccountActivated(Exception innerException) : this(innerException, -519962593, Server.ExceptionStrings.UserAccountActivated) { WriteEvent(); }
		void WriteEvent() { string[] data = new string[0]; Server.WriteEvent(Server.EventLogName, Server.EventSourceName, Server.EventCategoryId, EventLogEntryType.Error, 0xC102001F, data, this); }

		public static void Assert(bool condition) { if (!condition) { throw new UserAccountActivated(); } }
	} // end of class UserAccountActivated

	/// <summary>
	/// User account is not active
	/// </summary>
	[Serializable]
	[GeneratedCode("CSharpTest.Net.Generators", "2.0"), DebuggerNonUserCode, DebuggerStepThrough] 
	public sealed class UserNotActive : BelnoRenException
	{ 
		internal UserNotActive(SerializationInfo info, StreamingContext context) : base(info, context) { }
		internal static Exception Create(int hResult, string message) { return new UserNotActive(null, hResult, message); }
		UserNotActive(Exception innerException, int hResult, string message) : base(message, innerException) { HResult = hResult; HelpLink = Server.ExceptionStrings.HelpLinkFormat(HResult, GetType().FullName); }
		public UserNotActive() : this(null, -519962592, Server.ExceptionStrings.UserNotActive) { WriteEvent(); }
		public UserNotActive(Exception innerException) : this(innerException, -519962592, Server.ExceptionStrings.UserNotActive) { WriteEvent(); }
		void WriteEvent() { string[] data = new string[0]; Server.WriteEvent(Server.EventLogName, Server.EventSourceName, Server.EventCategoryId, EventLogEntryType.Error, 0xC1020020, data, this); }

		public static void Assert(bool condition) { if (!condition) { throw new UserNotActive(); } }
	} // end of class UserNotActive

	/// <summary>
	/// User account is not active - but there may be documents in the drop box that are ready
	/// </summary>
	[Serializable]
	[GeneratedCode("CSharpTest.Net.Generators", "2.0"), DebuggerNonUserCode, DebuggerStepThrough] 
	public sealed class UserNotActiveAndExpired : BelnoRenException
	{ 
		internal UserNotActiveAndExpired(SerializationInfo info, StreamingContext context) : base(info, context) { }
		internal static Exception Create(int hResult, string message) { return new UserNotActiveAndExpired(null, hResult, message); }
		UserNotActiveAndExpired(Exception innerException, int hResult, string message) : base(message, innerException) { HResult = hResult; HelpLink = Server.ExceptionStrings.HelpLinkFormat(HResult, GetType().FullName); }
		public UserNotActiveAndExpired() : this(null, -519962591, Server.ExceptionStrings.UserNotActiveAndExpired) { WriteEvent(); }
		public UserNotActiveAndExpired(Exception innerException) : this(innerException, -519962591, Server.ExceptionStrings.UserNotActiveAndExpired) { WriteEvent(); }
		void WriteEvent() { string[] data = new string[0]; Server.WriteEvent(Server.EventLogName, Server.EventSourceName, Server.EventCategoryId, EventLogEntryType.Error, 0xC1020021, data, this); }

		public static void Assert(bool condition) { if (!condition) { throw new UserNotActiveAndExpired(); } }
	} // end of class UserNotActiveAndExpired

	/// <summary>
	/// Failed to store the document on the server
	/// </summary>
	[Serializable]
	[GeneratedCode("CSharpTest.Net.Generators", "2.0"), DebuggerNonUserCode, DebuggerStepThrough] 
	public sealed partial class FailedToStoreDocumentException : BelnoRenException
	{ 
		internal FailedToStoreDocumentException(SerializationInfo info, StreamingContext context) : base(info, context) { }
		internal static Exception Create(int hResult, string message) { return new FailedToStoreDocumentException(null, hResult, message); }
		FailedToStoreDocumentException(Exception innerException, int hResult, string message) : base(message, innerException) { HResult = hResult; HelpLink = Server.ExceptionStrings.HelpLinkFormat(HResult, GetType().FullName); }
		public FailedToStoreDocumentException(object value1, object value2) : this(value1, value2, null) { }
		public FailedToStoreDocumentException(object value1, object value2, Exception innerException) : this(innerException, -519962590, Server.ExceptionStrings.SafeFormat(Server.ExceptionStrings.FailedToStoreDocumentException, value1, value2)) { WriteEvent(value1, value2); }
		void WriteEvent(object value1, object value2) { string[] data = new string[2]; data[0] = Server.ExceptionStrings.SafeFormat("{0}", value1); data[1] = Server.ExceptionStrings.SafeFormat("{0}", value2); Server.WriteEvent(Server.EventLogName, Server.EventSourceName, Server.EventCategoryId, EventLogEntryType.Error, 0xC1020022, data, this); }

		public static void Assert(bool condition, object value1, object value2) { if (!condition) { throw new FailedToStoreDocumentException(value1, value2); } }
	} // end of class FailedToStoreDocumentException

	/// <summary>
	/// Relative URIs are not supported
	/// </summary>
	[Serializable]
	[GeneratedCode("CSharpTest.Net.Generators", "2.0"), DebuggerNonUserCode, DebuggerStepThrough] 
	public sealed partial class RelativeURINotSupportedException : BelnoRenException
	{ 
		internal RelativeURINotSupportedException(SerializationInfo info, StreamingContext context) : base(info, context) { }
		internal static Exception Create(int hResult, string message) { return new RelativeURINotSupportedException(null, hResult, message); }
		RelativeURINotSupportedException(Exception innerException, int hResult, string message) : base(message, innerException) { HResult = hResult; HelpLink = Server.ExceptionStrings.HelpLinkFormat(HResult, GetType().FullName); }
		public RelativeURINotSupportedException(object value) : this(value, null) { }
		public RelativeURINotSupportedException(object value, Exception innerException) : this(innerException, -519962589, Server.ExceptionStrings.SafeFormat(Server.ExceptionStrings.RelativeURINotSupportedException, value)) { WriteEvent(value); }
		void WriteEvent(object value) { string[] data = new string[1]; data[0] = Server.ExceptionStrings.SafeFormat("{0}", value); Server.WriteEvent(Server.EventLogName, Server.EventSourceName, Server.EventCategoryId, EventLogEntryType.Error, 0xC1020023, data, this); }

		public static void Assert(bool condition, object value) { if (!condition) { throw new RelativeURINotSupportedException(value); } }
	} // end of class RelativeURINotSupportedException

	/// <summary>
	/// Server does not exist
	/// </summary>
	[Serializable]
	[GeneratedCode("CSharpTest.Net.Generators", "2.0"), DebuggerNonUserCode, DebuggerStepThrough] 
	public sealed partial class ServerDoesNotExistException : BelnoRenException
	{ 
		internal ServerDoesNotExistException(SerializationInfo info, StreamingContext context) : base(info, context) { }
		internal static Exception Create(int hResult, string message) { return new ServerDoesNotExistException(null, hResult, message); }
		ServerDoesNotExistException(Exception innerException, int hResult, string message) : base(message, innerException) { HResult = hResult; HelpLink = Server.ExceptionStrings.HelpLinkFormat(HResult, GetType().FullName); }
		public ServerDoesNotExistException(object value) : this(value, null) { }
		public ServerDoesNotExistException(object value, Exception innerException) : this(innerException, -519962588, Server.ExceptionStrings.SafeFormat(Server.ExceptionStrings.ServerDoesNotExistException, value)) { WriteEvent(value); }
		void WriteEvent(object value) { string[] data = new string[1]; data[0] = Server.ExceptionStrings.SafeFormat("{0}", value); Server.WriteEvent(Server.EventLogName, Server.EventSourceName, Server.EventCategoryId, EventLogEntryType.Error, 0xC1020024, data, this); }

		public static void Assert(bool condition, object value) { if (!condition) { throw new ServerDoesNotExistException(value); } }
	} // end of class ServerDoesNotExistException

	/// <summary>
	/// Internal error: Unknown operation request
	/// </summary>
	[Serializable]
	[GeneratedCode("CSharpTest.Net.Generators", "2.0"), DebuggerNonUserCode, DebuggerStepThrough] 
	public sealed partial class UnknownOperationException : BelnoRenException
	{ 
		internal UnknownOperationException(SerializationInfo info, StreamingContext context) : base(info, context) { }
		internal static Exception Create(int hResult, string message) { return new UnknownOperationException(null, hResult, message); }
		UnknownOperationException(Exception innerException, int hResult, string message) : base(message, innerException) { HResult = hResult; HelpLink = Server.ExceptionStrings.HelpLinkFormat(HResult, GetType().FullName); }
		public UnknownOperationException(object value) : this(value, null) { }
		public UnknownOperationException(object value, Exception innerException) : this(innerException, -519962587, Server.ExceptionStrings.SafeFormat(Server.ExceptionStrings.UnknownOperationException, value)) { WriteEvent(value); }
		void WriteEvent(object value) { string[] data = new string[1]; data[0] = Server.ExceptionStrings.SafeFormat("{0}", value); Server.WriteEvent(Server.EventLogName, Server.EventSourceName, Server.EventCategoryId, EventLogEntryType.Error, 0xC1020025, data, this); }

		public static void Assert(bool condition, object value) { if (!condition) { throw new UnknownOperationException(value); } }
	} // end of class UnknownOperationException
	#endregion Server Exceptions
}
