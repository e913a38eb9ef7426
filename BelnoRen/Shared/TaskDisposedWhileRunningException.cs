/*
 * Signals a task error about one argument and records it in the event log at construction. Message
 * formatting, the fixed HResult and the HelpLink are handled by a private constructor. The public
 * constructor body then calls WriteEvent with the argument rendered as text. Create and
 * deserialization bypass that logging.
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
    public sealed partial class TaskDisposedWhileRunningException : BelnoRenException
    {
        internal TaskDisposedWhileRunningException(SerializationInfo info, StreamingContext context) : base(info, context) { }
        internal static Exception Create(int hResult, string message)
        {
            return new TaskDisposedWhileRunningException(null, hResult, message);
        }
        /// <summary>
        /// Sets no event; only the public constructors log, so any new public constructor must also
        /// call WriteEvent to keep that behavior.
        /// </summary>
        TaskDisposedWhileRunningException(Exception innerException, int hResult, string message) : base(message, innerException)
        {
            this.HResult = hResult;
            HelpLink = ExceptionStrings.HelpLinkFormat(HResult, GetType().FullName);
        }

        public TaskDisposedWhileRunningException(object _0) : this(_0, null) { }
        /// <summary>
        /// The base message is formatted first; WriteEvent follows in the body, so the event sees
        /// the finished message, HResult and HelpLink.
        /// </summary>
        public TaskDisposedWhileRunningException(object _0, Exception innerException) : this(innerException, -520028128, ExceptionStrings.SafeFormat(ExceptionStrings.TaskDisposedWhileRunningException, _0)) { WriteEvent(_0); }

        void WriteEvent(object _0)
        {
            string[] variables;
            variables = new string[] {
                ExceptionStrings.SafeFormat("{0}", _0),
            };
            // Error is the entry type for every event written by these classes.
            Shared.WriteEvent(Shared.EventLogName, Shared.EventSourceName, Shared.EventCategoryId, EventLogEntryType.Error, 3238068256, variables, this);
        }
        /// <summary>
        /// Throw TaskDisposedWhileRunningException if the condition == false
        /// </summary>
        public static void Assert(bool condition, object _0)
        {
            if (!condition) throw new TaskDisposedWhileRunningException(_0);
        }
    }
}
