namespace BelnoRen.Client
{
	using System;
	using System.Diagnostics;
	using System.Runtime.Serialization;
	using System.Security.Permissions;
	using System.CodeDom.Compiler;

	/// <summary>
	/// The BelnoRen Office Add-In is taking too long to respond to the PIA
	/// </summary>
	[Serializable]
	[GeneratedCode("CSharpTest.Net.Generators", "2.0")]
	[DebuggerStepThrough]
	[DebuggerNonUserCode]
	public sealed class BelnoRenNotRespondingException : BelnoRenException
	{
		internal BelnoRenNotRespondingException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{ }

		internal static Exception Create(int hResult, string message)
		{
			return new BelnoRenNotRespondingException(null, hResult, message);
		}

		private BelnoRenNotRespondingException(Exception innerException, int hResult, string message)
			: base(message, innerException)
		{
			this.HResult = hResult;
			this.HelpLink = Client.ExceptionStrings.HelpLinkFormat(this.HResult, this.GetType().FullName);
		}

		/// <summary>
		/// The BelnoRen Office Add-In is taking too long to respond to the PIA
		/// </summary>
		public BelnoRenNotRespondingException()
			: this(null, unchecked((int)0xE103003A), Client.ExceptionStrings.BelnoRenNotRespondingException)
		{
			WriteEvent();
		}

		/// <summary>
		/// The BelnoRen Office Add-In is taking too long to respond to the PIA
		/// </summary>
		public BelnoRenNotRespondingException(Exception innerException)
			: this(innerException, unchecked((int)0xE103003A), Client.ExceptionStrings.BelnoRenNotRespondingException)
		{
			WriteEvent();
		}

		private void WriteEvent()
		{
			string[] strings = new string[] { };
			Client.WriteEvent(Client.EventLogName, Client.EventSourceName, Client.EventCategoryId, EventLogEntryType.Error, 0xC103003A, strings, this);
		}

		/// <summary>
		/// Asserts that a condition is true. If the condition is false this method throws this exception.
		/// </summary>
		public static void Assert(bool condition)
		{
			if (!condition)
				throw new BelnoRenNotRespondingException();
		}
	}
}
