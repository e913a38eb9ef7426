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
	public sealed class FolderAlreadyExistsException : BelnoRenException, INameCollisionException
	{
		internal FolderAlreadyExistsException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		internal static Exception Create(int hResult, string message)
		{
			return new FolderAlreadyExistsException(null, hResult, message);
		}

		FolderAlreadyExistsException(Exception innerException, int hResult, string message)
			: base(message, innerException)
		{
			this.HResult = hResult;
			base.HelpLink = General.ExceptionStrings.HelpLinkFormat(this.HResult, this.GetType().FullName);
		}

		/// <summary>Contructs an instance of FolderAlreadyExistsException</summary>
		public FolderAlreadyExistsException()
			: this(null, unchecked((int)0xA1000004), General.ExceptionStrings.FolderAlreadyExistsException)
		{
			WriteEvent();
		}

		/// <summary>Contructs an instance of FolderAlreadyExistsException</summary>
		/// <param name="innerException">Inner exception</param>
		public FolderAlreadyExistsException(Exception innerException)
			: this(innerException, unchecked((int)0xA1000004), General.ExceptionStrings.FolderAlreadyExistsException)
		{
			WriteEvent();
		}

		void WriteEvent()
		{
			string[] strings = new string[0];
			General.WriteEvent(General.EventLogName, General.EventSourceName, General.EventCategoryId, EventLogEntryType.Warning, 0x81000004L, strings, this);
		}

		///<summary>Asserts that condition is true or throws FolderAlreadyExistsException.</summary>
		public static void Assert(bool condition)
		{
			if (!condition) throw new FolderAlreadyExistsException();
		}
	}
}
