namespace BelnoRen.Client
{
	using System;
	using System.Diagnostics;
	using System.Runtime.Serialization;
	using System.Security.Permissions;
	using System.CodeDom.Compiler;

	/// <summary>
	/// This exception indicates that the inbox is unavailable because BelnoRen Inbox Monitor is not installed.
	/// </summary>
	[Serializable]
	[GeneratedCode("CSharpTest.Net.Generators", "2.0")]
	[DebuggerStepThrough]
	[DebuggerNonUserCode]
	public sealed class InboxNotAvailableException : BelnoRenException
	{
		internal InboxNotAvailableException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{ }

		internal static Exception Create(int hResult, string message)
		{
			return new InboxNotAvailableException(null, hResult, message);
		}

		private InboxNotAvailableException(Exception innerException, int hResult, string message)
			: base(message, innerException)
		{
			this.HResult = hResult;
			this.HelpLink = Client.ExceptionStrings.HelpLinkFormat(this.HResult, this.GetType().FullName);
		}

		/// <summary>
		/// This exception indicates that the inbox is unavailable because BelnoRen Inbox Monitor is not installed.
		/// </summary>
		public InboxNotAvailableException()
			: this(null, unchecked((int)0xE1030039), Client.ExceptionStrings.InboxNotAvailableException)
		{
			WriteEvent();
		}

		/// <summary>
		/// This exception indicates that the inbox is unavailable because BelnoRen Inbox Monitor is not installed.
		/// </summary>
		public InboxNotAvailableException(Exception innerException)
			: this(innerException, unchecked((int)0xE1030039), Client.ExceptionStrings.InboxNotAvailableException)
		{
			WriteEvent();
		}

		private void WriteEvent()
		{
			string[] strings = new string[] { };
			Client.WriteEvent(Client.EventLogName, Client.EventSourceName, Client.EventCategoryId, EventLogEntryType.Error, 0xC1030039, strings, this);
		}

		/// <summary>
		/// Asserts that a condition is true. If the condition is false this method throws this exception.
		/// </summary>
		public static void Assert(bool condition)
		{
			if (!condition)
				throw new InboxNotAvailableException();
		}
	}
}
