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
	public sealed partial class DatabaseConnectionRequiredException : BelnoRenException
	{
		/// <exclude/>
		internal DatabaseConnectionRequiredException(
			SerializationInfo info,
			StreamingContext context)
			: base(info, context)
		{
		}

		/// <exclude/>
		internal static Exception Create(int hResult, string message)
		{
			return new DatabaseConnectionRequiredException(null, hResult, message);
		}

		/// <exclude/>
		private DatabaseConnectionRequiredException(System.Exception innerException, int hResult, string message)
			: base(message, innerException)
		{
			this.HResult = hResult;
			this.HelpLink = Server.ExceptionStrings.HelpLinkFormat(this.HResult, this.GetType().FullName);
		}

		public DatabaseConnectionRequiredException(object _0) : this(_0, null) { }
		/// <summary>
		/// {0}
		/// </summary>
		public DatabaseConnectionRequiredException(object _0, System.Exception innerException) 
			: this(innerException, -519962515, Server.ExceptionStrings.SafeFormat(Server.ExceptionStrings.DatabaseConnectionRequiredException, _0))
		{
			WriteEvent(_0);
		}

		private void WriteEvent(object _0)
		{
			string[] replacements =
			{
				Server.ExceptionStrings.SafeFormat("{0}", _0),
			};
			Server.WriteEvent(Server.EventLogName, Server.EventSourceName, Server.EventCategoryId, EventLogEntryType.Error, 3238133869U, replacements, this);
		}

		/// <exclude/>
		public static void Assert(bool condition, object _0)
		{
			if (!condition)
				throw new DatabaseConnectionRequiredException(_0);
		}
	}
}
