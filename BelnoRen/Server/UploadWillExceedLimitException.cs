namespace BelnoRen.Server {
    using System;
    using System.Runtime.Serialization;
    using System.Diagnostics;
    using System.CodeDom.Compiler;
    using static BelnoRen.Server.Server;

    /// <summary>
    /// Exception class that represents the 0xE1020049 error condition.
    /// </summary>
    [Serializable]
    [DebuggerStepThrough]
    [DebuggerNonUserCode]
    [GeneratedCode("CSharpTest.Net.Generators", "2.0")]
    public sealed partial class UploadWillExceedLimitException : BelnoRenException {
        internal UploadWillExceedLimitException(SerializationInfo info, StreamingContext context)
            : base(info, context) { }
        internal static new Exception Create(int hResult, string message)
            { return new UploadWillExceedLimitException((Exception)null, hResult, message); }
        private UploadWillExceedLimitException(Exception innerException, int hResult, string message)
            : base(message, innerException)
        {
            this.HResult = hResult;
            this.HelpLink = ExceptionStrings.HelpLinkFormat(this.HResult, this.GetType().FullName);
        }

        public UploadWillExceedLimitException(object _0, object _1, object _2) : this(_0, _1, _2, null) { }
        /// <summary>
        /// Construct an instance of the UploadWillExceedLimitException exception.
        /// </summary>
        public UploadWillExceedLimitException(object _0, object _1, object _2, Exception innerException)
            : this(innerException, unchecked((int)0xE1020049), ExceptionStrings.SafeFormat(ExceptionStrings.UploadWillExceedLimitException, _0, _1, _2))
        { WriteEvent(_0, _1, _2); }

        /// <summary>
        /// Writes an entry to the event log using the parameters from the associated message id.
        /// </summary>
        private void WriteEvent(object _0, object _1, object _2)
        {
            string[] insertionStrings = new string[] { ExceptionStrings.SafeFormat("{0}", _0), ExceptionStrings.SafeFormat("{0}", _1), ExceptionStrings.SafeFormat("{0}", _2) };
            Server.WriteEvent(EventLogName, EventSourceName, EventCategoryId, EventLogEntryType.Error, 0xC1020049, insertionStrings, this);
        }

        /// <summary>
        /// Throws an instance of UploadWillExceedLimitException if the condition is false;
        /// otherwise, does nothing.
        /// </summary>
        public static void Assert(bool condition, object _0, object _1, object _2)
        {
            if (!condition)
                throw new UploadWillExceedLimitException(_0, _1, _2);
        }
    }
}
