/*
 * Wraps a task error about one argument in an exception with a fixed HResult and HelpLink, and
 * logs it as soon as a public constructor finishes. The one-argument constructor passes a null
 * inner exception to the two-argument one, which formats the message and writes the event. Create
 * skips logging and takes its HResult from the caller.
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
    public sealed partial class TaskNotRunningException : BelnoRenException
    {
        internal TaskNotRunningException(SerializationInfo info, StreamingContext context) : base(info, context) { }
        internal static Exception Create(int hResult, string message)
        {
            return new TaskNotRunningException(null, hResult, message);
        }
        /// <summary>
        /// All non-serialization paths meet here. HelpLink is derived from the HResult just stored,
        /// whether that value is fixed or came through Create.
        /// </summary>
        TaskNotRunningException(Exception innerException, int hResult, string message) : base(message, innerException)
        {
            this.HResult = hResult;
            HelpLink = ExceptionStrings.HelpLinkFormat(HResult, GetType().FullName);
        }

        public TaskNotRunningException(object _0) : this(_0, null) { }
        public TaskNotRunningException(object _0, Exception innerException) : this(innerException, -520028127, ExceptionStrings.SafeFormat(ExceptionStrings.TaskNotRunningException, _0)) { WriteEvent(_0); }

        void WriteEvent(object _0)
        {
            string[] variables;
            // The argument is formatted separately from the message, so the event gets the bare
            // value rather than the full sentence.
            variables = new string[] {
                ExceptionStrings.SafeFormat("{0}", _0),
            };
            Shared.WriteEvent(Shared.EventLogName, Shared.EventSourceName, Shared.EventCategoryId, EventLogEntryType.Error, 3238068257, variables, this);
        }
        /// <summary>
        /// Throw TaskNotRunningException if the condition == false
        /// </summary>
        public static void Assert(bool condition, object _0)
        {
            if (!condition) throw new TaskNotRunningException(_0);
        }
    }
}
