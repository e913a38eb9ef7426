namespace BelnoRen.Client
{
	using System;
	using System.Diagnostics;
	using System.Runtime.Serialization;
	using System.Security.Permissions;
	using System.CodeDom.Compiler;

	/// <summary>
	/// Failed to activate the Capture on Touch COM object
	/// </summary>
	[Serializable]
	[GeneratedCode("CSharpTest.Net.Generators", "2.0")]
	[DebuggerStepThrough]
	[DebuggerNonUserCode]
	public sealed class CaptureOnTouchComActivationException : BelnoRenException
	{
		internal CaptureOnTouchComActivationException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{ }

		internal static Exception Create(int hResult, string message)
		{
			return new CaptureOnTouchComActivationException(null, hResult, message);
		}

		private CaptureOnTouchComActivationException(Exception innerException, int hResult, string message)
			: base(message, innerException)
		{
			this.HResult = hResult;
			this.HelpLink = Client.ExceptionStrings.HelpLinkFormat(this.HResult, this.GetType().FullName);
		}

		/// <summary>
		/// Failed to activate the Capture on Touch COM object
		/// </summary>
		public CaptureOnTouchComActivationException()
			: this(null, unchecked((int)0xE103003F), Client.ExceptionStrings.CaptureOnTouchComActivationException)
		{
			WriteEvent();
		}

		/// <summary>
		/// Failed to activate the Capture on Touch COM object
		/// </summary>
		public CaptureOnTouchComActivationException(Exception innerException)
			: this(innerException, unchecked((int)0xE103003F), Client.ExceptionStrings.CaptureOnTouchComActivationException)
		{
			WriteEvent();
		}

		private void WriteEvent()
		{
			string[] strings = new string[] { };
			Client.WriteEvent(Client.EventLogName, Client.EventSourceName, Client.EventCategoryId, EventLogEntryType.Error, 0xC103003F, strings, this);
		}

		/// <summary>
		/// Asserts that a condition is true. If the condition is false this method throws this exception.
		/// </summary>
		public static void Assert(bool condition)
		{
			if (!condition)
				throw new CaptureOnTouchComActivationException();
		}
	}
}
