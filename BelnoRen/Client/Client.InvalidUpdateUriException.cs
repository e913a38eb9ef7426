namespace BelnoRen.Client
{
	using System;
	using System.Diagnostics;
	using System.Runtime.Serialization;
	using System.Security.Permissions;
	using System.CodeDom.Compiler;

	/// <summary>
	/// Capture on Touch update URI is invalid
	/// </summary>
	[Serializable]
	[GeneratedCode("CSharpTest.Net.Generators", "2.0")]
	[DebuggerStepThrough]
	[DebuggerNonUserCode]
	public sealed partial class InvalidUpdateUriException : BelnoRenException
	{
		internal InvalidUpdateUriException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{ }

		internal static Exception Create(int hResult, string message)
		{
			return new InvalidUpdateUriException(null, hResult, message);
		}

		private InvalidUpdateUriException(Exception innerException, int hResult, string message)
			: base(message, innerException)
		{
			this.HResult = hResult;
			this.HelpLink = Client.ExceptionStrings.HelpLinkFormat(this.HResult, this.GetType().FullName);
		}

		public InvalidUpdateUriException(object _0) : this(_0, null) { }
		/// <summary>
		/// Capture on Touch update URI is invalid
		/// </summary>
		public InvalidUpdateUriException(object _0, Exception innerException)
			: this(innerException, unchecked((int)0xE1030042), Client.ExceptionStrings.SafeFormat(Client.ExceptionStrings.InvalidUpdateUriException, _0))
		{
			WriteEvent(_0);
		}

		private void WriteEvent(object _0)
		{
			string[] strings = new string[] { Client.ExceptionStrings.SafeFormat("{0}", _0) };
			Client.WriteEvent(Client.EventLogName, Client.EventSourceName, Client.EventCategoryId, EventLogEntryType.Error, 0xC1030042, strings, this);
		}

		/// <summary>
		/// Asserts that a condition is true. If the condition is false this method throws this exception.
		/// </summary>
		public static void Assert(bool condition, object _0)
		{
			if (!condition)
				throw new InvalidUpdateUriException(_0);
		}
	}
}
