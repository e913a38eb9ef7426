namespace BelnoRen.Client
{
	using System;
	using System.Diagnostics;
	using System.Runtime.Serialization;
	using System.Security.Permissions;
	using System.CodeDom.Compiler;

	/// <summary>
	/// Failed to read the Capture on Touch user settings
	/// </summary>
	[Serializable]
	[GeneratedCode("CSharpTest.Net.Generators", "2.0")]
	[DebuggerStepThrough]
	[DebuggerNonUserCode]
	public sealed class CaptureOnTouchUserSettingsNotFoundException : BelnoRenException
	{
		internal CaptureOnTouchUserSettingsNotFoundException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{ }

		internal static Exception Create(int hResult, string message)
		{
			return new CaptureOnTouchUserSettingsNotFoundException(null, hResult, message);
		}

		private CaptureOnTouchUserSettingsNotFoundException(Exception innerException, int hResult, string message)
			: base(message, innerException)
		{
			this.HResult = hResult;
			this.HelpLink = Client.ExceptionStrings.HelpLinkFormat(this.HResult, this.GetType().FullName);
		}

		/// <summary>
		/// Failed to read the Capture on Touch user settings
		/// </summary>
		public CaptureOnTouchUserSettingsNotFoundException()
			: this(null, unchecked((int)0xE1030040), Client.ExceptionStrings.CaptureOnTouchUserSettingsNotFoundException)
		{
			WriteEvent();
		}

		/// <summary>
		/// Failed to read the Capture on Touch user settings
		/// </summary>
		public CaptureOnTouchUserSettingsNotFoundException(Exception innerException)
			: this(innerException, unchecked((int)0xE1030040), Client.ExceptionStrings.CaptureOnTouchUserSettingsNotFoundException)
		{
			WriteEvent();
		}

		private void WriteEvent()
		{
			string[] strings = new string[] { };
			Client.WriteEvent(Client.EventLogName, Client.EventSourceName, Client.EventCategoryId, EventLogEntryType.Error, 0xC1030040, strings, this);
		}

		/// <summary>
		/// Asserts that a condition is true. If the condition is false this method throws this exception.
		/// </summary>
		public static void Assert(bool condition)
		{
			if (!condition)
				throw new CaptureOnTouchUserSettingsNotFoundException();
		}
	}
}
