namespace BelnoRen
{
	using System;
	using System.Diagnostics;
	using System.Runtime.Serialization;

	[Serializable]
	[System.CodeDom.Compiler.GeneratedCode("CSharpTest.Net.Generators", "2.0")]
	[DebuggerStepThrough]
	[DebuggerNonUserCode]
	public sealed class AccountClosedException : BelnoRenException
	{
		internal AccountClosedException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		internal static Exception Create(int hResult, string message)
		{
			return new AccountClosedException(null, hResult, message);
		}

		AccountClosedException(Exception innerException, int hResult, string message)
			: base(message, innerException)
		{
			this.HResult = hResult;
			base.HelpLink = General.ExceptionStrings.HelpLinkFormat(this.HResult, this.GetType().FullName);
		}

		/// <summary>Contructs an instance of AccountClosedException</summary>
		public AccountClosedException()
			: this(null, unchecked((int)0xE100002E), General.ExceptionStrings.AccountClosedException)
		{
			WriteEvent();
		}

		/// <summary>Contructs an instance of AccountClosedException</summary>
		/// <param name="innerException">Inner exception</param>
		public AccountClosedException(Exception innerException)
			: this(innerException, unchecked((int)0xE100002E), General.ExceptionStrings.AccountClosedException)
		{
			WriteEvent();
		}

		void WriteEvent()
		{
			string[] strings = new string[0];
			General.WriteEvent(General.EventLogName, General.EventSourceName, General.EventCategoryId, EventLogEntryType.Error, 0xC100002EL, strings, this);
		}

		///<summary>Asserts that condition is true or throws AccountClosedException.</summary>
		public static void Assert(bool condition)
		{
			if (!condition) throw new AccountClosedException();
		}
	}
}
