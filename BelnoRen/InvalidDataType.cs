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
	public sealed partial class InvalidDataType : BelnoRenException
	{
		internal InvalidDataType(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		internal static Exception Create(int hResult, string message)
		{
			return new InvalidDataType(null, hResult, message);
		}

		InvalidDataType(Exception innerException, int hResult, string message)
			: base(message, innerException)
		{
			this.HResult = hResult;
			base.HelpLink = General.ExceptionStrings.HelpLinkFormat(this.HResult, this.GetType().FullName);
		}

		public InvalidDataType(object _0) : this(_0, null) { }
		/// <summary>Contructs an instance of InvalidDataType</summary>
		/// <param name="_0">No description available</param>
		/// <param name="innerException">Inner exception</param>
		public InvalidDataType(object _0, Exception innerException)
			: this(innerException, unchecked((int)0xE1000006), General.ExceptionStrings.SafeFormat(General.ExceptionStrings.InvalidDataType, _0))
		{
			WriteEvent(_0);
		}

		void WriteEvent( object _0)
		{
			string[] strings = new string[1];
			strings[0] = General.ExceptionStrings.SafeFormat("{0}", _0);
			General.WriteEvent(General.EventLogName, General.EventSourceName, General.EventCategoryId, EventLogEntryType.Error, 0xC1000006L, strings, this);
		}

		///<summary>Asserts that condition is true or throws InvalidDataType.</summary>
		public static void Assert(bool condition, object _0)
		{
			if (!condition) throw new InvalidDataType(_0);
		}
	}
}
