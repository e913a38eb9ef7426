using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace BelnoRen.Server
{
	/// <summary>
	/// Activity ({0}) was not found by the process or
	/// was already sealed, likely a race condition.
	/// </summary>
	[Serializable]
	[GeneratedCodeAttribute("CSharpTest.Net.Generators", "2.0")]
	[DebuggerNonUserCode]
	[DebuggerStepThrough]
	public sealed partial class ActivityNotFoundOrLockedException : BelnoRenException
	{
		/// <exclude/>
		internal ActivityNotFoundOrLockedException(
			SerializationInfo info,
			StreamingContext context)
			: base(info, context)
		{
		}

		/// <exclude/>
		internal static Exception Create(int hResult, string message)
		{
			return new ActivityNotFoundOrLockedException(null, hResult, message);
		}

		/// <exclude/>
		private ActivityNotFoundOrLockedException(System.Exception innerException, int hResult, string message)
			: base(message, innerException)
		{
			this.HResult = hResult;
			this.HelpLink = Server.ExceptionStrings.HelpLinkFormat(this.HResult, this.GetType().FullName);
		}

		public ActivityNotFoundOrLockedException(object _0) : this(_0, null) { }
		/// <summary>
		/// Activity ({0}) was not found by the process or
		/// was already sealed, likely a race condition.
		/// </summary>
		public ActivityNotFoundOrLockedException(object _0, System.Exception innerException) 
			: this(innerException, -519962507, Server.ExceptionStrings.SafeFormat(Server.ExceptionStrings.ActivityNotFoundOrLockedException, _0))
		{
			WriteEvent(_0);
		}

		private void WriteEvent(object _0)
		{
			string[] replacements =
			{
				Server.ExceptionStrings.SafeFormat("{0}", _0),
			};
			Server.WriteEvent(Server.EventLogName, Server.EventSourceName, Server.EventCategoryId, EventLogEntryType.Error, 3238133877U, replacements, this);
		}

		/// <summary>
		/// Asserts the condition is true, otherwise throws the exception:
		/// <para>
		/// Activity ({0}) was not found by the process or
		/// was already sealed, likely a race condition.
		/// </para>
		/// </summary>
		/// <param name="condition"></param>
		/// <param name="_0"></param>
		public static void Assert(bool condition, object _0)
		{
			if (!condition)
				throw new ActivityNotFoundOrLockedException(_0);
		}
	}
}
