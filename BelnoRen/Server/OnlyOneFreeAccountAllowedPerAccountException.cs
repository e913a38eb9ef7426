namespace BelnoRen.Server {
    using System;
    using System.Runtime.Serialization;
    using System.Diagnostics;
    using System.CodeDom.Compiler;
    using static BelnoRen.Server.Server;

    /// <summary>
    /// Exception class that represents the 0xE1020043 error condition.
    /// </summary>
    [Serializable]
    [DebuggerStepThrough]
    [DebuggerNonUserCode]
    [GeneratedCode("CSharpTest.Net.Generators", "2.0")]
    public sealed class OnlyOneFreeAccountAllowedPerAccountException : BelnoRenException {
        internal OnlyOneFreeAccountAllowedPerAccountException(SerializationInfo info, StreamingContext context)
            : base(info, context) { }
        internal static new Exception Create(int hResult, string message)
            { return new OnlyOneFreeAccountAllowedPerAccountException((Exception)null, hResult, message); }
        private OnlyOneFreeAccountAllowedPerAccountException(Exception innerException, int hResult, string message)
            : base(message, innerException)
        {
            this.HResult = hResult;
            this.HelpLink = ExceptionStrings.HelpLinkFormat(this.HResult, this.GetType().FullName);
        }

        /// <summary>
        /// Construct an instance of the OnlyOneFreeAccountAllowedPerAccountException exception.
        /// </summary>
        public OnlyOneFreeAccountAllowedPerAccountException()
            : this((Exception)null, unchecked((int)0xE1020043), ExceptionStrings.OnlyOneFreeAccountAllowedPerAccountException)
        {
            WriteEvent();
        }
        /// <summary>
        /// Construct an instance of the OnlyOneFreeAccountAllowedPerAccountException exception.
        /// </summary>
        public OnlyOneFreeAccountAllowedPerAccountException(Exception innerException)
            : this(innerException, unchecked((int)0xE1020043), ExceptionStrings.OnlyOneFreeAccountAllowedPerAccountException)
        {
            WriteEvent();
        }

        /// <summary>
        /// Writes an entry to the event log using the parameters from the associated message id.
        /// </summary>
        private void WriteEvent()
        {
            string[] insertionStrings = new string[0];
            Server.WriteEvent(EventLogName, EventSourceName, EventCategoryId, EventLogEntryType.Error, 0xC1020043, insertionStrings, this);
        }

        /// <summary>
        /// Throws an instance of OnlyOneFreeAccountAllowedPerAccountException if the condition is false;
        /// otherwise, does nothing.
        /// </summary>
        public static void Assert(bool condition)
        {
            if (!condition)
                throw new OnlyOneFreeAccountAllowedPerAccountException();
        }
    }
}
