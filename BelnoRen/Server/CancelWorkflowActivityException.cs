using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace BelnoRen.Server
{
	/// <summary>
	/// Could not cancel workflow activity. Likely a race condition.
	/// </summary>
	[Serializable]
	[GeneratedCodeAttribute("CSharpTest.Net.Generators", "2.0")]
	[DebuggerNonUserCode]
	[DebuggerStepThrough]
	public sealed class CancelWorkflowActivityException : BelnoRenException
	{
		/// <exclude/>
		internal CancelWorkflowActivityException(
			SerializationInfo info,
			StreamingContext context)
			: base(info, context)
		{
		}

		/// <exclude/>
		internal static Exception Create(int hResult, string message)
		{
			return new CancelWorkflowActivityException(null, hResult, message);
		}

		/// <exclude/>
		private CancelWorkflowActivityException(System.Exception innerException, int hResult, string message)
			: base(message, innerException)
		{
			this.HResult = hResult;
			this.HelpLink = Server.ExceptionStrings.HelpLinkFormat(this.HResult, this.GetType().FullName);
		}

		/// <summary>
		/// Could not cancel workflow activity. Likely a race condition.
		/// </summary>
		public CancelWorkflowActivityException() 
			: this(null, -519962501, Server.ExceptionStrings.CancelWorkflowActivityException)
		{
			WriteEvent();
		}

		/// <exclude/>
		public CancelWorkflowActivityException(System.Exception innerException) 
			: this(innerException, -519962501, Server.ExceptionStrings.CancelWorkflowActivityException)
		{
			WriteEvent();
		}

		private void WriteEvent()
		{
			string[] replacements =
			{
			};
			Server.WriteEvent(Server.EventLogName, Server.EventSourceName, Server.EventCategoryId, EventLogEntryType.Error, 3238133883U, replacements, this);
		}

		/// <exclude/>
		public static void Assert(bool condition)
		{
			if (!condition)
				throw new CancelWorkflowActivityException();
		}
	}
}
