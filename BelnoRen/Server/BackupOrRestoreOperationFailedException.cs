using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace BelnoRen.Server
{
	[Serializable]
	[GeneratedCodeAttribute("CSharpTest.Net.Generators", "2.0")]
	[DebuggerNonUserCode]
	[DebuggerStepThrough]
	public sealed partial class BackupOrRestoreOperationFailedException : BelnoRenException
	{
		/// <exclude/>
		internal BackupOrRestoreOperationFailedException(
			SerializationInfo info,
			StreamingContext context)
			: base(info, context)
		{
		}

		/// <exclude/>
		internal static Exception Create(int hResult, string message)
		{
			return new BackupOrRestoreOperationFailedException(null, hResult, message);
		}

		/// <exclude/>
		private BackupOrRestoreOperationFailedException(System.Exception innerException, int hResult, string message)
			: base(message, innerException)
		{
			this.HResult = hResult;
			this.HelpLink = Server.ExceptionStrings.HelpLinkFormat(this.HResult, this.GetType().FullName);
		}

		public BackupOrRestoreOperationFailedException(object _0) : this(_0, null) { }
		/// <exclude/>
		public BackupOrRestoreOperationFailedException(object _0, System.Exception innerException) 
			: this(innerException, -519962508, Server.ExceptionStrings.SafeFormat(Server.ExceptionStrings.BackupOrRestoreOperationFailedException, _0))
		{
			WriteEvent(_0);
		}

		private void WriteEvent(object _0)
		{
			string[] replacements =
			{
				Server.ExceptionStrings.SafeFormat("{0}", _0),
			};
			Server.WriteEvent(Server.EventLogName, Server.EventSourceName, Server.EventCategoryId, EventLogEntryType.Error, 3238133876U, replacements, this);
		}

		/// <exclude/>
		public static void Assert(bool condition, object _0)
		{
			if (!condition)
				throw new BackupOrRestoreOperationFailedException(_0);
		}
	}
}
