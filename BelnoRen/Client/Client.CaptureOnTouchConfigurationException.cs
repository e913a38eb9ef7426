namespace BelnoRen.Client
{
	using System;
	using System.Diagnostics;
	using System.Runtime.Serialization;
	using System.Security.Permissions;
	using System.CodeDom.Compiler;

	/// <summary>
	/// Unable to retreive capture on touch configuration data
	/// </summary>
	[Serializable]
	[GeneratedCode("CSharpTest.Net.Generators", "2.0")]
	[DebuggerStepThrough]
	[DebuggerNonUserCode]
	public sealed class CaptureOnTouchConfigurationException : BelnoRenException
	{
		internal CaptureOnTouchConfigurationException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{ }

		internal static Exception Create(int hResult, string message)
		{
			return new CaptureOnTouchConfigurationException(null, hResult, message);
		}

		private CaptureOnTouchConfigurationException(Exception innerException, int hResult, string message)
			: base(message, innerException)
		{
			this.HResult = hResult;
			this.HelpLink = Client.ExceptionStrings.HelpLinkFormat(this.HResult, this.GetType().FullName);
		}

		/// <summary>
		/// Unable to retreive capture on touch configuration data
		/// </summary>
		public CaptureOnTouchConfigurationException()
			: this(null, unchecked((int)0xE103003D), Client.ExceptionStrings.CaptureOnTouchConfigurationException)
		{
			WriteEvent();
		}

		/// <summary>
		/// Unable to retreive capture on touch configuration data
		/// </summary>
		public CaptureOnTouchConfigurationException(Exception innerException)
			: this(innerException, unchecked((int)0xE103003D), Client.ExceptionStrings.CaptureOnTouchConfigurationException)
		{
			WriteEvent();
		}

		private void WriteEvent()
		{
			string[] strings = new string[] { };
			Client.WriteEvent(Client.EventLogName, Client.EventSourceName, Client.EventCategoryId, EventLogEntryType.Error, 0xC103003D, strings, this);
		}

		/// <summary>
		/// Asserts that a condition is true. If the condition is false this method throws this exception.
		/// </summary>
		public static void Assert(bool condition)
		{
			if (!condition)
				throw new CaptureOnTouchConfigurationException();
		}
	}
}
