namespace BelnoRen
{
	using System;
	using System.Diagnostics;
	using System.Runtime.Serialization;

	[Serializable]
	[System.CodeDom.Compiler.GeneratedCode("CSharpTest.Net.Generators", "2.0")]
	[DebuggerStepThrough]
	[DebuggerNonUserCode]
	public sealed class AccountSuspendedException : BelnoRenException
	{
		internal AccountSuspendedException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		internal static Exception Create(int hResult, string message)
		{
			return new AccountSuspendedException(null, hResult, message);
		}

		AccountSuspendedException(Exception innerException, int hResult, string message)
			: base(message, innerException)
		{
			this.HResult = hResult;
			base.HelpLink = General.ExceptionStrings.HelpLinkFormat(this.HResult, this.GetType().FullName);
		}

		/// <summary>Contructs an instance of AccountSuspendedException</summary>
		public AccountSuspendedException()
			: this(null, unchecked((int)0xE1000030), General.ExceptionStrings.AccountSuspendedException)
		{
			WriteEvent();
		}

		/// <summary>Contructs an instance of AccountSuspendedException</summary>
		/// <param name="innerException">Inner exception</param>
		public AccountSuspendedException(Exception innerException)
			: this(innerException, unchecked((int)0xE1000030), General.ExceptionStrings.AccountSuspendedException)
		{
			WriteEvent();
		}

		void WriteEvent()
		{
			string[] strings = new string[0];
			General.WriteEvent(General.EventLogName, General.EventSourceName, General.EventCategoryId, EventLogEntryType.Error, 0xC1000030L, strings, this);
		}

		///<summary>Asserts that condition is true or throws AccountSuspendedException.</summary>
		public static void Assert(bool condition)
		{
			if (!condition) throw new AccountSuspendedException();
		}
	}
}
