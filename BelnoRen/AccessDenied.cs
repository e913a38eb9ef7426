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
	public sealed partial class AccessDenied : BelnoRenException
	{
		internal AccessDenied(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		internal static Exception Create(int hResult, string message)
		{
			return new AccessDenied(null, hResult, message);
		}

		AccessDenied(Exception innerException, int hResult, string message)
			: base(message, innerException)
		{
			this.HResult = hResult;
			base.HelpLink = General.ExceptionStrings.HelpLinkFormat(this.HResult, this.GetType().FullName);
		}

		/// <summary>Contructs an instance of AccessDenied</summary>
		public AccessDenied()
			: this(null, unchecked((int)0xA1000001), General.ExceptionStrings.AccessDenied)
		{
			WriteEvent();
		}

		/// <summary>Contructs an instance of AccessDenied</summary>
		/// <param name="innerException">Inner exception</param>
		public AccessDenied(Exception innerException)
			: this(innerException, unchecked((int)0xA1000001), General.ExceptionStrings.AccessDenied)
		{
			WriteEvent();
		}

		void WriteEvent()
		{
			string[] strings = new string[0];
			General.WriteEvent(General.EventLogName, General.EventSourceName, General.EventCategoryId, EventLogEntryType.Warning, 0x81000001L, strings, this);
		}

		///<summary>Asserts that condition is true or throws AccessDenied.</summary>
		public static void Assert(bool condition)
		{
			if (!condition) throw new AccessDenied();
		}

		public AccessDenied(string message) : this(message, null) { }
		/// <summary>Contructs an instance of AccessDenied</summary>
		/// <param name="message">Error message</param>
		/// <param name="innerException">Inner exception</param>
		public AccessDenied(string message, Exception innerException)
			: this(innerException, unchecked((int)0xA1000001), General.ExceptionStrings.SafeFormat(General.ExceptionStrings.AccessDenied_string_message_, message))
		{
			WriteEvent(message);
		}

		void WriteEvent(string message)
		{
			string[] strings = new string[1];
			strings[0] = General.ExceptionStrings.SafeFormat("{0}", message);
			General.WriteEvent(General.EventLogName, General.EventSourceName, General.EventCategoryId, EventLogEntryType.Warning, 0x8100001DL, strings, this);
		}

		///<summary>Asserts that condition is true or throws AccessDenied.</summary>
		public static void Assert(bool condition, string message)
		{
			if (!condition) throw new AccessDenied(message);
		}

		/// <summary>Returns the correct HTTP status code for the exception</summary>
		public override int HttpStatusCode { get { return 401; } }
	}
}
