using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace BelnoRen.Server
{
	/// <summary>
	/// The version of the document did not match.
	/// </summary>
	[Serializable]
	[GeneratedCodeAttribute("CSharpTest.Net.Generators", "2.0")]
	[DebuggerNonUserCode]
	[DebuggerStepThrough]
	public sealed class DocumentVersionSyncException : BelnoRenException
	{
		/// <exclude/>
		internal DocumentVersionSyncException(
			SerializationInfo info,
			StreamingContext context)
			: base(info, context)
		{
		}

		/// <exclude/>
		internal static Exception Create(int hResult, string message)
		{
			return new DocumentVersionSyncException(null, hResult, message);
		}

		/// <exclude/>
		private DocumentVersionSyncException(System.Exception innerException, int hResult, string message)
			: base(message, innerException)
		{
			this.HResult = hResult;
			this.HelpLink = Server.ExceptionStrings.HelpLinkFormat(this.HResult, this.GetType().FullName);
		}

		/// <summary>
		/// The version of the document did not match.
		/// </summary>
		public DocumentVersionSyncException() 
			: this(null, -519962505, Server.ExceptionStrings.DocumentVersionSyncException)
		{
			WriteEvent();
		}

		/// <exclude/>
		public DocumentVersionSyncException(System.Exception innerException) 
			: this(innerException, -519962505, Server.ExceptionStrings.DocumentVersionSyncException)
		{
			WriteEvent();
		}

		private void WriteEvent()
		{
			string[] replacements =
			{
			};
			Server.WriteEvent(Server.EventLogName, Server.EventSourceName, Server.EventCategoryId, EventLogEntryType.Error, 3238133879U, replacements, this);
		}

		/// <exclude/>
		public static void Assert(bool condition)
		{
			if (!condition)
				throw new DocumentVersionSyncException();
		}
	}
}
