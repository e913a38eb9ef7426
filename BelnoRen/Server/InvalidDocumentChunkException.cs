using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace BelnoRen.Server
{
	/// <summary>
	/// The document chunk did not match a registered chunk ID.
	/// </summary>
	[Serializable]
	[GeneratedCodeAttribute("CSharpTest.Net.Generators", "2.0")]
	[DebuggerNonUserCode]
	[DebuggerStepThrough]
	public sealed class InvalidDocumentChunkException : BelnoRenException
	{
		/// <exclude/>
		internal InvalidDocumentChunkException(
			SerializationInfo info,
			StreamingContext context)
			: base(info, context)
		{
		}

		/// <exclude/>
		internal static Exception Create(int hResult, string message)
		{
			return new InvalidDocumentChunkException(null, hResult, message);
		}

		/// <exclude/>
		private InvalidDocumentChunkException(System.Exception innerException, int hResult, string message)
			: base(message, innerException)
		{
			this.HResult = hResult;
			this.HelpLink = Server.ExceptionStrings.HelpLinkFormat(this.HResult, this.GetType().FullName);
		}

		/// <summary>
		/// The document chunk did not match a registered chunk ID.
		/// </summary>
		public InvalidDocumentChunkException() 
			: this(null, -519962504, Server.ExceptionStrings.InvalidDocumentChunkException)
		{
			WriteEvent();
		}

		/// <exclude/>
		public InvalidDocumentChunkException(System.Exception innerException) 
			: this(innerException, -519962504, Server.ExceptionStrings.InvalidDocumentChunkException)
		{
			WriteEvent();
		}

		private void WriteEvent()
		{
			string[] replacements =
			{
			};
			Server.WriteEvent(Server.EventLogName, Server.EventSourceName, Server.EventCategoryId, EventLogEntryType.Error, 3238133880U, replacements, this);
		}

		/// <exclude/>
		public static void Assert(bool condition)
		{
			if (!condition)
				throw new InvalidDocumentChunkException();
		}
	}
}
