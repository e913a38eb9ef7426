using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace BelnoRen.Server
{
	/// <summary>
	/// Incorrect generation for blob: {0}.
	/// </summary>
	[Serializable]
	[GeneratedCodeAttribute("CSharpTest.Net.Generators", "2.0")]
	[DebuggerNonUserCode]
	[DebuggerStepThrough]
	public sealed partial class IncorrectMediaGenerationException : BelnoRenException
	{
		/// <exclude/>
		internal IncorrectMediaGenerationException(
			SerializationInfo info,
			StreamingContext context)
			: base(info, context)
		{
		}

		/// <exclude/>
		internal static Exception Create(int hResult, string message)
		{
			return new IncorrectMediaGenerationException(null, hResult, message);
		}

		/// <exclude/>
		private IncorrectMediaGenerationException(System.Exception innerException, int hResult, string message)
			: base(message, innerException)
		{
			this.HResult = hResult;
			this.HelpLink = Server.ExceptionStrings.HelpLinkFormat(this.HResult, this.GetType().FullName);
		}

		public IncorrectMediaGenerationException(object _0) : this(_0, null) { }
		/// <summary>
		/// Incorrect generation for blob: {0}.
		/// </summary>
		public IncorrectMediaGenerationException(object _0, System.Exception innerException) 
			: this(innerException, -519962512, Server.ExceptionStrings.SafeFormat(Server.ExceptionStrings.IncorrectMediaGenerationException, _0))
		{
			WriteEvent(_0);
		}

		private void WriteEvent(object _0)
		{
			string[] replacements =
			{
				Server.ExceptionStrings.SafeFormat("{0}", _0),
			};
			Server.WriteEvent(Server.EventLogName, Server.EventSourceName, Server.EventCategoryId, EventLogEntryType.Error, 3238133872U, replacements, this);
		}

		/// <summary>
		/// Asserts the condition is true, otherwise throws the exception:
		/// <para>
		/// Incorrect generation for blob: {0}.
		/// </para>
		/// </summary>
		/// <param name="condition"></param>
		/// <param name="_0"></param>
		public static void Assert(bool condition, object _0)
		{
			if (!condition)
				throw new IncorrectMediaGenerationException(_0);
		}
	}
}
