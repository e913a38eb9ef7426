using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace BelnoRen.Server
{
	/// <summary>
	/// This version of the BelnoRen software does not match the database being
	/// accessed (Found [{1}] but required [{0}]). Please ensure
	/// you are using a matching version of the BelnoRen software components.
	/// </summary>
	[Serializable]
	[GeneratedCodeAttribute("CSharpTest.Net.Generators", "2.0")]
	[DebuggerNonUserCode]
	[DebuggerStepThrough]
	public sealed partial class VersionMismatchException : BelnoRenException
	{
		/// <exclude/>
		internal VersionMismatchException(
			SerializationInfo info,
			StreamingContext context)
			: base(info, context)
		{
		}

		/// <exclude/>
		internal static Exception Create(int hResult, string message)
		{
			return new VersionMismatchException(null, hResult, message);
		}

		/// <exclude/>
		private VersionMismatchException(System.Exception innerException, int hResult, string message)
			: base(message, innerException)
		{
			this.HResult = hResult;
			this.HelpLink = Server.ExceptionStrings.HelpLinkFormat(this.HResult, this.GetType().FullName);
		}

		public VersionMismatchException(object _0, object _1) : this(_0, _1, null) { }
		/// <summary>
		/// This version of the BelnoRen software does not match the database being
		/// accessed (Found [{1}] but required [{0}]). Please ensure
		/// you are using a matching version of the BelnoRen software components.
		/// </summary>
		public VersionMismatchException(object _0, object _1, System.Exception innerException) 
			: this(innerException, -519962509, Server.ExceptionStrings.SafeFormat(Server.ExceptionStrings.VersionMismatchException, _0, _1))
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
			Server.WriteEvent(Server.EventLogName, Server.EventSourceName, Server.EventCategoryId, EventLogEntryType.Error, 3238133875U, replacements, this);
		}

		/// <summary>
		/// Asserts the condition is true, otherwise throws the exception:
		/// <para>
		/// This version of the BelnoRen software does not match the database being
		/// accessed (Found [{1}] but required [{0}]). Please ensure
		/// you are using a matching version of the BelnoRen software components.
		/// </para>
		/// </summary>
		/// <param name="condition"></param>
		/// <param name="_0"></param>
		/// <param name="_1"></param>
		public static void Assert(bool condition, object _0, object _1)
		{
			if (!condition)
				throw new VersionMismatchException(_0, _1);
		}
	}
}
