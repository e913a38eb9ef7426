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
	public sealed partial class FileAlreadyExistsException : BelnoRenException, INameCollisionException
	{
		internal FileAlreadyExistsException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		internal static Exception Create(int hResult, string message)
		{
			return new FileAlreadyExistsException(null, hResult, message);
		}

		FileAlreadyExistsException(Exception innerException, int hResult, string message)
			: base(message, innerException)
		{
			this.HResult = hResult;
			base.HelpLink = General.ExceptionStrings.HelpLinkFormat(this.HResult, this.GetType().FullName);
		}

		/// <summary>Contructs an instance of FileAlreadyExistsException</summary>
		public FileAlreadyExistsException()
			: this(null, unchecked((int)0xA1000003), General.ExceptionStrings.FileAlreadyExistsException)
		{
			WriteEvent();
		}

		/// <summary>Contructs an instance of FileAlreadyExistsException</summary>
		/// <param name="innerException">Inner exception</param>
		public FileAlreadyExistsException(Exception innerException)
			: this(innerException, unchecked((int)0xA1000003), General.ExceptionStrings.FileAlreadyExistsException)
		{
			WriteEvent();
		}

		void WriteEvent()
		{
			string[] strings = new string[0];
			General.WriteEvent(General.EventLogName, General.EventSourceName, General.EventCategoryId, EventLogEntryType.Warning, 0x81000003L, strings, this);
		}

		///<summary>Asserts that condition is true or throws FileAlreadyExistsException.</summary>
		public static void Assert(bool condition)
		{
			if (!condition) throw new FileAlreadyExistsException();
		}

		public FileAlreadyExistsException(string name) : this(name, null) { }
		/// <summary>Contructs an instance of FileAlreadyExistsException</summary>
		/// <param name="name">Name of the file</param>
		/// <param name="innerException">Inner exception</param>
		public FileAlreadyExistsException(string name, Exception innerException)
			: this(innerException, unchecked((int)0xA1000003), General.ExceptionStrings.SafeFormat(General.ExceptionStrings.FileAlreadyExistsException_string_name_, name))
		{
			WriteEvent(name);
		}

		void WriteEvent(string name)
		{
			string[] strings = new string[1];
			strings[0] = General.ExceptionStrings.SafeFormat("{0}", name);
			General.WriteEvent(General.EventLogName, General.EventSourceName, General.EventCategoryId, EventLogEntryType.Warning, 0x8100001CL, strings, this);
		}

		///<summary>Asserts that condition is true or throws FileAlreadyExistsException.</summary>
		public static void Assert(bool condition, string name)
		{
			if (!condition) throw new FileAlreadyExistsException(name);
		}
	}
}
