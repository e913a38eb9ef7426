namespace BelnoRen.Server {
    using System;
    using System.Runtime.Serialization;
    using System.Diagnostics;
    using System.CodeDom.Compiler;
    using static BelnoRen.Server.Server;

    /// <summary>
    /// Exception class that represents the 0xE1020045 error condition.
    /// </summary>
    [Serializable]
    [DebuggerStepThrough]
    [DebuggerNonUserCode]
    [GeneratedCode("CSharpTest.Net.Generators", "2.0")]
    public sealed class SmartAdvisorQualificationRequiredException : BelnoRenException {
        internal SmartAdvisorQualificationRequiredException(SerializationInfo info, StreamingContext context)
            : base(info, context) { }
        internal static new Exception Create(int hResult, string message)
            { return new SmartAdvisorQualificationRequiredException((Exception)null, hResult, message); }
        private SmartAdvisorQualificationRequiredException(Exception innerException, int hResult, string message)
            : base(message, innerException)
        {
            this.HResult = hResult;
            this.HelpLink = ExceptionStrings.HelpLinkFormat(this.HResult, this.GetType().FullName);
        }

        /// <summary>
        /// Construct an instance of the SmartAdvisorQualificationRequiredException exception.
        /// </summary>
        public SmartAdvisorQualificationRequiredException()
            : this((Exception)null, unchecked((int)0xE1020045), ExceptionStrings.SmartAdvisorQualificationRequiredException)
        {
            WriteEvent();
        }
        /// <summary>
        /// Construct an instance of the SmartAdvisorQualificationRequiredException exception.
        /// </summary>
        public SmartAdvisorQualificationRequiredException(Exception innerException)
            : this(innerException, unchecked((int)0xE1020045), ExceptionStrings.SmartAdvisorQualificationRequiredException)
        {
            WriteEvent();
        }

        /// <summary>
        /// Writes an entry to the event log using the parameters from the associated message id.
        /// </summary>
        private void WriteEvent()
        {
            string[] insertionStrings = new string[0];
            Server.WriteEvent(EventLogName, EventSourceName, EventCategoryId, EventLogEntryType.Error, 0xC1020045, insertionStrings, this);
        }

        /// <summary>
        /// Throws an instance of SmartAdvisorQualificationRequiredException if the condition is false;
        /// otherwise, does nothing.
        /// </summary>
        public static void Assert(bool condition)
        {
            if (!condition)
                throw new SmartAdvisorQualificationRequiredException();
        }
    }
}
