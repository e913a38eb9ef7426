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
	public sealed class MaintenanceException : BelnoRenException
	{
		internal MaintenanceException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		internal static Exception Create(int hResult, string message)
		{
			return new MaintenanceException(null, hResult, message);
		}

		MaintenanceException(Exception innerException, int hResult, string message)
			: base(message, innerException)
		{
			this.HResult = hResult;
			base.HelpLink = General.ExceptionStrings.HelpLinkFormat(this.HResult, this.GetType().FullName);
		}

		/// <summary>Contructs an instance of MaintenanceException</summary>
		public MaintenanceException()
			: this(null, unchecked((int)0xE1000009), General.ExceptionStrings.MaintenanceException)
		{
			WriteEvent();
		}

		/// <summary>Contructs an instance of MaintenanceException</summary>
		/// <param name="innerException">Inner exception</param>
		public MaintenanceException(Exception innerException)
			: this(innerException, unchecked((int)0xE1000009), General.ExceptionStrings.MaintenanceException)
		{
			WriteEvent();
		}

		void WriteEvent()
		{
			string[] strings = new string[0];
			General.WriteEvent(General.EventLogName, General.EventSourceName, General.EventCategoryId, EventLogEntryType.Information, 0x41000009L, strings, this);
		}

		///<summary>Asserts that condition is true or throws MaintenanceException.</summary>
		public static void Assert(bool condition)
		{
			if (!condition) throw new MaintenanceException();
		}
	}
}
