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
	public sealed class ObjectAlreadyExists : BelnoRenException, INameCollisionException
	{
		internal ObjectAlreadyExists(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		internal static Exception Create(int hResult, string message)
		{
			return new ObjectAlreadyExists(null, hResult, message);
		}

		ObjectAlreadyExists(Exception innerException, int hResult, string message)
			: base(message, innerException)
		{
			this.HResult = hResult;
			base.HelpLink = General.ExceptionStrings.HelpLinkFormat(this.HResult, this.GetType().FullName);
		}

		/// <summary>Contructs an instance of ObjectAlreadyExists</summary>
		public ObjectAlreadyExists()
			: this(null, unchecked((int)0xA100000A), General.ExceptionStrings.ObjectAlreadyExists)
		{
			WriteEvent();
		}

		/// <summary>Contructs an instance of ObjectAlreadyExists</summary>
		/// <param name="innerException">Inner exception</param>
		public ObjectAlreadyExists(Exception innerException)
			: this(innerException, unchecked((int)0xA100000A), General.ExceptionStrings.ObjectAlreadyExists)
		{
			WriteEvent();
		}

		void WriteEvent()
		{
			string[] strings = new string[0];
			General.WriteEvent(General.EventLogName, General.EventSourceName, General.EventCategoryId, EventLogEntryType.Warning, 0x8100000AL, strings, this);
		}

		///<summary>Asserts that condition is true or throws ObjectAlreadyExists.</summary>
		public static void Assert(bool condition)
		{
			if (!condition) throw new ObjectAlreadyExists();
		}
	}
}
