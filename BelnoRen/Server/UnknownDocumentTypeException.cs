namespace BelnoRen.Server {
    using System;
    using System.Runtime.Serialization;
    using System.Diagnostics;
    using System.CodeDom.Compiler;
    using static BelnoRen.Server.Server;

    /// <summary>
    /// Exception class that represents the 0xE1020048 error condition.
    /// </summary>
    [Serializable]
    [DebuggerStepThrough]
    [DebuggerNonUserCode]
    [GeneratedCode("CSharpTest.Net.Generators", "2.0")]
    public sealed partial class UnknownDocumentTypeException : BelnoRenException {
        internal UnknownDocumentTypeException(SerializationInfo info, StreamingContext context)
            : base(info, context) { }
        internal static new Exception Create(int hResult, string message)
            { return new UnknownDocumentTypeException((Exception)null, hResult, message); }
        private UnknownDocumentTypeException(Exception innerException, int hResult, string message)
            : base(message, innerException)
        {
            this.HResult = hResult;
            this.HelpLink = ExceptionStrings.HelpLinkFormat(this.HResult, this.GetType().FullName);
        }

        public UnknownDocumentTypeException(object _0) : this(_0, null) { }
        /// <summary>
        /// Construct an instance of the UnknownDocumentTypeException exception.
        /// </summary>
        public UnknownDocumentTypeException(object _0, Exception innerException)
            : this(innerException, unchecked((int)0xE1020048), ExceptionStrings.SafeFormat(ExceptionStrings.UnknownDocumentTypeException, _0))
        { WriteEvent(_0); }

        /// <summary>
        /// Writes an entry to the event log using the parameters from the associated message id.
        /// </summary>
        private void WriteEvent(object _0)
        {
            string[] insertionStrings = new string[] { ExceptionStrings.SafeFormat("{0}", _0) };
            Server.WriteEvent(EventLogName, EventSourceName, EventCategoryId, EventLogEntryType.Error, 0xC1020048, insertionStrings, this);
        }

        /// <summary>
        /// Throws an instance of UnknownDocumentTypeException if the condition is false;
        /// otherwise, does nothing.
        /// </summary>
        public static void Assert(bool condition, object _0)
        {
            if (!condition)
                throw new UnknownDocumentTypeException(_0);
        }
    }
}
