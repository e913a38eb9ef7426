using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace BelnoRen.Server
{
	/// <summary>
	/// Document {0} is already complete.
	/// </summary>
	[Serializable]
	[GeneratedCodeAttribute("CSharpTest.Net.Generators", "2.0")]
	[DebuggerNonUserCode]
	[DebuggerStepThrough]
	public sealed partial class DocumentAlreadyCompleteException : BelnoRenException
	{
		/// <exclude/>
		internal DocumentAlreadyCompleteException(
			SerializationInfo info,
			StreamingContext context)
			: base(info, context)
		{
		}

		/// <exclude/>
		internal static Exception Create(int hResult, string message)
		{
			return new DocumentAlreadyCompleteException(null, hResult, message);
		}

		/// <exclude/>
		private DocumentAlreadyCompleteException(System.Exception innerException, int hResult, string message)
			: base(message, innerException)
		{
			this.HResult = hResult;
			this.HelpLink = Server.ExceptionStrings.HelpLinkFormat(this.HResult, this.GetType().FullName);
		}

		public DocumentAlreadyCompleteException(object _0) : this(_0, null) { }
		/// <summary>
		/// Document {0} is already complete.
		/// </summary>
		public DocumentAlreadyCompleteException(object _0, System.Exception innerException) 
			: this(innerException, -519962506, Server.ExceptionStrings.SafeFormat(Server.ExceptionStrings.DocumentAlreadyCompleteException, _0))
		{
			WriteEvent(_0);
		}

		private void WriteEvent(object _0)
		{
			string[] replacements =
			{
				Server.ExceptionStrings.SafeFormat("{0}", _0),
			};
			Server.WriteEvent(Server.EventLogName, Server.EventSourceName, Server.EventCategoryId, EventLogEntryType.Error, 3238133878U, replacements, this);
		}

		/// <summary>
		/// Asserts the condition is true, otherwise throws the exception:
		/// <para>
		/// Document {0} is already complete.
		/// </para>
		/// </summary>
		/// <param name="condition"></param>
		/// <param name="_0"></param>
		public static void Assert(bool condition, object _0)
		{
			if (!condition)
				throw new DocumentAlreadyCompleteException(_0);
		}
	}
}
