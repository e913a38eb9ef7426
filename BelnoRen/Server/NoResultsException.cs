namespace BelnoRen.Server {
    using System;
    using System.Runtime.Serialization;
    using System.Diagnostics;
    using System.CodeDom.Compiler;
    using static BelnoRen.Server.Server;

    /// <summary>
    /// Exception class that represents the 0xE1020041 error condition.
    /// </summary>
    [Serializable]
    [DebuggerStepThrough]
    [DebuggerNonUserCode]
    [GeneratedCode("CSharpTest.Net.Generators", "2.0")]
    public sealed class NoResultsException : BelnoRenException {
        internal NoResultsException(SerializationInfo info, StreamingContext context)
            : base(info, context) { }
        internal static new Exception Create(int hResult, string message)
            { return new NoResultsException((Exception)null, hResult, message); }
        private NoResultsException(Exception innerException, int hResult, string message)
            : base(message, innerException)
        {
            this.HResult = hResult;
            this.HelpLink = ExceptionStrings.HelpLinkFormat(this.HResult, this.GetType().FullName);
        }

        /// <summary>
        /// Construct an instance of the NoResultsException exception.
        /// </summary>
        public NoResultsException()
            : this((Exception)null, unchecked((int)0xE1020041), ExceptionStrings.NoResultsException)
        {
            WriteEvent();
        }
        /// <summary>
        /// Construct an instance of the NoResultsException exception.
        /// </summary>
        public NoResultsException(Exception innerException)
            : this(innerException, unchecked((int)0xE1020041), ExceptionStrings.NoResultsException)
        {
            WriteEvent();
        }

        /// <summary>
        /// Writes an entry to the event log using the parameters from the associated message id.
        /// </summary>
        private void WriteEvent()
        {
            string[] insertionStrings = new string[0];
            Server.WriteEvent(EventLogName, EventSourceName, EventCategoryId, EventLogEntryType.Error, 0xC1020041, insertionStrings, this);
        }

        /// <summary>
        /// Throws an instance of NoResultsException if the condition is false;
        /// otherwise, does nothing.
        /// </summary>
        public static void Assert(bool condition)
        {
            if (!condition)
                throw new NoResultsException();
        }
    }
}
