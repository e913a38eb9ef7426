namespace BelnoRen.Client
{
	using System;
	using System.Diagnostics;
	using System.Runtime.Serialization;
	using System.Security.Permissions;
	using System.CodeDom.Compiler;

	/// <summary>
	/// The tax program requires a ProConnect sign-in before it can continue.
	/// </summary>
	[Serializable]
	[GeneratedCode("CSharpTest.Net.Generators", "2.0")]
	[DebuggerStepThrough]
	[DebuggerNonUserCode]
	public sealed class ProConnectLogonRequiredException : BelnoRenException
	{
		internal ProConnectLogonRequiredException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{ }

		internal static Exception Create(int hResult, string message)
		{
			return new ProConnectLogonRequiredException(null, hResult, message);
		}

		private ProConnectLogonRequiredException(Exception innerException, int hResult, string message)
			: base(message, innerException)
		{
			this.HResult = hResult;
			this.HelpLink = Client.ExceptionStrings.HelpLinkFormat(this.HResult, this.GetType().FullName);
		}

		/// <summary>
		/// The tax program requires a ProConnect sign-in before it can continue.
		/// </summary>
		public ProConnectLogonRequiredException()
			: this(null, unchecked((int)0xE1030043), Client.ExceptionStrings.ProConnectLogonRequiredException)
		{
			WriteEvent();
		}

		/// <summary>
		/// The tax program requires a ProConnect sign-in before it can continue.
		/// </summary>
		public ProConnectLogonRequiredException(Exception innerException)
			: this(innerException, unchecked((int)0xE1030043), Client.ExceptionStrings.ProConnectLogonRequiredException)
		{
			WriteEvent();
		}

		private void WriteEvent()
		{
			string[] strings = new string[] { };
			Client.WriteEvent(Client.EventLogName, Client.EventSourceName, Client.EventCategoryId, EventLogEntryType.Error, 0xC1030043, strings, this);
		}

		/// <summary>
		/// Asserts that a condition is true. If the condition is false this method throws this exception.
		/// </summary>
		public static void Assert(bool condition)
		{
			if (!condition)
				throw new ProConnectLogonRequiredException();
		}
	}
}
