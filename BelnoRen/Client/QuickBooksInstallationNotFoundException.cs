namespace BelnoRen.Client
{
	using System;
	using System.Diagnostics;
	using System.Runtime.Serialization;
	using System.Security.Permissions;
	using System.CodeDom.Compiler;

	/// <summary>
	/// No supported Quickbooks installation could be detected on this machine
	/// </summary>
	[Serializable]
	[GeneratedCode("CSharpTest.Net.Generators", "2.0")]
	[DebuggerStepThrough]
	[DebuggerNonUserCode]
	public sealed class QuickBooksInstallationNotFoundException : BelnoRenException
	{
		internal QuickBooksInstallationNotFoundException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{ }

		internal static Exception Create(int hResult, string message)
		{
			return new QuickBooksInstallationNotFoundException(null, hResult, message);
		}

		private QuickBooksInstallationNotFoundException(Exception innerException, int hResult, string message)
			: base(message, innerException)
		{
			this.HResult = hResult;
			this.HelpLink = Client.ExceptionStrings.HelpLinkFormat(this.HResult, this.GetType().FullName);
		}

		/// <summary>
		/// No supported Quickbooks installation could be detected on this machine
		/// </summary>
		public QuickBooksInstallationNotFoundException()
			: this(null, unchecked((int)0xE103003B), Client.ExceptionStrings.QuickBooksInstallationNotFoundException)
		{
			WriteEvent();
		}

		/// <summary>
		/// No supported Quickbooks installation could be detected on this machine
		/// </summary>
		public QuickBooksInstallationNotFoundException(Exception innerException)
			: this(innerException, unchecked((int)0xE103003B), Client.ExceptionStrings.QuickBooksInstallationNotFoundException)
		{
			WriteEvent();
		}

		private void WriteEvent()
		{
			string[] strings = new string[] { };
			Client.WriteEvent(Client.EventLogName, Client.EventSourceName, Client.EventCategoryId, EventLogEntryType.Error, 0xC103003B, strings, this);
		}

		/// <summary>
		/// Asserts that a condition is true. If the condition is false this method throws this exception.
		/// </summary>
		public static void Assert(bool condition)
		{
			if (!condition)
				throw new QuickBooksInstallationNotFoundException();
		}
	}
}
