using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace BelnoRen.Server
{
	/// <summary>
	/// Slave {0} is supposed to be performing continuous replication but appears
	/// to have stopped. Normal maintenance is blocked until replication is restored.
	/// </summary>
	[Serializable]
	[GeneratedCodeAttribute("CSharpTest.Net.Generators", "2.0")]
	[DebuggerNonUserCode]
	[DebuggerStepThrough]
	public sealed partial class SlaveNotReplicatingDataException : BelnoRenException
	{
		/// <exclude/>
		internal SlaveNotReplicatingDataException(
			SerializationInfo info,
			StreamingContext context)
			: base(info, context)
		{
		}

		/// <exclude/>
		internal static Exception Create(int hResult, string message)
		{
			return new SlaveNotReplicatingDataException(null, hResult, message);
		}

		/// <exclude/>
		private SlaveNotReplicatingDataException(System.Exception innerException, int hResult, string message)
			: base(message, innerException)
		{
			this.HResult = hResult;
			this.HelpLink = Server.ExceptionStrings.HelpLinkFormat(this.HResult, this.GetType().FullName);
		}

		public SlaveNotReplicatingDataException(object _0) : this(_0, null) { }
		/// <summary>
		/// Slave {0} is supposed to be performing continuous replication but appears
		/// to have stopped. Normal maintenance is blocked until replication is restored.
		/// </summary>
		public SlaveNotReplicatingDataException(object _0, System.Exception innerException) 
			: this(innerException, -519962510, Server.ExceptionStrings.SafeFormat(Server.ExceptionStrings.SlaveNotReplicatingDataException, _0))
		{
			WriteEvent(_0);
		}

		private void WriteEvent(object _0)
		{
			string[] replacements =
			{
				Server.ExceptionStrings.SafeFormat("{0}", _0),
			};
			Server.WriteEvent(Server.EventLogName, Server.EventSourceName, Server.EventCategoryId, EventLogEntryType.Error, 3238133874U, replacements, this);
		}

		/// <summary>
		/// Asserts the condition is true, otherwise throws the exception:
		/// <para>
		/// Slave {0} is supposed to be performing continuous replication but appears
		/// to have stopped. Normal maintenance is blocked until replication is restored.
		/// </para>
		/// </summary>
		/// <param name="condition"></param>
		/// <param name="_0"></param>
		public static void Assert(bool condition, object _0)
		{
			if (!condition)
				throw new SlaveNotReplicatingDataException(_0);
		}
	}
}
