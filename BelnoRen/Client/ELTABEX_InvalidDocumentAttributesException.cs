#pragma warning disable 0108, 1591
namespace BelnoRen.Client {
	using System;
	using System.CodeDom.Compiler;
	using System.Diagnostics;
	using System.Runtime.Serialization;
	using System.Security.Permissions;

	/// <summary>
	/// Invalid document attributes were provided
	/// </summary>
	[GeneratedCode("CSharpTest.Net.Generators", "2.0"), DebuggerNonUserCode, DebuggerStepThrough, Serializable]
	public sealed partial class ELTABEX_InvalidDocumentAttributesException : BelnoRenException {
		internal ELTABEX_InvalidDocumentAttributesException(SerializationInfo info, StreamingContext context) : base(info, context) {

		}
	
		internal static Exception Create(int hResult, string message){
			return new ELTABEX_InvalidDocumentAttributesException(default(Exception), hResult, message);
		}

		private ELTABEX_InvalidDocumentAttributesException(Exception innerException, int hResult, string message)
			:base(message, innerException) {
			this.HResult = hResult;
			this.HelpLink = SDK10.ExceptionStrings.HelpLinkFormat(HResult, GetType().FullName );
		}

		public ELTABEX_InvalidDocumentAttributesException(object _0) : this(_0, null) { }
		/// <summary>
		/// Initializes a new instance of the <see cref="ELTABEX_InvalidDocumentAttributesException"/> class with the specified formatted message, which is inserted into the event log.
		/// </summary>
		/// <param name="0">formatted message</param>
		/// <param name="innerException">The exception that is the cause of the current exception.</param>
		public ELTABEX_InvalidDocumentAttributesException(object _0, Exception innerException) : this(innerException, unchecked((int)0xe104000d), SDK10.ExceptionStrings.SafeFormat(SDK10.ExceptionStrings.ELTABEX_InvalidDocumentAttributesException, _0)) {
			WriteEvent(_0);
		}
		private void WriteEvent(object _0) {
			var strings = new[] { SDK10.ExceptionStrings.SafeFormat("{0}", _0) };
			SDK10.WriteEvent(SDK10.EventLogName, SDK10.EventSourceName, SDK10.EventCategoryId, EventLogEntryType.Error, 3238264845, strings, this);

		}
		/// <summary>
		/// Throws a ELTABEX_InvalidDocumentAttributesException if the provided condition is false (or zero)
		/// </summary>
		public static void Assert(bool condition, object _0) {
			if (!condition)
				throw new ELTABEX_InvalidDocumentAttributesException(_0);
		}
	}

} // End Namespace
#pragma warning restore 0108, 1591
