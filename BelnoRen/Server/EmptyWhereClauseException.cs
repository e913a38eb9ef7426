using System;
using System.Diagnostics;
using System.CodeDom.Compiler;
using System.Runtime.Serialization;
using static BelnoRen.Server.Server;

namespace BelnoRen.Server
{
	/// <summary>
	/// Auto-generated exception class for: EmptyWhereClause 
	/// </summary>
	[Serializable]
	[GeneratedCode("CSharpTest.Net.Generators", "2.0")]
	[DebuggerStepThrough, DebuggerNonUserCode]
	public sealed class EmptyWhereClauseException : BelnoRenException
	{
		internal EmptyWhereClauseException(SerializationInfo info, StreamingContext context)
			: base(info, context) { }

		internal static Exception Create(int hResult, string message)
		{ return new EmptyWhereClauseException(null, hResult, message); }
		private EmptyWhereClauseException(Exception innerException, int hResult, string message)
			: base(message, innerException)
		{
			HResult = hResult;
			HelpLink = ExceptionStrings.HelpLinkFormat(HResult, GetType().FullName);
		}

		public EmptyWhereClauseException()
			: this(null, unchecked((int)0xE102005B), ExceptionStrings.EmptyWhereClauseException)
		{ WriteEvent(); }

		public EmptyWhereClauseException(Exception innerException)
			: this(innerException, unchecked((int)0xE102005B), ExceptionStrings.EmptyWhereClauseException)
		{ WriteEvent(); }

		private void WriteEvent()
		{
			
			string[] collection = new string[0];
			Server.WriteEvent(Server.EventLogName, Server.EventSourceName, Server.EventCategoryId, EventLogEntryType.Error, 0xC102005BL, collection, this);

		}

		/// <summary>
		/// Checks the specified condition and throws this exception if it fails.
		/// </summary>
		public static void Assert(bool condition)
		{
			if (!condition) throw new EmptyWhereClauseException();
		}
	}
}
