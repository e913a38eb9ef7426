using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace BelnoRen.Server
{
	/// <summary>
	/// Could not retrieve the last reporting consume date.
	/// </summary>
	[Serializable]
	[GeneratedCodeAttribute("CSharpTest.Net.Generators", "2.0")]
	[DebuggerNonUserCode]
	[DebuggerStepThrough]
	public sealed class CouldNotRetrieveReportingConsumeDateException : BelnoRenException
	{
		/// <exclude/>
		internal CouldNotRetrieveReportingConsumeDateException(
			SerializationInfo info,
			StreamingContext context)
			: base(info, context)
		{
		}

		/// <exclude/>
		internal static Exception Create(int hResult, string message)
		{
			return new CouldNotRetrieveReportingConsumeDateException(null, hResult, message);
		}

		/// <exclude/>
		private CouldNotRetrieveReportingConsumeDateException(System.Exception innerException, int hResult, string message)
			: base(message, innerException)
		{
			this.HResult = hResult;
			this.HelpLink = Server.ExceptionStrings.HelpLinkFormat(this.HResult, this.GetType().FullName);
		}

		/// <summary>
		/// Could not retrieve the last reporting consume date.
		/// </summary>
		public CouldNotRetrieveReportingConsumeDateException() 
			: this(null, -519962500, Server.ExceptionStrings.CouldNotRetrieveReportingConsumeDateException)
		{
			WriteEvent();
		}

		/// <exclude/>
		public CouldNotRetrieveReportingConsumeDateException(System.Exception innerException) 
			: this(innerException, -519962500, Server.ExceptionStrings.CouldNotRetrieveReportingConsumeDateException)
		{
			WriteEvent();
		}

		private void WriteEvent()
		{
			string[] replacements =
			{
			};
			Server.WriteEvent(Server.EventLogName, Server.EventSourceName, Server.EventCategoryId, EventLogEntryType.Error, 3238133884U, replacements, this);
		}

		/// <exclude/>
		public static void Assert(bool condition)
		{
			if (!condition)
				throw new CouldNotRetrieveReportingConsumeDateException();
		}
	}
}
