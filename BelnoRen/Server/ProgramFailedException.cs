using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace BelnoRen.Server
{
	/// <summary>
	/// The program: {0}, with arguments: {1}, terminated unexpectedly with error code: {2}.
	/// </summary>
	[Serializable]
	[GeneratedCodeAttribute("CSharpTest.Net.Generators", "2.0")]
	[DebuggerNonUserCode]
	[DebuggerStepThrough]
	public sealed partial class ProgramFailedException : BelnoRenException
	{
		/// <exclude/>
		internal ProgramFailedException(
			SerializationInfo info,
			StreamingContext context)
			: base(info, context)
		{
		}

		/// <exclude/>
		internal static Exception Create(int hResult, string message)
		{
			return new ProgramFailedException(null, hResult, message);
		}

		/// <exclude/>
		private ProgramFailedException(System.Exception innerException, int hResult, string message)
			: base(message, innerException)
		{
			this.HResult = hResult;
			this.HelpLink = Server.ExceptionStrings.HelpLinkFormat(this.HResult, this.GetType().FullName);
		}

		public ProgramFailedException(object _0, object _1, object _2) : this(_0, _1, _2, null) { }
		/// <summary>
		/// The program: {0}, with arguments: {1}, terminated unexpectedly with error code: {2}.
		/// </summary>
		public ProgramFailedException(object _0, object _1, object _2, System.Exception innerException) 
			: this(innerException, -519962511, Server.ExceptionStrings.SafeFormat(Server.ExceptionStrings.ProgramFailedException, _0, _1, _2))
		{
			WriteEvent(_0, _1, _2);
		}

		private void WriteEvent(object _0, object _1, object _2)
		{
			string[] replacements =
			{
				Server.ExceptionStrings.SafeFormat("{0}", _0),
				Server.ExceptionStrings.SafeFormat("{0}", _1),
				Server.ExceptionStrings.SafeFormat("{0}", _2),
			};
			Server.WriteEvent(Server.EventLogName, Server.EventSourceName, Server.EventCategoryId, EventLogEntryType.Error, 3238133873U, replacements, this);
		}

		/// <summary>
		/// Asserts the condition is true, otherwise throws the exception:
		/// <para>
		/// The program: {0}, with arguments: {1}, terminated unexpectedly with error code: {2}.
		/// </para>
		/// </summary>
		/// <param name="condition"></param>
		/// <param name="_0"></param>
		/// <param name="_1"></param>
		/// <param name="_2"></param>
		public static void Assert(bool condition, object _0, object _1, object _2)
		{
			if (!condition)
				throw new ProgramFailedException(_0, _1, _2);
		}
	}
}
