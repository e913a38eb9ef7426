#pragma warning disable 1591

using System;
using System.Diagnostics;
using System.Configuration.Install;
using System.Security.Principal;
using BelnoRen.Messages;

namespace BelnoRen
{
	[Serializable]
	[DebuggerStepThrough]
	[System.CodeDom.Compiler.GeneratedCode("CSharpTest.Net.Generators", "2.0")]
	[DebuggerNonUserCode]
	public sealed class InvalidPublicKeyException : BelnoRenException
	{
		internal InvalidPublicKeyException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
			: base(info, context) { }

		internal static System.Exception Create(int hResult, string message)
		{
			return new InvalidPublicKeyException(null, hResult, message);
		}

		private InvalidPublicKeyException(System.Exception innerException, int hResult, string message)
			: base(message, innerException)
		{
			this.HResult = hResult;
			base.HelpLink = General.ExceptionStrings.HelpLinkFormat(this.HResult, this.GetType().FullName);
		}

		public InvalidPublicKeyException()
			: this(null, -520093657, General.ExceptionStrings.InvalidPublicKeyException)
		{
			WriteEvent();
		}

		public InvalidPublicKeyException(System.Exception innerException)
			: this(innerException, -520093657, General.ExceptionStrings.InvalidPublicKeyException)
		{
			WriteEvent();
		}

		private void WriteEvent()
		{
			string[] args = new string[0];
			General.WriteEvent(General.EventLogName, General.EventSourceName, General.EventCategoryId, EventLogEntryType.Error, 0xc1000027L, args, this);
		}

		public static void Assert(bool condition)
		{
			if (!condition)
				throw new InvalidPublicKeyException();
		}
	}

	[Serializable]
	[DebuggerStepThrough]
	[System.CodeDom.Compiler.GeneratedCode("CSharpTest.Net.Generators", "2.0")]
	[DebuggerNonUserCode]
	public sealed class InvalidRangeErrorException : BelnoRenException
	{
		internal InvalidRangeErrorException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
			: base(info, context) { }

		internal static System.Exception Create(int hResult, string message)
		{
			return new InvalidRangeErrorException(null, hResult, message);
		}

		private InvalidRangeErrorException(System.Exception innerException, int hResult, string message)
			: base(message, innerException)
		{
			this.HResult = hResult;
			base.HelpLink = General.ExceptionStrings.HelpLinkFormat(this.HResult, this.GetType().FullName);
		}

		public InvalidRangeErrorException()
			: this(null, -520093656, General.ExceptionStrings.InvalidRangeErrorException)
		{
			WriteEvent();
		}

		public InvalidRangeErrorException(System.Exception innerException)
			: this(innerException, -520093656, General.ExceptionStrings.InvalidRangeErrorException)
		{
			WriteEvent();
		}

		private void WriteEvent()
		{
			string[] args = new string[0];
			General.WriteEvent(General.EventLogName, General.EventSourceName, General.EventCategoryId, EventLogEntryType.Error, 0xc1000028L, args, this);
		}

		public static void Assert(bool condition)
		{
			if (!condition)
				throw new InvalidRangeErrorException();
		}
	}

	[Serializable]
	[DebuggerStepThrough]
	[System.CodeDom.Compiler.GeneratedCode("CSharpTest.Net.Generators", "2.0")]
	[DebuggerNonUserCode]
	public sealed class LicensingException : BelnoRenException
	{
		internal LicensingException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
			: base(info, context) { }

		internal static System.Exception Create(int hResult, string message)
		{
			return new LicensingException(null, hResult, message);
		}

		private LicensingException(System.Exception innerException, int hResult, string message)
			: base(message, innerException)
		{
			this.HResult = hResult;
			base.HelpLink = General.ExceptionStrings.HelpLinkFormat(this.HResult, this.GetType().FullName);
		}

		public LicensingException()
			: this(null, -520093655, General.ExceptionStrings.LicensingException)
		{
			WriteEvent();
		}

		public LicensingException(System.Exception innerException)
			: this(innerException, -520093655, General.ExceptionStrings.LicensingException)
		{
			WriteEvent();
		}

		private void WriteEvent()
		{
			string[] args = new string[0];
			General.WriteEvent(General.EventLogName, General.EventSourceName, General.EventCategoryId, EventLogEntryType.Error, 0xc1000029L, args, this);
		}

