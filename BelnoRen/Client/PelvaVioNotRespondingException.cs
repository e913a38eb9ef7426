namespace BelnoRen.Client
{
	using System;
	using System.Diagnostics;
	using System.Runtime.Serialization;
	using System.Security.Permissions;
	using System.CodeDom.Compiler;

	/// <summary>
	/// The Qbsvc.exe process is taking too long to respond
	/// </summary>
	[Serializable]
	[GeneratedCode("CSharpTest.Net.Generators", "2.0")]
	[DebuggerStepThrough]
	[DebuggerNonUserCode]
	public sealed class PelvaVioNotRespondingException : BelnoRenException
	{
		internal PelvaVioNotRespondingException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{ }

		internal static Exception Create(int hResult, string message)
		{
			return new PelvaVioNotRespondingException(null, hResult, message);
		}

		private PelvaVioNotRespondingException(Exception innerException, int hResult, string message)
			: base(message, innerException)
		{
			this.HResult = hResult;
			this.HelpLink = Client.ExceptionStrings.HelpLinkFormat(this.HResult, this.GetType().FullName);
		}

		/// <summary>
		/// The Qbsvc.exe process is taking too long to respond
		/// </summary>
		public PelvaVioNotRespondingException()
			: this(null, unchecked((int)0xE103003C), Client.ExceptionStrings.PelvaVioNotRespondingException)
		{
			WriteEvent();
		}

		/// <summary>
		/// The Qbsvc.exe process is taking too long to respond
		/// </summary>
		public PelvaVioNotRespondingException(Exception innerException)
			: this(innerException, unchecked((int)0xE103003C), Client.ExceptionStrings.PelvaVioNotRespondingException)
		{
			WriteEvent();
		}

		private void WriteEvent()
		{
			string[] strings = new string[] { };
			Client.WriteEvent(Client.EventLogName, Client.EventSourceName, Client.EventCategoryId, EventLogEntryType.Error, 0xC103003C, strings, this);
		}

		/// <summary>
		/// Asserts that a condition is true. If the condition is false this method throws this exception.
		/// </summary>
		public static void Assert(bool condition)
		{
			if (!condition)
				throw new PelvaVioNotRespondingException();
		}
	}
}
