namespace BelnoRen.Client
{
	using System;
	using System.Diagnostics;
	using System.Runtime.Serialization;
	using System.Security.Permissions;
	using System.CodeDom.Compiler;

	/// <summary>
	/// Unable to retreive Capture on Touch update URI
	/// </summary>
	[Serializable]
	[GeneratedCode("CSharpTest.Net.Generators", "2.0")]
	[DebuggerStepThrough]
	[DebuggerNonUserCode]
	public sealed class FetchUpdateUriException : BelnoRenException
	{
		internal FetchUpdateUriException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{ }

		internal static Exception Create(int hResult, string message)
		{
			return new FetchUpdateUriException(null, hResult, message);
		}

		private FetchUpdateUriException(Exception innerException, int hResult, string message)
			: base(message, innerException)
		{
			this.HResult = hResult;
			this.HelpLink = Client.ExceptionStrings.HelpLinkFormat(this.HResult, this.GetType().FullName);
		}

		/// <summary>
		/// Unable to retreive Capture on Touch update URI
		/// </summary>
		public FetchUpdateUriException()
			: this(null, unchecked((int)0xE1030041), Client.ExceptionStrings.FetchUpdateUriException)
		{
			WriteEvent();
		}

		/// <summary>
		/// Unable to retreive Capture on Touch update URI
		/// </summary>
		public FetchUpdateUriException(Exception innerException)
			: this(innerException, unchecked((int)0xE1030041), Client.ExceptionStrings.FetchUpdateUriException)
		{
			WriteEvent();
		}

		private void WriteEvent()
		{
			string[] strings = new string[] { };
			Client.WriteEvent(Client.EventLogName, Client.EventSourceName, Client.EventCategoryId, EventLogEntryType.Error, 0xC1030041, strings, this);
		}

		/// <summary>
		/// Asserts that a condition is true. If the condition is false this method throws this exception.
		/// </summary>
		public static void Assert(bool condition)
		{
			if (!condition)
				throw new FetchUpdateUriException();
		}
	}
}
