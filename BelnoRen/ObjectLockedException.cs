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
	public sealed class ObjectLockedException : BelnoRenException
	{
		internal ObjectLockedException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		internal static Exception Create(int hResult, string message)
		{
			return new ObjectLockedException(null, hResult, message);
		}

		ObjectLockedException(Exception innerException, int hResult, string message)
			: base(message, innerException)
		{
			this.HResult = hResult;
			base.HelpLink = General.ExceptionStrings.HelpLinkFormat(this.HResult, this.GetType().FullName);
		}

		/// <summary>Contructs an instance of ObjectLockedException</summary>
		public ObjectLockedException()
			: this(null, unchecked((int)0xE100000B), General.ExceptionStrings.ObjectLockedException)
		{
			WriteEvent();
		}

		/// <summary>Contructs an instance of ObjectLockedException</summary>
		/// <param name="innerException">Inner exception</param>
		public ObjectLockedException(Exception innerException)
			: this(innerException, unchecked((int)0xE100000B), General.ExceptionStrings.ObjectLockedException)
		{
			WriteEvent();
		}

		void WriteEvent()
		{
			string[] strings = new string[0];
			General.WriteEvent(General.EventLogName, General.EventSourceName, General.EventCategoryId, EventLogEntryType.Error, 0xC100000BL, strings, this);
		}

		///<summary>Asserts that condition is true or throws ObjectLockedException.</summary>
		public static void Assert(bool condition)
		{
			if (!condition) throw new ObjectLockedException();
		}
	}
}
