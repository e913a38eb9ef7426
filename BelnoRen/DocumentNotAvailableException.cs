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
	public sealed class DocumentNotAvailableException : BelnoRenException
	{
		internal DocumentNotAvailableException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		internal static Exception Create(int hResult, string message)
		{
			return new DocumentNotAvailableException(null, hResult, message);
		}

		DocumentNotAvailableException(Exception innerException, int hResult, string message)
			: base(message, innerException)
		{
			this.HResult = hResult;
			base.HelpLink = General.ExceptionStrings.HelpLinkFormat(this.HResult, this.GetType().FullName);
		}

		/// <summary>Contructs an instance of DocumentNotAvailableException</summary>
		public DocumentNotAvailableException()
			: this(null, unchecked((int)0xE1000002), General.ExceptionStrings.DocumentNotAvailableException)
		{
			WriteEvent();
		}

		/// <summary>Contructs an instance of DocumentNotAvailableException</summary>
		/// <param name="innerException">Inner exception</param>
		public DocumentNotAvailableException(Exception innerException)
			: this(innerException, unchecked((int)0xE1000002), General.ExceptionStrings.DocumentNotAvailableException)
		{
			WriteEvent();
		}

		void WriteEvent()
		{
			string[] strings = new string[0];
			General.WriteEvent(General.EventLogName, General.EventSourceName, General.EventCategoryId, EventLogEntryType.Error, 0xC1000002L, strings, this);
		}

		///<summary>Asserts that condition is true or throws DocumentNotAvailableException.</summary>
		public static void Assert(bool condition)
		{
			if (!condition) throw new DocumentNotAvailableException();
		}

		/// <summary>Returns the exception's default message</summary>
		public static string GetMessage()
		{
			return General.ExceptionStrings.DocumentNotAvailableException;
		}
	}
}
