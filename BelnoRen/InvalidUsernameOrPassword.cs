namespace BelnoRen
{
	using System;
	using System.Diagnostics;
	using System.Runtime.Serialization;

	[Serializable]
	[System.CodeDom.Compiler.GeneratedCode("CSharpTest.Net.Generators", "2.0")]
	[DebuggerStepThrough]
	[DebuggerNonUserCode]
	public sealed class InvalidUsernameOrPassword : BelnoRenException
	{
		internal InvalidUsernameOrPassword(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		internal static Exception Create(int hResult, string message)
		{
			return new InvalidUsernameOrPassword(null, hResult, message);
		}

		InvalidUsernameOrPassword(Exception innerException, int hResult, string message)
			: base(message, innerException)
		{
			this.HResult = hResult;
			base.HelpLink = General.ExceptionStrings.HelpLinkFormat(this.HResult, this.GetType().FullName);
		}

		/// <summary>Contructs an instance of InvalidUsernameOrPassword</summary>
		public InvalidUsernameOrPassword()
			: this(null, unchecked((int)0xA1000007), General.ExceptionStrings.InvalidUsernameOrPassword)
		{
			WriteEvent();
		}

		public InvalidUsernameOrPassword(string message) : this(message, null) { }
		/// <summary>Contructs an instance of InvalidUsernameOrPassword with the caller's message</summary>
		/// <param name="message">Error message</param>
		/// <param name="innerException">Inner exception</param>
		public InvalidUsernameOrPassword(string message, Exception innerException)
			: this(innerException, unchecked((int)0xA1000007), message)
		{
			WriteEvent();
		}

		void WriteEvent()
		{
			string[] strings = new string[0];
			General.WriteEvent(General.EventLogName, General.EventSourceName, General.EventCategoryId, EventLogEntryType.Warning, 0x81000007L, strings, this);
		}

		///<summary>Asserts that condition is true or throws InvalidUsernameOrPassword.</summary>
		public static void Assert(bool condition)
		{
			if (!condition) throw new InvalidUsernameOrPassword();
		}
	}
}