		public static void Assert(bool condition)
		{
			if (!condition)
				throw new LicensingException();
		}
	}

	[Serializable]
	[DebuggerStepThrough]
	[System.CodeDom.Compiler.GeneratedCode("CSharpTest.Net.Generators", "2.0")]
	[DebuggerNonUserCode]
	public sealed partial class FileExceedsMaxSizeException : BelnoRenException
	{
		internal FileExceedsMaxSizeException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
			: base(info, context) { }

		internal static System.Exception Create(int hResult, string message)
		{
			return new FileExceedsMaxSizeException(null, hResult, message);
		}

		private FileExceedsMaxSizeException(System.Exception innerException, int hResult, string message)
			: base(message, innerException)
		{
			this.HResult = hResult;
			base.HelpLink = General.ExceptionStrings.HelpLinkFormat(this.HResult, this.GetType().FullName);
		}

		public FileExceedsMaxSizeException(object _0) : this(_0, null) { }
		public FileExceedsMaxSizeException(object _0, System.Exception innerException)
			: this(innerException, -520093654, General.ExceptionStrings.SafeFormat(General.ExceptionStrings.FileExceedsMaxSizeException, new object[] { _0 }))
		{
			WriteEvent(_0);
		}

		private void WriteEvent(object _0)
		{
			string[] args = new string[] { General.ExceptionStrings.SafeFormat("{0}", new object[] { _0 }) };
			General.WriteEvent(General.EventLogName, General.EventSourceName, General.EventCategoryId, EventLogEntryType.Error, 0xc100002aL, args, this);
		}

		public static void Assert(bool condition, object _0)
		{
			if (!condition)
				throw new FileExceedsMaxSizeException(_0);
		}
	}

	[Serializable]
	[DebuggerStepThrough]
	[System.CodeDom.Compiler.GeneratedCode("CSharpTest.Net.Generators", "2.0")]
	[DebuggerNonUserCode]
	public sealed partial class UserCannotBeInvitedWhenNotActiveException : BelnoRenException
	{
		internal UserCannotBeInvitedWhenNotActiveException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
			: base(info, context) { }

		internal static System.Exception Create(int hResult, string message)
		{
			return new UserCannotBeInvitedWhenNotActiveException(null, hResult, message);
		}

		private UserCannotBeInvitedWhenNotActiveException(System.Exception innerException, int hResult, string message)
			: base(message, innerException)
		{
			this.HResult = hResult;
			base.HelpLink = General.ExceptionStrings.HelpLinkFormat(this.HResult, this.GetType().FullName);
		}

		public UserCannotBeInvitedWhenNotActiveException(object _0) : this(_0, null) { }
		public UserCannotBeInvitedWhenNotActiveException(object _0, System.Exception innerException)
			: this(innerException, -520093653, General.ExceptionStrings.SafeFormat(General.ExceptionStrings.UserCannotBeInvitedWhenNotActiveException, new object[] { _0 }))
		{
			WriteEvent(_0);
		}

		private void WriteEvent(object _0)
		{
			string[] args = new string[] { General.ExceptionStrings.SafeFormat("{0}", new object[] { _0 }) };
			General.WriteEvent(General.EventLogName, General.EventSourceName, General.EventCategoryId, EventLogEntryType.Error, 0xc100002bL, args, this);
		}

		public static void Assert(bool condition, object _0)
		{
			if (!condition)
				throw new UserCannotBeInvitedWhenNotActiveException(_0);
		}
	}

	[Serializable]
	[DebuggerStepThrough]
	[System.CodeDom.Compiler.GeneratedCode("CSharpTest.Net.Generators", "2.0")]
	[DebuggerNonUserCode]
	public sealed partial class UserCannotInviteWhenNotActiveException : BelnoRenException
	{
		internal UserCannotInviteWhenNotActiveException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
			: base(info, context) { }

		internal static System.Exception Create(int hResult, string message)
		{
			return new UserCannotInviteWhenNotActiveException(null, hResult, message);
		}

