namespace BelnoRen.Client
{
	using System;
	using System.Diagnostics;
	using System.Runtime.Serialization;
	using System.Security.Permissions;
	using System.CodeDom.Compiler;

	/// <summary>
	/// No supported Capture on Touch installation could be detected on this machine
	/// </summary>
	[Serializable]
	[GeneratedCode("CSharpTest.Net.Generators", "2.0")]
	[DebuggerStepThrough]
	[DebuggerNonUserCode]
	public sealed class CaptureOnTouchInstallationNotFoundException : BelnoRenException
	{
		internal CaptureOnTouchInstallationNotFoundException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{ }

		internal static Exception Create(int hResult, string message)
		{
			return new CaptureOnTouchInstallationNotFoundException(null, hResult, message);
		}

		private CaptureOnTouchInstallationNotFoundException(Exception innerException, int hResult, string message)
			: base(message, innerException)
		{
			this.HResult = hResult;
			this.HelpLink = Client.ExceptionStrings.HelpLinkFormat(this.HResult, this.GetType().FullName);
		}

		/// <summary>
		/// No supported Capture on Touch installation could be detected on this machine
		/// </summary>
		public CaptureOnTouchInstallationNotFoundException()
			: this(null, unchecked((int)0xE103003E), Client.ExceptionStrings.CaptureOnTouchInstallationNotFoundException)
		{
			WriteEvent();
		}

		/// <summary>
		/// No supported Capture on Touch installation could be detected on this machine
		/// </summary>
		public CaptureOnTouchInstallationNotFoundException(Exception innerException)
			: this(innerException, unchecked((int)0xE103003E), Client.ExceptionStrings.CaptureOnTouchInstallationNotFoundException)
		{
			WriteEvent();
		}

		private void WriteEvent()
		{
			string[] strings = new string[] { };
			Client.WriteEvent(Client.EventLogName, Client.EventSourceName, Client.EventCategoryId, EventLogEntryType.Error, 0xC103003E, strings, this);
		}

		/// <summary>
		/// Asserts that a condition is true. If the condition is false this method throws this exception.
		/// </summary>
		public static void Assert(bool condition)
		{
			if (!condition)
				throw new CaptureOnTouchInstallationNotFoundException();
		}
	}
}
