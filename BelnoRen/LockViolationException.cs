namespace BelnoRen
{
	using System;
	using System.Diagnostics;
	using System.Diagnostics.CodeAnalysis;
	using System.Runtime.Serialization;
	using System.Security.Permissions;

	[Serializable]
	[System.CodeDom.Compiler.GeneratedCode("CSharpTest.Net.Generators", "2.0")]
	[DebuggerStepThrough]
	[DebuggerNonUserCode]
	public sealed class LockViolationException : BelnoRenException
	{
		internal LockViolationException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		internal static Exception Create(int hResult, string message)
		{
			return new LockViolationException(null, hResult, message);
		}

		LockViolationException(Exception innerException, int hResult, string message)
			: base(message, innerException)
		{
			this.HResult = hResult;
			base.HelpLink = General.ExceptionStrings.HelpLinkFormat(this.HResult, this.GetType().FullName);
		}

		/// <summary>Contructs an instance of LockViolationException</summary>
		public LockViolationException()
			: this(null, unchecked((int)0xA1000008), General.ExceptionStrings.LockViolationException)
		{
			WriteEvent();
		}

		/// <summary>Contructs an instance of LockViolationException</summary>
		/// <param name="innerException">Inner exception</param>
		public LockViolationException(Exception innerException)
			: this(innerException, unchecked((int)0xA1000008), General.ExceptionStrings.LockViolationException)
		{
			WriteEvent();
		}

		void WriteEvent()
		{
			string[] strings = new string[0];
			General.WriteEvent(General.EventLogName, General.EventSourceName, General.EventCategoryId, EventLogEntryType.Warning, 0x81000008L, strings, this);
		}

		///<summary>Asserts that condition is true or throws LockViolationException.</summary>
		public static void Assert(bool condition)
		{
			if (!condition) throw new LockViolationException();
		}
	}
}
