#pragma warning disable 0108, 1591
namespace BelnoRen.Client {
	using System;
	using System.CodeDom.Compiler;
	using System.Diagnostics;
	using System.Runtime.Serialization;
	using System.Security.Permissions;

	/// <summary>
	/// BelnoRen server is currently down for maintenance
	/// </summary>
	[GeneratedCode("CSharpTest.Net.Generators", "2.0"), DebuggerNonUserCode, DebuggerStepThrough, Serializable]
	public sealed partial class ELTABEX_MaintenanceWindowException : BelnoRenException {
		internal ELTABEX_MaintenanceWindowException(SerializationInfo info, StreamingContext context) : base(info, context) {

		}
	
		internal static Exception Create(int hResult, string message){
			return new ELTABEX_MaintenanceWindowException(default(Exception), hResult, message);
		}

		private ELTABEX_MaintenanceWindowException(Exception innerException, int hResult, string message)
			:base(message, innerException) {
			this.HResult = hResult;
			this.HelpLink = SDK10.ExceptionStrings.HelpLinkFormat(HResult, GetType().FullName );
		}

		public ELTABEX_MaintenanceWindowException(object _0) : this(_0, null) { }
		/// <summary>
		/// Initializes a new instance of the <see cref="ELTABEX_MaintenanceWindowException"/> class with the specified formatted message, which is inserted into the event log.
		/// </summary>
		/// <param name="0">formatted message</param>
		/// <param name="innerException">The exception that is the cause of the current exception.</param>
		public ELTABEX_MaintenanceWindowException(object _0, Exception innerException) : this(innerException, unchecked((int)0xe104000c), SDK10.ExceptionStrings.SafeFormat(SDK10.ExceptionStrings.ELTABEX_MaintenanceWindowException, _0)) {
			WriteEvent(_0);
		}
		private void WriteEvent(object _0) {
			var strings = new[] { SDK10.ExceptionStrings.SafeFormat("{0}", _0) };
			SDK10.WriteEvent(SDK10.EventLogName, SDK10.EventSourceName, SDK10.EventCategoryId, EventLogEntryType.Error, 3238264844, strings, this);

		}
		/// <summary>
		/// Throws a ELTABEX_MaintenanceWindowException if the provided condition is false (or zero)
		/// </summary>
		public static void Assert(bool condition, object _0) {
			if (!condition)
				throw new ELTABEX_MaintenanceWindowException(_0);
		}
	}

} // End Namespace
#pragma warning restore 0108, 1591
