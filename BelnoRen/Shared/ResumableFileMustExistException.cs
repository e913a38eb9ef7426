/*
 * Reports one fixed error with a set HResult and writes it to the event log when created through
 * its public constructors or Assert. A private constructor holds the shared setup and assigns
 * HResult before HelpLink. Instances made by Create or by deserialization skip the event.
 */
using System;
using System.Configuration.Install;
using System.Runtime.Serialization;
using System.Security;
using System.Security.Permissions;
using System.Diagnostics;
using System.CodeDom.Compiler;
using static BelnoRen.Shared.Shared;

namespace BelnoRen.Shared
{
    [Serializable]
    [DebuggerStepThrough, DebuggerNonUserCode, GeneratedCode("CSharpTest.Net.Generators", "2.0")]
    public sealed class ResumableFileMustExistException : BelnoRenException
    {
        internal ResumableFileMustExistException(SerializationInfo info, StreamingContext context) : base(info, context) { }
        internal static Exception Create(int hResult, string message)
        {
            return new ResumableFileMustExistException(null, hResult, message);
        }
        ResumableFileMustExistException(Exception innerException, int hResult, string message) : base(message, innerException)
        {
            this.HResult = hResult;
            HelpLink = ExceptionStrings.HelpLinkFormat(HResult, GetType().FullName);
        }

        public ResumableFileMustExistException() : this(null, -520028132, ExceptionStrings.ResumableFileMustExistException) { WriteEvent(); }
        /// <summary>
        /// The inner exception only goes to the base constructor. The event written afterwards has
        /// no insertion strings and passes this exception itself.
        /// </summary>
        public ResumableFileMustExistException(Exception innerException) : this(innerException, -520028132, ExceptionStrings.ResumableFileMustExistException) { WriteEvent(); }

        void WriteEvent()
        {
            string[] variables = new string[] {
            };
            // EventLogName, EventSourceName and EventCategoryId come from the static import of
            // Shared, so every exception class here logs under the same log, source and category.
            Shared.WriteEvent(Shared.EventLogName, Shared.EventSourceName, Shared.EventCategoryId, EventLogEntryType.Error, 3238068252, variables, this);
        }
        /// <summary>
        /// Throw ResumableFileMustExistException if the condition == false
        /// </summary>
        public static void Assert(bool condition)
        {
            if (!condition) throw new ResumableFileMustExistException();
        }
    }
}
