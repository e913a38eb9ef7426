using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace BelnoRen.Server
{
	/// <summary>
	/// The database schema revision number is not in a valid format.
	/// </summary>
	[Serializable]
	[GeneratedCodeAttribute("CSharpTest.Net.Generators", "2.0")]
	[DebuggerNonUserCode]
	[DebuggerStepThrough]
	public sealed class InvalidSchemaRevisionException : BelnoRenException
	{
		/// <exclude/>
		internal InvalidSchemaRevisionException(
			SerializationInfo info,
			StreamingContext context)
			: base(info, context)
		{
		}

		/// <exclude/>
		internal static Exception Create(int hResult, string message)
		{
			return new InvalidSchemaRevisionException(null, hResult, message);
		}

		/// <exclude/>
		private InvalidSchemaRevisionException(System.Exception innerException, int hResult, string message)
			: base(message, innerException)
		{
			this.HResult = hResult;
			this.HelpLink = Server.ExceptionStrings.HelpLinkFormat(this.HResult, this.GetType().FullName);
		}

		/// <summary>
		/// The database schema revision number is not in a valid format.
		/// </summary>
		public InvalidSchemaRevisionException() 
			: this(null, -519962503, Server.ExceptionStrings.InvalidSchemaRevisionException)
		{
			WriteEvent();
		}

		/// <exclude/>
		public InvalidSchemaRevisionException(System.Exception innerException) 
			: this(innerException, -519962503, Server.ExceptionStrings.InvalidSchemaRevisionException)
		{
			WriteEvent();
		}

		private void WriteEvent()
		{
			string[] replacements =
			{
			};
			Server.WriteEvent(Server.EventLogName, Server.EventSourceName, Server.EventCategoryId, EventLogEntryType.Error, 3238133881U, replacements, this);
		}

		/// <exclude/>
		public static void Assert(bool condition)
		{
			if (!condition)
				throw new InvalidSchemaRevisionException();
		}
	}
}
