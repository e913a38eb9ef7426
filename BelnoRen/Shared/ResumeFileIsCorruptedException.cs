/*
 * Formats one argument into a fixed message, assigns a fixed HResult and HelpLink, and logs an
 * Error event whose single insertion string is that argument rendered as text. The one-argument
 * constructor chains to the two-argument one, which alone calls WriteEvent. Create and
 * deserialization build instances without logging.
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
    public sealed partial class ResumeFileIsCorruptedException : BelnoRenException
    {
        internal ResumeFileIsCorruptedException(SerializationInfo info, StreamingContext context) : base(info, context) { }
        internal static Exception Create(int hResult, string message)
        {
            return new ResumeFileIsCorruptedException(null, hResult, message);
        }
        ResumeFileIsCorruptedException(Exception innerException, int hResult, string message) : base(message, innerException)
        {
            this.HResult = hResult;
            HelpLink = ExceptionStrings.HelpLinkFormat(HResult, GetType().FullName);
        }

        public ResumeFileIsCorruptedException(object _0) : this(_0, null) { }
        /// <summary>
        /// The same _0 is used twice: it is formatted into the message here and formatted again on
        /// its own as the event's insertion string.
        /// </summary>
        public ResumeFileIsCorruptedException(object _0, Exception innerException) : this(innerException, -520028131, ExceptionStrings.SafeFormat(ExceptionStrings.ResumeFileIsCorruptedException, _0)) { WriteEvent(_0); }

        void WriteEvent(object _0)
        {
            string[] variables;
            // One entry per message argument; the array is built before logging and passed whole
            // to Shared.WriteEvent.
            variables = new string[] {
                ExceptionStrings.SafeFormat("{0}", _0),
            };
            Shared.WriteEvent(Shared.EventLogName, Shared.EventSourceName, Shared.EventCategoryId, EventLogEntryType.Error, 3238068253, variables, this);
        }
        /// <summary>
        /// Throw ResumeFileIsCorruptedException if the condition == false
        /// </summary>
        public static void Assert(bool condition, object _0)
        {
            if (!condition) throw new ResumeFileIsCorruptedException(_0);
        }
    }
}
