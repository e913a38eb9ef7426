using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace BelnoRen.Server
{
	/// <summary>
	/// Media cannot transition from
	/// {0} to {1}.
	/// </summary>
	[Serializable]
	[GeneratedCodeAttribute("CSharpTest.Net.Generators", "2.0")]
	[DebuggerNonUserCode]
	[DebuggerStepThrough]
	public sealed partial class InvalidMediaTypeTransitionException : BelnoRenException
	{
		/// <exclude/>
		internal InvalidMediaTypeTransitionException(
			SerializationInfo info,
			StreamingContext context)
			: base(info, context)
		{
		}

		/// <exclude/>
		internal static Exception Create(int hResult, string message)
		{
			return new InvalidMediaTypeTransitionException(null, hResult, message);
		}

		/// <exclude/>
		private InvalidMediaTypeTransitionException(System.Exception innerException, int hResult, string message)
			: base(message, innerException)
		{
			this.HResult = hResult;
			this.HelpLink = Server.ExceptionStrings.HelpLinkFormat(this.HResult, this.GetType().FullName);
		}

		public InvalidMediaTypeTransitionException(object _0, object _1) : this(_0, _1, null) { }
		/// <summary>
		/// Media cannot transition from
		/// {0} to {1}.
		/// </summary>
		public InvalidMediaTypeTransitionException(object _0, object _1, System.Exception innerException) 
			: this(innerException, -519962514, Server.ExceptionStrings.SafeFormat(Server.ExceptionStrings.InvalidMediaTypeTransitionException, _0, _1))
		{
			WriteEvent(_0, _1);
		}

		private void WriteEvent(object _0, object _1)
		{
			string[] replacements =
			{
				Server.ExceptionStrings.SafeFormat("{0}", _0),
				Server.ExceptionStrings.SafeFormat("{0}", _1),
			};
			Server.WriteEvent(Server.EventLogName, Server.EventSourceName, Server.EventCategoryId, EventLogEntryType.Error, 3238133870U, replacements, this);
		}

		/// <summary>
		/// Asserts the condition is true, otherwise throws the exception:
		/// <para>
		/// Media cannot transition from
		/// {0} to {1}.
		/// </para>
		/// </summary>
		/// <param name="condition"></param>
		/// <param name="_0"></param>
		/// <param name="_1"></param>
		public static void Assert(bool condition, object _0, object _1)
		{
			if (!condition)
				throw new InvalidMediaTypeTransitionException(_0, _1);
		}
	}
}