		private UserCannotInviteWhenNotActiveException(System.Exception innerException, int hResult, string message)
			: base(message, innerException)
		{
			this.HResult = hResult;
			base.HelpLink = General.ExceptionStrings.HelpLinkFormat(this.HResult, this.GetType().FullName);
		}

		public UserCannotInviteWhenNotActiveException(object _0) : this(_0, null) { }
		public UserCannotInviteWhenNotActiveException(object _0, System.Exception innerException)
			: this(innerException, -520093652, General.ExceptionStrings.SafeFormat(General.ExceptionStrings.UserCannotInviteWhenNotActiveException, new object[] { _0 }))
		{
			WriteEvent(_0);
		}

		private void WriteEvent(object _0)
		{
			string[] args = new string[] { General.ExceptionStrings.SafeFormat("{0}", new object[] { _0 }) };
			General.WriteEvent(General.EventLogName, General.EventSourceName, General.EventCategoryId, EventLogEntryType.Error, 0xc100002cL, args, this);
		}

		public static void Assert(bool condition, object _0)
		{
			if (!condition)
				throw new UserCannotInviteWhenNotActiveException(_0);
		}
	}

	[Serializable]
	[DebuggerStepThrough]
	[System.CodeDom.Compiler.GeneratedCode("CSharpTest.Net.Generators", "2.0")]
	[DebuggerNonUserCode]
	public sealed partial class TrialEndedException : BelnoRenException
	{
		internal TrialEndedException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
			: base(info, context) { }

		internal static System.Exception Create(int hResult, string message)
		{
			return new TrialEndedException(null, hResult, message);
		}

		private TrialEndedException(System.Exception innerException, int hResult, string message)
			: base(message, innerException)
		{
			this.HResult = hResult;
			base.HelpLink = General.ExceptionStrings.HelpLinkFormat(this.HResult, this.GetType().FullName);
		}

		public TrialEndedException(object _0) : this(_0, null) { }
		public TrialEndedException(object _0, System.Exception innerException)
			: this(innerException, -520093651, General.ExceptionStrings.SafeFormat(General.ExceptionStrings.TrialEndedException, new object[] { _0 }))
		{
			WriteEvent(_0);
		}

		private void WriteEvent(object _0)
		{
			string[] args = new string[] { General.ExceptionStrings.SafeFormat("{0}", new object[] { _0 }) };
			General.WriteEvent(General.EventLogName, General.EventSourceName, General.EventCategoryId, EventLogEntryType.Error, 0xc100002dL, args, this);
		}

		public static void Assert(bool condition, object _0)
		{
			if (!condition)
				throw new TrialEndedException(_0);
		}

		public string OrganizationalUnitId
		{
			get { return this.Data["OrganizationalUnitId"] as string; }
			set { this.Data["OrganizationalUnitId"] = value; }
		}
	}

	[Serializable]
	[DebuggerStepThrough]
	[System.CodeDom.Compiler.GeneratedCode("CSharpTest.Net.Generators", "2.0")]
	[DebuggerNonUserCode]
	public sealed class VaultClosedException : BelnoRenException
	{
		internal VaultClosedException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
			: base(info, context) { }

		internal static System.Exception Create(int hResult, string message)
		{
			return new VaultClosedException(null, hResult, message);
		}

		private VaultClosedException(System.Exception innerException, int hResult, string message)
			: base(message, innerException)
		{
			this.HResult = hResult;
			base.HelpLink = General.ExceptionStrings.HelpLinkFormat(this.HResult, this.GetType().FullName);
		}

		public VaultClosedException()
			: this(null, -520093649, General.ExceptionStrings.VaultClosedException)
		{
			WriteEvent();
		}

		public VaultClosedException(System.Exception innerException)
			: this(innerException, -520093649, General.ExceptionStrings.VaultClosedException)
		{
			WriteEvent();
		}

		private void WriteEvent()
		{
			string[] args = new string[0];
			General.WriteEvent(General.EventLogName, General.EventSourceName, General.EventCategoryId, EventLogEntryType.Error, 0xc100002fL, args, this);
		}

		public static void Assert(bool condition)
		{
			if (!condition)
				throw new VaultClosedException();
		}

		public string VaultId
		{
			get { return this.Data["VaultId"] as string; }
			set { this.Data["VaultId"] = value; }
		}
	}

}
#pragma warning restore 1591
