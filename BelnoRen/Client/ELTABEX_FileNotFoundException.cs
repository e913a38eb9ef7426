#pragma warning disable 0108, 1591
namespace BelnoRen.Client {
	using System;
	using System.CodeDom.Compiler;
	using System.Diagnostics;
	using System.Runtime.Serialization;
	using System.Security.Permissions;

	/// <summary>
	/// File not found
	/// </summary>
	[GeneratedCode("CSharpTest.Net.Generators", "2.0"), DebuggerNonUserCode, DebuggerStepThrough, Serializable]
	public sealed class ELTABEX_FileNotFoundException : BelnoRenException {
		internal ELTABEX_FileNotFoundException(SerializationInfo info, StreamingContext context) : base(info, context) {

		}
	
		internal static Exception Create(int hResult, string message){
			return new ELTABEX_FileNotFoundException(default(Exception), hResult, message);
		}

		private ELTABEX_FileNotFoundException(Exception innerException, int hResult, string message)
			:base(message, innerException) {
			this.HResult = hResult;
			this.HelpLink = SDK10.ExceptionStrings.HelpLinkFormat(HResult, GetType().FullName );
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ELTABEX_FileNotFoundException"/> class with the specified formatted message, which is inserted into the event log.
		/// </summary>
		public ELTABEX_FileNotFoundException() : this(default(Exception), unchecked((int)0xe1040013), SDK10.ExceptionStrings.ELTABEX_FileNotFoundException) {
			WriteEvent();
		}
		/// <summary>
		/// Initializes a new instance of the <see cref="ELTABEX_FileNotFoundException"/> class with the specified formatted message, which is inserted into the event log.
		/// </summary>
		/// <param name="innerException">The exception that is the cause of the current exception.</param>
		public ELTABEX_FileNotFoundException(Exception innerException) : this(innerException, unchecked((int)0xe1040013), SDK10.ExceptionStrings.ELTABEX_FileNotFoundException) {
			WriteEvent();
		}
		private void WriteEvent() {
			var strings = new string [0];
			SDK10.WriteEvent(SDK10.EventLogName, SDK10.EventSourceName, SDK10.EventCategoryId, EventLogEntryType.Error, 3238264851, strings, this);

		}
		/// <summary>
		/// Throws a ELTABEX_FileNotFoundException if the provided condition is false (or zero)
		/// </summary>
		public static void Assert(bool condition) {
			if (!condition)
				throw new ELTABEX_FileNotFoundException();
		}
	}

} // End Namespace
#pragma warning restore 0108, 1591
