namespace BelnoRen.Server {
    using System;
    using System.Runtime.Serialization;
    using System.Diagnostics;
    using System.CodeDom.Compiler;
    using static BelnoRen.Server.Server;

    /// <summary>
    /// Exception class that represents the 0xE1020038 error condition.
    /// </summary>
    [Serializable]
    [DebuggerStepThrough]
    [DebuggerNonUserCode]
    [GeneratedCode("CSharpTest.Net.Generators", "2.0")]
    public sealed class CanNotRemoveBonusPackException : BelnoRenException {
        internal CanNotRemoveBonusPackException(SerializationInfo info, StreamingContext context)
            : base(info, context) { }
        internal static new Exception Create(int hResult, string message)
            { return new CanNotRemoveBonusPackException((Exception)null, hResult, message); }
        private CanNotRemoveBonusPackException(Exception innerException, int hResult, string message)
            : base(message, innerException)
        {
            this.HResult = hResult;
            this.HelpLink = ExceptionStrings.HelpLinkFormat(this.HResult, this.GetType().FullName);
        }

        /// <summary>
        /// Construct an instance of the CanNotRemoveBonusPackException exception.
        /// </summary>
        public CanNotRemoveBonusPackException()
            : this((Exception)null, unchecked((int)0xE1020038), ExceptionStrings.CanNotRemoveBonusPackException)
        {
            WriteEvent();
        }
        /// <summary>
        /// Construct an instance of the CanNotRemoveBonusPackException exception.
        /// </summary>
        public CanNotRemoveBonusPackException(Exception innerException)
            : this(innerException, unchecked((int)0xE1020038), ExceptionStrings.CanNotRemoveBonusPackException)
        {
            WriteEvent();
        }

        /// <summary>
        /// Writes an entry to the event log using the parameters from the associated message id.
        /// </summary>
        private void WriteEvent()
        {
            string[] insertionStrings = new string[0];
            Server.WriteEvent(EventLogName, EventSourceName, EventCategoryId, EventLogEntryType.Error, 0xC1020038, insertionStrings, this);
        }

        /// <summary>
        /// Throws an instance of CanNotRemoveBonusPackException if the condition is false;
        /// otherwise, does nothing.
        /// </summary>
        public static void Assert(bool condition)
        {
            if (!condition)
                throw new CanNotRemoveBonusPackException();
        }
    }
}
